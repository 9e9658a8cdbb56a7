// Stand-in for iTween, the third-party tween library: MoveTo and RotateTo tween for real, frame by
// frame, from the current values to the given ones, linear or easeInOutSine, then send
// "oncomplete" (with "oncompleteparams") to "oncompletetarget", else to the moved object.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutSine }

    Hashtable args;
    bool rotate;
    Vector3 from, to;
    float elapsed, delay, duration = 1;
    bool stopped;

    public static Hashtable Hash(params object[] keysAndValues)
    {
        Hashtable table = new Hashtable();
        // An odd last argument is dropped here, while iTween's own Hash logs an error and returns
        // null for an odd count.
        for (int i = 0; i + 1 < keysAndValues.Length; i += 2) table[keysAndValues[i]] = keysAndValues[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, true); }

    // Ends every tween without its oncomplete.
    public static void Stop()
    {
        foreach (GameObject go in Engine.objects.ToList())
            foreach (iTween tween in go.components.OfType<iTween>().ToList())
            {
                tween.stopped = true;
                Destroy(tween);
            }
    }

    static void Launch(GameObject target, Hashtable source, bool rotate)
    {
        Hashtable args = new Hashtable();
        foreach (DictionaryEntry e in source) args[e.Key.ToString().ToLowerInvariant()] = e.Value;
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.rotate = rotate;
        tween.from = rotate ? target.transform.localEulerAngles : target.transform.position;
        Vector3 to = args.ContainsKey("rotation") ? (Vector3)args["rotation"] : tween.from;
        if (args.ContainsKey("x")) to.x = Number(args["x"]);
        if (args.ContainsKey("y")) to.y = Number(args["y"]);
        if (args.ContainsKey("z")) to.z = Number(args["z"]);
        tween.to = to;
        if (args.ContainsKey("time")) tween.duration = Number(args["time"]);
        if (args.ContainsKey("delay")) tween.delay = Number(args["delay"]);
    }

    static float Number(object value) { return Convert.ToSingle(value); }

    void Update()
    {
        if (stopped) return;
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        float t = duration <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / duration);
        // Without an easetype the tween is linear here, while iTween defaults to easeOutExpo; any
        // name but easeInOutSine also goes linear.
        float eased = args.ContainsKey("easetype") && args["easetype"].ToString() == "easeInOutSine"
            ? -0.5f * (Mathf.Cos((float)Math.PI * t) - 1) : t;
        Vector3 value = from + (to - from) * eased;
        if (rotate) transform.localEulerAngles = value;
        else transform.position = value;
        if (t < 1) return;
        stopped = true;
        Destroy(this);
        if (args.ContainsKey("oncomplete"))
        {
            GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
            target.SendMessage(args["oncomplete"].ToString(), args["oncompleteparams"]);
        }
    }
}
