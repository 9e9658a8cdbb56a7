// The player: the host's part, a console program that plays the phone. It loads level 0, then runs
// frames of 1/60 s until the time of the input's last line, feeding each line to the frame at its
// time, and prints the log. A line: "<seconds> <verb> ...", see the README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Start resets the engine, the held presses and the finger counter before level 0 is built, so it
/// must come before Run. In each frame, the callback handed to Engine.Frame first lifts the fingers
/// tapped the frame before, then applies every line due by then, then copies the fingers into
/// Input.touches; EndFrame afterwards drops lifted fingers. A tap therefore shows Began in one
/// frame and Ended in the next, which is why Run keeps going past the last line while a lift is
/// pending. Pressed fingers get ids from 100 upward.
/// </summary>
public static class Player
{
    public static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: dotnet run --project stubs/Player -- <input file>");
            return 2;
        }
        Start();
        Run(File.ReadAllLines(args[0]));
        return 0;
    }

    static Dictionary<string, int> pressed = new Dictionary<string, int>();
    static List<int> liftNextFrame = new List<int>();
    static int nextFinger;

    public static void Start()
    {
        Engine.Reset();
        pressed.Clear();
        liftNextFrame.Clear();
        nextFinger = 100;
        Engine.Build(0);
    }

    // Runs frames until the time of the last line, and until a tap's finger is lifted.
    public static void Run(IEnumerable<string> input)
    {
        List<KeyValuePair<float, string>> lines = input.Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#"))
            .Select(l => l.Split(' ', 2)).Select(p => new KeyValuePair<float, string>(float.Parse(p[0], CultureInfo.InvariantCulture), p[1]))
            .OrderBy(p => p.Key).ToList();
        float end = lines.Count > 0 ? lines[lines.Count - 1].Key : 0;
        int next = 0;
        while (Time.time < end - 0.0001f || liftNextFrame.Count > 0)
        {
            Engine.Frame(() =>
            {
                foreach (int finger in liftNextFrame) Input.FingerUp(finger);
                liftNextFrame.Clear();
                for (; next < lines.Count && lines[next].Key <= Time.time + 0.0001f; next++) Apply(lines[next].Value);
                Input.BeginFrame();
            });
            Input.EndFrame();
        }
    }

    static GameObject Object(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) throw new ArgumentException("no object " + name);
        return go;
    }

    static Vector2 ScreenPoint(GameObject go) { return Camera.main.WorldToScreenPoint(go.transform.position); }

    static Vector2 Point(string xy)
    {
        float[] p = xy.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        return new Vector2(p[0], p[1]);
    }

    static void Apply(string line)
    {
        string[] words = line.Split(' ');
        string verb = words[0], rest = line.Substring(verb.Length).Trim();
        string allButLast = words.Length > 2 ? string.Join(" ", words, 1, words.Length - 2) : "";
        switch (verb)
        {
            case "tap":
                liftNextFrame.Add(Press(rest));
                break;
            case "press":
                pressed[rest] = Press(rest);
                break;
            case "release":
                Input.FingerUp(rest.Length > 0 ? pressed[rest] : pressed.Values.Last());
                break;
            case "down":
                Input.FingerDown(int.Parse(words[1]), Point(words[2]), words.Length > 3 ? OnScreen(string.Join(" ", words, 3, words.Length - 3)) : null);
                break;
            case "move":
                Input.FingerMove(int.Parse(words[1]), Point(words[2]));
                break;
            case "up":
                Input.FingerUp(int.Parse(words[1]));
                break;
            case "tilt":
                plugins.GX = float.Parse(words[1], CultureInfo.InvariantCulture);
                plugins.GY = float.Parse(words[2], CultureInfo.InvariantCulture);
                break;
            case "key":
                Input.PressBackKey();
                break;
            case "focus":
                Engine.Broadcast("OnApplicationFocus", true);
                break;
            case "link":
                plugins.SetLink(rest == "on");
                Engine.Log("link " + rest);
                break;
            case "pick":
                GameObject list = OnScreen(allButLast);
                if (list != null) list.GetComponent<Endgame.ListView>().Activate(int.Parse(words[words.Length - 1]));
                break;
            case "add":
                Object(allButLast).AddComponent(words[words.Length - 1]);
                break;
            case "show":
                Show(Object(rest));
                break;
            default:
                throw new ArgumentException("unknown verb in: " + line);
        }
    }

    // A new finger down on the object's collider, at its screen point; returns the finger (-1, no
    // finger, when the object is off the screen).
    static int Press(string name)
    {
        GameObject go = OnScreen(name);
        if (go == null) return -1;
        Input.FingerDown(nextFinger, ScreenPoint(go), go);
        return nextFinger++;
    }

    // The object, when its point lies on the screen; else null, and the log says so.
    static GameObject OnScreen(string name)
    {
        GameObject go = Object(name);
        Vector2 p = ScreenPoint(go);
        if (p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height) return go;
        Engine.Log("not on the screen: " + name);
        return null;
    }

    static void Show(GameObject go)
    {
        string text = "show " + go.name + ": at " + go.transform.position;
        tk2dSprite sprite = go.GetComponent<tk2dSprite>();
        if (sprite != null)
            text += string.Format(CultureInfo.InvariantCulture, " sprite \"{0}\" alpha {1:0.##} scale {2}", sprite.spriteName, sprite.color.a, sprite.scale);
        text += " [" + string.Join(", ", go.GetComponentsInChildren<Component>().Where(c => c.gameObject == go)
            .Select(c => c is LineRenderer ? c.ToString() : c.GetType().Name)) + "]";
        Engine.Log(text);
    }
}
