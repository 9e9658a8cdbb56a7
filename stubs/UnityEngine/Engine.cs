// Stand-in for the Unity engine (UnityEngine): the frame loop that calls the scripts, the level
// loader that reads the level lists of stubs/, and the log. The host (stubs/Player) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<AudioSource> sources = new List<AudioSource>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Object> pendingDestroy = new List<Object>();
        static int levelToLoad = -1;
        internal static List<MonoBehaviour> loading;
        static Vector3 lastCamera;
        public static int frameCount;
        public static TextWriter log = Console.Out;

        public static void Reset()
        {
            objects.Clear(); behaviours.Clear(); sources.Clear(); coroutines.Clear(); pendingDestroy.Clear();
            levelToLoad = -1; frameCount = 0; Time.time = 0;
            lastCamera = new Vector3(float.NaN, 0, 0);
            Input.Reset();
            PlayerPrefs.loadedFrom = null;
        }

        public static void Log(string line)
        {
            log.WriteLine("[" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "] " + line);
        }

        // One frame: Start for components not yet started, Update, coroutines, OnGUI, destroys.
        public static void Frame(Action input = null)
        {
            frameCount++;
            // Time moves in fixed steps of Time.deltaTime per frame, unlike Unity, where the step
            // follows the real frame time.
            Time.time = frameCount * Time.deltaTime;
            if (input != null) input();
            foreach (AudioSource source in sources.ToList()) source.Advance(Time.deltaTime);
            List<MonoBehaviour> running = behaviours.ToList();
            foreach (MonoBehaviour mb in running)
                if (!mb.started && mb.enabled && !mb.destroyed) { mb.started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in running)
                if (mb.started && mb.enabled && !mb.destroyed) Call(mb, "Update");
            foreach (Coroutine co in coroutines.ToList())
                if (!co.owner.destroyed && co.frame < frameCount && Ready(co)) Step(co);
            // OnGUI is called once a frame here; Unity calls it several times a frame, once for
            // each GUI event such as layout and repaint.
            foreach (MonoBehaviour mb in running)
                if (mb.started && mb.enabled && !mb.destroyed) Call(mb, "OnGUI");
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            while (pendingDestroy.Count > 0)
            {
                Object obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                if (obj is GameObject go) DestroyObject(go);
                else if (obj is Component c) DestroyComponent(c);
                else obj.destroyed = true;
            }
            if (levelToLoad >= 0)
            {
                int level = levelToLoad;
                levelToLoad = -1;
                // Every object is destroyed on a level load; there is no way to keep one across
                // loads as with Unity's DontDestroyOnLoad.
                foreach (GameObject go in objects.ToList()) DestroyObject(go);
                Build(level);
            }
            Camera main = Camera.main;
            if (main != null && !(main.transform.position == lastCamera))
            {
                lastCamera = main.transform.position;
                Log("camera at " + lastCamera);
            }
        }

        public static void Destroy(Object obj)
        {
            if (!(obj is null)) pendingDestroy.Add(obj);
        }

        static void DestroyObject(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Component c in go.components.ToList()) DestroyComponent(c);
            go.destroyed = true;
            objects.Remove(go);
            if (go.transform.parent != null) go.transform.parent = null;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            coroutines.RemoveAll(co => co.owner == c);
            if (c is AudioSource a) sources.Remove(a);
            if (c is MonoBehaviour mb && behaviours.Remove(mb)) Call(mb, "OnDestroy");
        }

        public static void LoadLevel(int level) { levelToLoad = level; }

        // Builds a level from its list: every object first, then the components (Awake each) with
        // the fields that the list sets. A line: "path | x y z | Component | Component field=value".
        public static void Build(int level)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "levels", "level" + level + ".txt");
            List<string[]> lines = File.ReadAllLines(file).Select(l => l.Trim())
                .Where(l => l.Length > 0 && !l.StartsWith("#")).Select(l => l.Split('|').Select(p => p.Trim()).ToArray()).ToList();
            foreach (string[] parts in lines)
            {
                string path = parts[0];
                int slash = path.LastIndexOf('/');
                GameObject go = new GameObject(path.Substring(slash + 1));
                if (slash > 0) go.transform.parent = Find(path.Substring(0, slash)).transform;
                if (parts.Length > 1 && parts[1].Length > 0)
                {
                    float[] p = parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                    go.transform.localPosition = new Vector3(p[0], p[1], p[2]);
                }
            }
            loading = new List<MonoBehaviour>();
            List<KeyValuePair<Component, string>> fields = new List<KeyValuePair<Component, string>>();
            foreach (string[] parts in lines)
            {
                GameObject go = Find(parts[0]);
                foreach (string entry in parts.Skip(2).Where(e => e.Length > 0))
                {
                    string[] words = entry.Split(' ', 2);
                    Component c = go.GetComponent(words[0]) ?? go.AddComponent(words[0]);
                    if (words.Length > 1) fields.Add(new KeyValuePair<Component, string>(c, words[1]));
                }
            }
            foreach (KeyValuePair<Component, string> field in fields) SetField(field.Key, field.Value);
            List<MonoBehaviour> built = loading;
            loading = null;
            foreach (MonoBehaviour mb in built) Call(mb, "Awake");
        }

        static void SetField(Component c, string assignment)
        {
            string[] kv = assignment.Split('=', 2);
            MemberInfo member = c.GetType().GetMember(kv[0], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)[0];
            Type type = member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;
            object value;
            if (typeof(Component).IsAssignableFrom(type)) value = Find(kv[1]).GetComponent(type);
            else if (type == typeof(AudioClip)) value = AudioClip.Create("blank", (int)(float.Parse(kv[1], CultureInfo.InvariantCulture) * 44100), 1, 44100, false, false);
            else if (type == typeof(Color))
            {
                float[] p = kv[1].Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                value = new Color(p[0], p[1], p[2], p[3]);
            }
            else value = Convert.ChangeType(kv[1], type, CultureInfo.InvariantCulture);
            if (member is FieldInfo field) field.SetValue(c, value);
            else ((PropertyInfo)member).SetValue(c, value);
        }

        // "A/B/C" is a path from a root object; a plain name finds the first object of that name.
        public static GameObject Find(string name)
        {
            string[] names = name.Split('/');
            if (names.Length == 1) return objects.FirstOrDefault(o => o.name == name);
            Transform t = objects.Select(o => o.transform).FirstOrDefault(o => o.parent == null && o.name == names[0]);
            for (int i = 1; i < names.Length && t != null; i++)
                t = t.children.FirstOrDefault(c => c.name == names[i]);
            return t == null ? null : t.gameObject;
        }

        // Unity 4 adds components by class name from any loaded assembly.
        public static Type TypeByName(string name)
        {
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = asm.GetType(name) ?? asm.GetType("UnityEngine." + name);
                if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
            }
            return null;
        }

        // Calls a message method, private too, passing the argument only where it takes one.
        public static bool Call(Component target, string method, object arg = null)
        {
            MethodInfo m = null;
            for (Type t = target.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (m == null) return false;
            object result;
            try { result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e)
            {
                // As in Unity, a script's exception is logged and the frame goes on.
                Log("error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + target.GetType().Name + "." + method);
                return true;
            }
            if (result is IEnumerator routine) StartCoroutine((MonoBehaviour)target, routine);
            return true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static bool Ready(Coroutine co)
        {
            if (co.waiting is WaitForSeconds) return Time.time >= co.resumeAt - 0.0001f;
            if (co.waiting is WWW www) return www.isDone;
            // Any other yielded value resumes the coroutine on the next frame: a WaitForEndOfFrame
            // as well, and a yielded Coroutine, which in Unity holds the caller until that
            // coroutine ends.
            return true;
        }

        static void Step(Coroutine co)
        {
            co.frame = frameCount;
            if (!co.routine.MoveNext()) { coroutines.Remove(co); return; }
            co.waiting = co.routine.Current;
            if (co.waiting is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
        }

        // Calls a method on every running script that has it, as the phone calls OnApplicationFocus.
        public static void Broadcast(string method, object arg)
        {
            foreach (MonoBehaviour mb in behaviours.ToList()) Call(mb, method, arg);
        }
    }
}
