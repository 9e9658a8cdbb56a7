using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The engine is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game in the player, as a new start of the app: statics as at launch, level 0 loaded,
// the phone's music from tests/data (or none), and a new storage folder unless one is given.
public static class Play
{
    public static string Data = Path.Combine(AppContext.BaseDirectory, "data");

    static Dictionary<FieldInfo, object> atLaunch;

    public static void Launch(bool music = true, string storage = null)
    {
        // The static fields as the first launch found them, before any script ran.
        if (atLaunch == null)
        {
            atLaunch = new Dictionary<FieldInfo, object>();
            foreach (Type t in typeof(Game).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
            {
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) atLaunch[f] = f.GetValue(null);
            }
        }
        foreach (KeyValuePair<FieldInfo, object> field in atLaunch) field.Key.SetValue(null, field.Value);
        Environment.SetEnvironmentVariable("MUSIC_DIR", music ? Data : Path.Combine(Data, "none"));
        Environment.SetEnvironmentVariable("MIC_WAV", Path.Combine(Data, "voice.wav"));
        Environment.SetEnvironmentVariable("DATA_DIR", storage ?? Directory.CreateTempSubdirectory().FullName);
        Player.Start();
        offset = 0;
    }

    // Input times count from here: the menu's tests start at the menu, 6 s in.
    static float offset;

    // Plays the input lines ("<seconds> <verb> ...") and returns the log; no script may fail.
    public static string Run(params string[] input)
    {
        StringWriter log = new StringWriter();
        Engine.log = log;
        Player.Run(input.Select(l => Shift(l, offset)));
        Assert.DoesNotContain("error:", log.ToString());
        return log.ToString();
    }

    // Launches (then runs atLaunch, before any level-1 script) and runs up to the main menu, with
    // the splash skipped; input times then count from the menu.
    public static void ToMenu(bool music = true, string storage = null, Action atLaunch = null)
    {
        Launch(music, storage);
        if (atLaunch != null) atLaunch();
        Run("0.1 tap LogoTouch", "6 show Main Camera");
        offset = 6;
    }

    // Runs up to the main menu, then plays the input.
    public static string Menu(params string[] input)
    {
        ToMenu();
        return Run(input);
    }

    // As a caller that starts another screen in place of the menu: level 1's FadeIn adds it.
    public static string StartWith(string component, params string[] input)
    {
        Launch();
        Run("0.1 tap LogoTouch", "3 show Init");
        Obj("Init").GetComponent<FadeIn>().script_name = component;
        Run("6 show Main Camera");
        offset = 6;
        return Run(input);
    }

    // The commands other than the open command, each run of repeats as one.
    public static List<int> Steps(string log)
    {
        List<int> steps = new List<int>();
        foreach (int c in Commands(log).Where(c => c != 0x3F))
            if (steps.Count == 0 || steps[steps.Count - 1] != c) steps.Add(c);
        return steps;
    }

    // The times at which the robot received command n.
    public static List<float> TimesOf(string log, int n)
    {
        return log.Split('\n').Where(l => l.Contains("robot <- 0x") && ((Convert.ToInt32(l.Substring(l.IndexOf("0x") + 2, 4), 16) & 0x3FFF) >> 8) == n)
            .Select(l => float.Parse(l.Substring(1, l.IndexOf(']') - 1), System.Globalization.CultureInfo.InvariantCulture)).ToList();
    }

    static string Shift(string line, float by)
    {
        string[] p = line.Split(' ', 2);
        return (float.Parse(p[0], System.Globalization.CultureInfo.InvariantCulture) + by).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + p[1];
    }

    public static GameObject Obj(string path) { return GameObject.Find(path); }

    // The words the robot received, in order.
    public static List<int> Words(string log)
    {
        return log.Split('\n').Where(l => l.Contains("robot <- 0x"))
            .Select(l => Convert.ToInt32(l.Substring(l.IndexOf("0x") + 2, 4), 16)).ToList();
    }

    // The command numbers n of the words n << 8 | check << 14 | 0x80 that the robot received.
    public static List<int> Commands(string log)
    {
        return Words(log).Select(w => (w & 0x3FFF) >> 8).ToList();
    }
}
