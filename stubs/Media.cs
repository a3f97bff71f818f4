// Stand-in for Unity's rendering, sound and animation (UnityEngine), kept as state that the host
// can read: textures with pixels, materials, lights, shaders, particles, audio plays and clips.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public void SetPixel(int x, int y, Color color) => pixels[Wrap(y, height) * width + Wrap(x, width)] = color;
        Color GetPixel(int x, int y) => pixels[Wrap(y, height) * width + Wrap(x, width)];
        static int Wrap(int i, int n) => ((i % n) + n) % n;

        /// <summary>Filtered colour at normalized coordinates, the texture repeating.</summary>
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            float fx = x - x0, fy = y - y0;
            Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
            Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
            return Color.Lerp(bottom, top, fy);
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetTexture(string name, Texture value) => values[name] = value;
        public void SetColor(string name, Color value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out var v) ? (float)v : 0;
        public Texture GetTexture(string name) => values.TryGetValue(name, out var v) ? (Texture)v : null;
        public Color GetColor(string name) => values.TryGetValue(name, out var v) ? (Color)v : default;
    }

    public class Renderer : Component
    {
        Material own;
        /// <summary>
        /// The first read makes a new, empty Material. Unity's renderer.material instead returns a
        /// copy of the shared material.
        /// </summary>
        public Material material { get => own ??= new Material(); set => own = value; }
    }

    public static class RenderSettings
    {
        public static Color ambientLight, fogColor;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    /// <summary>A shader exists once the host has made it under its name.</summary>
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, float> globals = new Dictionary<string, float>();
        public Shader(string name) { this.name = name; shaders[name] = this; }
        public static Shader Find(string name) => shaders.TryGetValue(name, out var s) ? s : null;
        public static void SetGlobalFloat(string propertyName, float value) => globals[propertyName] = value;
        public static float GetGlobalFloat(string propertyName) => globals.TryGetValue(propertyName, out var v) ? v : 0;
        internal static void Reset() { shaders.Clear(); globals.Clear(); }
    }

    public class TerrainData : Object
    {
        public Color wavingGrassTint;
    }

    public class Terrain : Behaviour
    {
        public static Terrain activeTerrain;
        public TerrainData terrainData;
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
        public int particleCount { get; private set; }
        /// <summary>
        /// Each call adds exactly one particle, and the count never goes down. Unity's legacy
        /// Emit() emits a random number between minEmission and maxEmission, and its particles die.
        /// </summary>
        public void Emit() => particleCount++;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Each play is recorded, by clip name, in played.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public List<string> played { get; } = new List<string>();
        public void Play() => played.Add(clip ? clip.name : "none");
        public void PlayOneShot(AudioClip clip) => played.Add(clip ? clip.name : "none");
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1, time, length;
    }

    /// <summary>The host gives each clip its length with AddClip; Play records the clip playing.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip[] clips = new AnimationClip[0];
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string playing { get; private set; }

        public void AddClip(AnimationClip clip, string newName) =>
            clips = clips.Append(new AnimationClip { name = newName, length = clip.length }).ToArray();

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out var state) && clips.FirstOrDefault(c => c.name == name) is AnimationClip clip)
                    states[name] = state = new AnimationState { name = name, length = clip.length };
                return state;
            }
        }

        /// <summary>
        /// Play only records the name. The state's time never advances and playing stays set,
        /// unlike Unity, which runs the clip every frame.
        /// </summary>
        public bool Play(string animation)
        {
            if (this[animation] == null) return false;
            playing = animation;
            return true;
        }
    }
}
