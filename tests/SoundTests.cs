/*
 * Checks SoundManager: one-shot sources placed and removed, sounds parented to the player's first
 * child, random pitch, a single manager instance, and an error on an unknown clip name.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SoundTests : Play
{
    [Fact]
    public void ShotSoundPlaysAtTheWandAndRemovesItself()
    {
        Load("Tower Level");
        Transform sound = SoundManager.Instance.transform;
        Input.mousePosition = new Vector3(Screen.width * 0.7f, Screen.height * 0.6f, 0);
        Input.SetMouseButton(0, true);
        // Fire is held for up to 60 frames until a sound object appears under the manager.
        for (int frame = 0; frame < 60 && sound.childCount == 0; frame++) Engine.Frame();
        Input.SetMouseButton(0, false);

        AudioSource source = sound.GetChild(0).GetComponent<AudioSource>();
        Assert.Equal("SFXSource(Clone)", source.name);
        Assert.NotNull(source.GetComponent<SFXSource>());
        Assert.Equal("Projectile", source.clip.name);
        Assert.True(source.isPlaying);
        Assert.Equal(0.25f, source.volume);
        Assert.Equal(GameObject.Find("Wand").transform.position, source.transform.position);
        // Just before the clip's 0.4 s, stretched by pitch, ends, the source still exists; 0.1 s
        // later it has removed itself.
        Frames(0.4f / source.pitch - 0.05f); // the 0.4 s clip, slowed or sped up by its pitch
        Assert.True(source != null);
        Frames(0.1f);
        Assert.True(source == null);
        Assert.Equal(0, sound.childCount);
    }

    [Fact]
    public void PlayerSoundsFollowThePlayerAndPitchVaries()
    {
        Load("Tower Level");
        Random.InitState(3);
        Transform player = GameObject.Find("Player").transform, sfx = player.GetChild(0);
        player.position = new Vector3(3, 0, 2);
        // With false, pitch stays 1 and the source goes under the player's first child at its
        // position.
        SoundManager.Instance.PlaySFX("Hit", 0.75f, false);
        AudioSource hit = sfx.GetChild(0).GetComponent<AudioSource>();
        Assert.Equal("Hit", hit.clip.name);
        Assert.Equal(sfx.position, hit.transform.position);
        Assert.Equal(1, hit.pitch);
        Assert.Equal(0.75f, hit.volume);

        player.GetComponent<MovementSM>().FootStep();
        // The footstep goes under the manager, not the player, and is placed at the player's
        // position.
        Transform step = SoundManager.Instance.transform.GetChild(0);
        Assert.Equal("Footstep Tower", step.GetComponent<AudioSource>().clip.name);
        Assert.Equal(player.position, step.position);

        HashSet<float> pitches = new HashSet<float>();
        for (int i = 0; i < 10; i++)
        {
            SoundManager.Instance.PlaySFX("Hit", 1, true);
            pitches.Add(sfx.GetChild(sfx.childCount - 1).GetComponent<AudioSource>().pitch);
        }
        // Ten calls with true give ten different pitches, all from 0.75 to 1.25.
        Assert.Equal(10, pitches.Count);
        Assert.All(pitches, p => Assert.InRange(p, 0.75f, 1.25f));
    }

    [Fact]
    public void SecondManagerRemovesItselfAndUnknownClipsFail()
    {
        Load("Tower Level");
        SoundManager first = SoundManager.Instance;
        SoundManager second = Object.Instantiate(first);
        Engine.Frame();
        // After a frame the copy has destroyed itself and Instance still points to the first
        // manager.
        Assert.True(second == null);
        Assert.Same(first, SoundManager.Instance);
        // An unknown name throws KeyNotFoundException.
        Assert.Throws<KeyNotFoundException>(() => first.PlayPositionSFX("Nothing", 1, false, Vector3.zero));
    }
}
