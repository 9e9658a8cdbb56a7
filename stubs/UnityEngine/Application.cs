// Stand-in for the Unity engine (UnityEngine): levels, storage, resources, GUI, renderers and
// legacy animation. They keep their values; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static void LoadLevel(int level) { Engine.LoadLevel(level); }

        public static string persistentDataPath
        {
            // Unity gives the app's own data folder on the device; here it is DATA_DIR, else a
            // robot-data folder in the temp path, and it is created on each read.
            get
            {
                string dir = Environment.GetEnvironmentVariable("DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "robot-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }

    // Kept in a file in persistentDataPath, so the values last from one run to the next.
    public static class PlayerPrefs
    {
        internal static string loadedFrom;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (loadedFrom != File)
                {
                    loadedFrom = File;
                    values = System.IO.File.Exists(File)
                        ? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Every change writes the whole file at once, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or quitting.
            Save();
        }

        static void Save() { System.IO.File.WriteAllLines(File, values.Select(p => p.Key + "\t" + p.Value)); }

        static string Get(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }

        public static void SetString(string key, string value) { Set(key, value); }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static string GetString(string key) { return Get(key) ?? ""; }
        public static int GetInt(string key) { int v; return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0; }
        public static float GetFloat(string key) { float v; return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0; }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }
    }

    // The asset whose file, any extension, is Resources/<name>; null when there is none.
    public static class Resources
    {
        public static Object Load(string name, Type type)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(name));
            if (!Directory.Exists(dir) || Directory.GetFiles(dir, Path.GetFileName(name) + ".*").Length == 0) return null;
            // The file is never read: the asset is a blank instance of the asked type, named after
            // the file, whatever its extension.
            Object asset = (Object)Activator.CreateInstance(type, true);
            asset.name = Path.GetFileName(name);
            return asset;
        }

        public static T Load<T>(string name) where T : Object { return (T)Load(name, typeof(T)); }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { internal Texture2D() { } }

    public class Material : Object
    {
        public Color color = Color.white;
        internal Material() { }
        public Material(Material source)
        {
            if (source == null) throw new ArgumentNullException("source");
            name = source.name;
            color = source.color;
        }
        public void SetColor(string property, Color value) { if (property == "_Color") color = value; }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;
        public static void DrawTexture(Rect position, Texture image)
        {
            if (image == null) throw new ArgumentNullException("image");
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];
        public Color startColor, endColor;
        public float startWidth, endWidth;
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { if (index < positions.Length) positions[index] = position; }
        public override string ToString() { return "LineRenderer(" + positions.Length + " points)"; }
    }

    public class AnimationState
    {
        public string name;
        public float time;
        public bool enabled;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string clip]
        {
            get
            {
                AnimationState s;
                // An unknown clip name gets a new state here where Unity gives null, so Play
                // returns true for any name, while Unity's returns false when there is no such
                // clip.
                if (!states.TryGetValue(clip, out s)) states[clip] = s = new AnimationState { name = clip };
                return s;
            }
        }

        public bool Play(string clip)
        {
            foreach (AnimationState s in states.Values) s.enabled = false;
            this[clip].enabled = true;
            this[clip].time = 0;
            Engine.Log("animation " + name + " play " + clip);
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0; }
            Engine.Log("animation " + name + " stop");
        }

        public void Sample() { }
    }
}

namespace UnityEngine.UI
{
    // The namespace that DemoMusicControl imports; it uses none of its classes.
    internal static class Namespace { }
}
