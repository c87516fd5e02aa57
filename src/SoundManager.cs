/*
 * Plays named one-shot sound effects by spawning a temporary SFXSource for each sound.
 * SoundManager indexes its clips by name in Awake. Each play call instantiates the source prefab,
 * either at a world position or attached to the player, and the source destroys itself when the
 * clip ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class SFXSource : MonoBehaviour
{
    public void Play(AudioClip clip, float volume, float pitch)
    {
        AudioSource source = GetComponent<AudioSource>();
        float length = clip.length;
        source.PlayOneShot(clip);
        source.pitch = pitch;
        source.volume = volume;
        // Lifetime shrinks with pitch: a 2 s clip at pitch 1.25 is removed after 1.6 s.
        Invoke("DestroySelf", length / pitch);
    }

    private void DestroySelf()
    {
        Destroy(gameObject);
    }
}

public class SoundManager : MonoBehaviour
{
    public List<AudioClip> sounds;

    public Dictionary<string, AudioClip> soundsDictionary = new Dictionary<string, AudioClip>();

    public static SoundManager Instance;

    [Header("Other")]
    public GameObject sfxSourcePrefab;

    public UnityEngine.Audio.AudioMixer audioMixer;

    private Transform playerTransform;

    public void PlayPositionSFX(string soundName, float volume, bool randomPitch, Vector3 sfxPosition)
    {
        // Parented to the manager, so the sound stays at sfxPosition.
        SFXSource source = Instantiate(sfxSourcePrefab, sfxPosition, Quaternion.identity, transform).GetComponent<SFXSource>();
        float pitch = 1;

        if (randomPitch)
        {
            pitch = Random.Range(0.75f, 1.25f);
        }

        // An unknown sound name throws KeyNotFoundException.
        source.Play(soundsDictionary[soundName], volume, pitch);
    }

    public void PlaySFX(string soundName, float volume, bool randomPitch)
    {
        // Attached under the player's first child, so the sound follows the player; without a
        // Player object it falls back to the manager's transform.
        SFXSource source = Instantiate(sfxSourcePrefab, playerTransform.position, Quaternion.identity, playerTransform).GetComponent<SFXSource>();
        float pitch = 1;

        if (randomPitch)
        {
            pitch = Random.Range(0.75f, 1.25f);
        }

        source.Play(soundsDictionary[soundName], volume, pitch);
    }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        GameObject playerObj = GameObject.Find("Player");

        if (playerObj != null)
        {
            playerTransform = playerObj.transform.GetChild(0);
        }
        else
        {
            playerTransform = this.transform;
        }

        foreach (AudioClip clip in sounds)
        {
            // Clips are keyed by asset name, and two clips with the same name make Add throw.
            soundsDictionary.Add(clip.name, clip);
        }

        sounds.Clear();
    }
}
