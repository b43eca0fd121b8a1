// Stand-in for the Unity engine's look and sound: renderers, materials, lines, lights, audio,
// the audio mixer and the animator keep their values; nothing is drawn or played. Cameras do
// the projections the game's touch handling needs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { public int width = 1, height = 1; }
    public class Texture2D : Texture
    {
        public Texture2D(int w, int h) { width = w; height = h; }
        /// <summary>
        /// Unlike Unity, which decodes PNG or JPG bytes and resizes the texture to fit the image,
        /// this only reports whether any bytes came, and width and height keep the constructor's
        /// values.
        /// </summary>
        public bool LoadImage(byte[] data) => data != null && data.Length > 0;
    }
    public enum RenderTextureFormat { ARGB32 }
    public class RenderTexture : Texture
    {
        public bool created;
        public RenderTexture(int w, int h, int depth, RenderTextureFormat format) { width = w; height = h; }
        public bool Create() => created = true;
    }
    public class Sprite : Object { public string spriteName; protected override string NameOf() => spriteName; }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
        public readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Material() { }
        public Material(Material m)
        {
            color = m.color; mainTexture = m.mainTexture; mainTextureOffset = m.mainTextureOffset; mainTextureScale = m.mainTextureScale;
            foreach (var kv in m.offsets) offsets[kv.Key] = kv.Value;
        }
        public void SetTextureOffset(string property, Vector2 offset) => offsets[property] = offset;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField] internal Material mat;
        /// <summary>
        /// Unity's material gives this renderer its own copy of the shared material on first use.
        /// Here the stored material itself is returned, so renderers holding the same object see
        /// each other's changes, and a new one is made only when none is set.
        /// </summary>
        public Material material { get => mat ??= new Material(); set => mat = value; }
    }
    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int i, Vector3 p)
        {
            if (i >= positions.Length) Array.Resize(ref positions, i + 1);
            positions[i] = p;
        }
    }

    /// <summary>The glow around an object; the game finds it by the name "Halo".</summary>
    public class Halo : Behaviour { }

    public enum LightShadows { None, Hard, Soft }
    public class Light : Behaviour
    {
        public float range = 10;
        public LightShadows shadows = LightShadows.Soft;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public int playCount;
        /// <summary>
        /// Nothing plays, so isPlaying stays true until Pause or Stop, while in Unity it turns
        /// false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; playCount++; }
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5;
        public float fieldOfView = 60;
        public RenderTexture targetTexture;
        public static Camera main
        {
            get
            {
                foreach (var g in Engine.AllObjects())
                    if (g.activeInHierarchy && g.tag == "MainCamera" && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
        float Aspect => (float)Screen.width / Screen.height;
        float TanHalf => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float nx = p.x / Screen.width * 2 - 1, ny = p.y / Screen.height * 2 - 1;
            var t = transform;
            if (orthographic)
                return t.position + t.right * (nx * orthographicSize * Aspect) + t.up * (ny * orthographicSize) + t.forward * p.z;
            return t.position + (t.forward + t.right * (nx * TanHalf * Aspect) + t.up * (ny * TanHalf)) * p.z;
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var t = transform;
            var d = w - t.position;
            float z = Vector3.Dot(d, t.forward), x = Vector3.Dot(d, t.right), y = Vector3.Dot(d, t.up);
            float nx, ny;
            if (orthographic) { nx = x / (orthographicSize * Aspect); ny = y / orthographicSize; }
            else { nx = x / (z * TanHalf * Aspect); ny = y / (z * TanHalf); }
            return new Vector3((nx + 1) / 2 * Screen.width, (ny + 1) / 2 * Screen.height, z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward);
            return new Ray(transform.position, ScreenToWorldPoint(new Vector3(p.x, p.y, 1)) - transform.position);
        }
    }

    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        public static int StringToHash(string name)
        {
            int h = name.GetHashCode() & 0x7fffffff;
            if (name.Length > 0) h = Fnv(name);
            names[h] = name;
            return h;
        }
        static int Fnv(string s) { unchecked { int h = (int)2166136261; foreach (char c in s) h = (h ^ c) * 16777619; return h; } }

        /// <summary>Length in seconds of each state (1 when not named here).</summary>
        public List<string> stateNames = new List<string>();
        public List<float> stateLengths = new List<float>();
        /// <summary>Bool parameter that, when set true, plays the state of the same index.</summary>
        public List<string> boolParams = new List<string>();
        public List<string> boolTargets = new List<string>();
        [RuntimeOnly] public string state = "";
        [RuntimeOnly] public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [RuntimeOnly] public readonly List<string> triggers = new List<string>();
        float elapsed, lastTime, spd = 1;

        public float speed { get { Advance(); return spd; } set { Advance(); spd = value; } }
        void Advance() { elapsed += (Time.time - lastTime) * spd; lastTime = Time.time; }

        public void Play(string stateName) { state = stateName; elapsed = 0; lastTime = Time.time; }
        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            int i = boolParams.IndexOf(name);
            if (value && i >= 0) Play(boolTargets[i]);
            else if (i >= 0 && state == boolTargets[i] && stateNames.Count > 0) Play(stateNames[0]);
        }
        public void SetBool(int id, bool value) => SetBool(names.TryGetValue(id, out var n) ? n : id.ToString(), value);
        public void SetTrigger(string name) => triggers.Add(name);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            Advance();
            int i = stateNames.IndexOf(state);
            float length = i >= 0 ? stateLengths[i] : 1f;
            return new AnimatorStateInfo { normalizedTime = elapsed / length, shortNameHash = StringToHash(state) };
        }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
        public int shortNameHash;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Unity returns false for a name the mixer does not expose; here every name is stored and
        /// true is returned.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
