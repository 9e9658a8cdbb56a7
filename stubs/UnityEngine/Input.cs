// Stand-in for the Unity engine (UnityEngine): the phone's touches as the host sets them, the mouse
// that the first finger drives, the back key, the orthographic camera and Physics.Raycast, which
// answers with the collider that the host put under the finger.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { Escape }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
        internal GameObject under;
    }

    public static class Input
    {
        static List<Touch> fingers = new List<Touch>();
        static bool backKey;
        public static Touch[] touches { get; private set; } = new Touch[0];

        internal static void Reset() { fingers.Clear(); touches = new Touch[0]; backKey = false; }

        // The host's input: a finger down at a screen point, over the object whose collider is there.
        public static void FingerDown(int id, Vector2 position, GameObject under)
        {
            fingers.Add(new Touch { fingerId = id, position = position, phase = TouchPhase.Began, under = under });
        }

        public static void FingerMove(int id, Vector2 position)
        {
            int i = fingers.FindIndex(f => f.fingerId == id);
            Touch t = fingers[i];
            t.position = position;
            if (t.phase != TouchPhase.Began) t.phase = TouchPhase.Moved;
            fingers[i] = t;
        }

        // A finger that never went down (a press off the screen) lifts nothing.
        public static void FingerUp(int id)
        {
            int i = fingers.FindIndex(f => f.fingerId == id);
            if (i < 0) return;
            Touch t = fingers[i];
            t.phase = TouchPhase.Ended;
            fingers[i] = t;
        }

        public static void PressBackKey() { backKey = true; }

        // Called by the host before each frame: the fingers as this frame's touches.
        public static void BeginFrame() { touches = fingers.ToArray(); }

        // After the frame: fingers that began or moved are now held, lifted ones are gone.
        public static void EndFrame()
        {
            fingers.RemoveAll(f => f.phase == TouchPhase.Ended);
            for (int i = 0; i < fingers.Count; i++)
            {
                Touch t = fingers[i];
                t.phase = TouchPhase.Stationary;
                fingers[i] = t;
            }
            backKey = false;
        }

        public static bool GetKeyDown(KeyCode key) { return backKey; }

        public static Vector3 mousePosition { get { return touches.Length > 0 ? (Vector3)touches[0].position : new Vector3(0, 0, 0); } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && touches.Length > 0 && touches[0].phase == TouchPhase.Began; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && touches.Length > 0 && touches[0].phase == TouchPhase.Ended; }
        public static bool GetMouseButton(int button) { return button == 0 && touches.Length > 0 && touches[0].phase != TouchPhase.Ended; }
    }

    public class Collider : Component { }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
        internal Vector2 screenPoint;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            foreach (Touch t in Input.touches)
                if (t.position.x == ray.screenPoint.x && t.position.y == ray.screenPoint.y && t.under != null)
                {
                    hit.collider = t.under.GetComponent<Collider>();
                    return hit.collider != null;
                }
            return false;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.Find("Main Camera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray { origin = ScreenToWorldPoint(p), direction = new Vector3(0, 0, 1), screenPoint = p };
        }
    }
}
