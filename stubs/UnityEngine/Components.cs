// Stand-in for the Unity engine (UnityEngine): camera, assets (Material, Sprite, Texture, AudioClip,
// VideoClip), renderers, Light, Animator, audio, video and UI, plain: they keep their values and
// render or play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (!go.destroyed && go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera cam && cam.enabled) return cam;
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float nx = pos.x / Screen.width * 2f - 1f, ny = pos.y / Screen.height * 2f - 1f, aspect = (float)Screen.width / Screen.height;
            Quaternion rot = transform.rotation;
            if (orthographic)
                return new Ray(transform.position + rot * new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, 0), rot * Vector3.forward);
            float tan = Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
            // Unity starts a perspective ray on the camera's near clip plane; here it starts at
            // the camera's own position, along the same line.
            return new Ray(transform.position, rot * new Vector3(nx * tan * aspect, ny * tan, 1f));
        }
    }

    public class Texture : Object { }
    public class Sprite : Object { }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private readonly HashSet<string> keywords = new HashSet<string>();

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
            keywords = new HashSet<string>(source.keywords);
        }

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out Color v) ? v : Color.clear;
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture v) ? v : null;
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField] private Material m_Material;
        private Material instance;

        public Material sharedMaterial { get => m_Material; set { m_Material = value; instance = null; } }

        public Material material
        {
            // Unity names the copied instance with an " (Instance)" suffix; this copy keeps the
            // shared material's name.
            get => instance ??= m_Material != null ? new Material(m_Material) : new Material();
            set => sharedMaterial = value;
        }
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public float colorTemperature = 6570f;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
        /// <summary>
        /// The trigger stays true until it is set otherwise, whereas in Unity a transition that
        /// uses a trigger resets it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        /// <summary>
        /// This never turns false on its own, whereas in Unity it does once a non-looping clip
        /// finishes.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip)
        {
            // Unity's PlayOneShot leaves the source's clip field unchanged; this one replaces it.
            this.clip = clip;
            isPlaying = true;
        }
    }

    public class Canvas : Behaviour { }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The cam argument, rotation and scale are ignored, and true is always returned. Unity
            // projects the point through cam onto the rectangle's plane and returns false when it
            // misses that plane.
            Vector3 origin = rect == null ? Vector3.zero : rect.position;
            localPoint = new Vector2(screenPoint.x - origin.x, screenPoint.y - origin.y);
            return true;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length;
    }

    public class VideoPlayer : Behaviour
    {
        public VideoClip clip;
        private float startedAt = -1;

        public bool isPlaying => startedAt >= 0 && clip != null && Time.unscaledTime - startedAt < clip.length;
        public void Play() => startedAt = Time.unscaledTime;
        public void Stop() => startedAt = -1;
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : MonoBehaviour
    {
        [SerializeField] private float m_MinValue;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private float m_Value;

        public float minValue { get => m_MinValue; set { m_MinValue = value; this.value = m_Value; } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; this.value = m_Value; } }
        public float value { get => m_Value; set => m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public enum InputButton { Left, Right, Middle }
        public InputButton button;
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}
