// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and MonoBehaviour.
// Only what the scripts of src/ and the other stand-ins call; the frame loop is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : false; }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public static GameObject Find(string name) { return Engine.Find(name); }

        public Component AddComponent(string className)
        {
            Type type = Engine.TypeByName(className);
            if (type == null) throw new ArgumentException("AddComponent: no class " + className);
            return AddComponent(type);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.type) == null) AddComponent(req.type);
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (c is MonoBehaviour mb)
            {
                Engine.behaviours.Add(mb);
                if (Engine.loading != null) Engine.loading.Add(mb);
                else Engine.Call(mb, "Awake");
            }
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is AudioSource a) Engine.sources.Add(a);
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(string className) { return components.FirstOrDefault(c => c.GetType().Name == className); }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found) where T : Component
        {
            found.AddRange(t.gameObject.components.OfType<T>());
            foreach (Transform child in t.children) Collect(child, found);
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(mb, methodName, value);
        }

        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Animation animation { get { return gameObject.animation; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Camera camera { get { return gameObject.camera; } }
        public Component GetComponent(string className) { return gameObject.GetComponent(className); }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waiting;
        internal float resumeAt;
        internal int frame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            // Setting parent here leaves localPosition as it was, so the world position shifts by
            // the new parent's position. Unity's parent setter keeps the world position instead
            // and rewrites the local one.
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        // Parents' rotation and scale are left out: the scenes don't rotate or scale a parent.
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// This adds v straight to localPosition and ignores the object's own localEulerAngles.
        /// Unity's Translate(Vector3) moves along the object's rotated axes by default.
        /// </summary>
        public void Translate(Vector3 v) { localPosition = localPosition + v; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
    }
}
