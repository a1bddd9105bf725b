// Stand-in for the rest of UnityEngine that the game calls: time, input, saved preferences, level
// loading, audio, quality, the console, renderer materials, WaitForSeconds and HideInInspector.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The host's real step × timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 acceleration;

        /// <summary>
        /// An axis the host never set reads 0 here, while Unity throws an ArgumentException for an
        /// axis missing from its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        /// <summary>Stand-in only: a keyboard axis as the host sets it.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }

    /// <summary>Kept in memory; an unset key reads 0.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static float GetFloat(string key) => floats.TryGetValue(key, out float v) ? v : 0f;
        public static void SetFloat(string key, float value) => floats[key] = value;

        public static void DeleteAll()
        {
            ints.Clear();
            floats.Clear();
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        /// <summary>Loads at the end of the frame with the builder that the host registered.</summary>
        public static void LoadLevel(int index) => Engine.pendingLevel = index;

        public static AsyncOperation LoadLevelAsync(int index)
        {
            LoadLevel(index);
            return Engine.pendingOperation = new AsyncOperation();
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play only raises isPlaying: no clip is played, and nothing lowers the flag again,
        /// whereas Unity clears it when playback ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

    public static class QualitySettings
    {
        public static QualityLevel currentLevel = QualityLevel.Fantastic;
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to standard output with a "log: " prefix rather than to Unity's log, so they
        /// can be read back from captured console text.
        /// </summary>
        public static void Log(object message) => Console.WriteLine("log: " + message);

        /// <summary>Draws nothing: a renderer is not rebuilt.</summary>
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        Material instance;

        /// <summary>This renderer's own copy of its material, made on first read.</summary>
        public Material material => instance ??= new Material(sharedMaterial);
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Material(Material source = null)
        {
            if (!(source is null))
                foreach (var pair in source.values)
                    values[pair.Key] = pair.Value;
        }

        public void SetColor(string property, Color color) => values[property] = color;
        public Color GetColor(string property) => values.TryGetValue(property, out object v) ? (Color)v : default;
        public void SetFloat(string property, float value) => values[property] = value;
        public float GetFloat(string property) => values.TryGetValue(property, out object v) ? (float)v : 0f;

        public override string ToString() => string.Join(", ", values.Select(p => p.Key + " " + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
