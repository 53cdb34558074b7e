// Stand-in for the Unity engine (Unity is not on these machines): assets and the components that
// would draw or sound. Nothing is drawn or heard; they keep the state the scripts read (colour,
// sprite, play state, clip length).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; internal set; }
        public virtual int height { get; internal set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>Size from the PNG header (IHDR); no pixels are decoded.</summary>
        internal static Texture2D FromPng(string name, byte[] data)
        {
            int Be(int o) => data.Length >= o + 4 ? data[o] << 24 | data[o + 1] << 16 | data[o + 2] << 8 | data[o + 3] : 1;
            return new Texture2D(Be(16), Be(20)) { name = name };
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name };
    }

    public class Shader : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Material() { }
        public Material(Material source) { color = source.color; mainTexture = source.mainTexture; name = source.name; }
    }

    public class Mesh : Object { }

    public struct CombineInstance
    {
        public Mesh mesh;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        [NonSerialized] Material _material;
        /// <summary>
        /// material and sharedMaterial are one object here, whereas in Unity reading material makes
        /// a per-renderer copy of the shared material.
        /// </summary>
        public Material material { get => _material ??= new Material(); set => _material = value; }
        public Material sharedMaterial { get => material; set => material = value; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
        public Vector2 size = Vector2.one;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        /// <summary>Length from the WAV header: data bytes over bytes per second.</summary>
        internal static AudioClip FromWav(string name, byte[] d)
        {
            int Le(int o) => d[o] | d[o + 1] << 8 | d[o + 2] << 16 | d[o + 3] << 24;
            int byteRate = Le(28), pos = 12, size = 0;
            while (pos + 8 <= d.Length)
            {
                string id = System.Text.Encoding.ASCII.GetString(d, pos, 4);
                int len = Le(pos + 4);
                if (id == "data") { size = len; break; }
                pos += 8 + len;
            }
            return new AudioClip { name = name, length = byteRate > 0 ? (float)size / byteRate : 0 };
        }
    }

    /// <summary>A device: play state only, no sound.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop, mute, playOnAwake = true;
        [NonSerialized] bool _playing;
        [NonSerialized] float _startedAt;
        public bool isPlaying => _playing && clip != null && (loop || Time.time - _startedAt < clip.length);
        public float time => _playing ? Time.time - _startedAt : 0;
        public void Play() { _playing = true; _startedAt = Time.time; }
        public void Stop() => _playing = false;
        /// <summary>
        /// Pause is the same as Stop here, so time drops to zero, whereas Unity's Pause keeps the
        /// playback position.
        /// </summary>
        public void Pause() => _playing = false;
        /// <summary>
        /// PlayOneShot does nothing in this stub, whereas in Unity it plays the clip once on this
        /// source.
        /// </summary>
        public void PlayOneShot(AudioClip c) { }
    }

    public enum ParticleSystemSimulationSpace { Local, World, Custom }

    /// <summary>A renderer: play state only, no particles are simulated.</summary>
    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position;
        }
        public struct MainModule
        {
            internal ParticleSystem ps;
            public int maxParticles { get => ps._maxParticles; set => ps._maxParticles = value; }
            public ParticleSystemSimulationSpace simulationSpace { get => ps._space; set => ps._space = value; }
            public Transform customSimulationSpace { get => ps._customSpace; set => ps._customSpace = value; }
        }
        int _maxParticles = 1000;
        ParticleSystemSimulationSpace _space;
        Transform _customSpace;
        [NonSerialized] bool _playing;
        public bool playOnAwake = true;
        public MainModule main => new MainModule { ps = this };
        public bool isPlaying => _playing;
        public bool isStopped => !_playing;
        public void Play() => _playing = true;
        public void Play(bool withChildren) => _playing = true;
        public void Stop() => _playing = false;
        public void Stop(bool withChildren) => _playing = false;
        public void Pause() => _playing = false;
        public int GetParticles(Particle[] particles) => 0;
        public void SetParticles(Particle[] particles, int size) { }
    }

    /// <summary>Legacy animation: play state only (a renderer).</summary>
    public class Animation : Behaviour
    {
        [NonSerialized] bool _playing;
        public bool isPlaying => _playing;
        public bool Play() => _playing = true;
        public bool Play(string name) => _playing = true;
        public void Stop() => _playing = false;
    }

    public class CanvasRenderer : Component
    {
        public bool cull;
        [NonSerialized] Mesh _mesh;
        public void SetMesh(Mesh mesh) => _mesh = mesh;
        public void SetAlpha(float a) { }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
        public RenderMode renderMode;
        public Camera worldCamera;
    }
}
