// Stand-in for the app's native Android plugin: the Bluetooth link to the robot stand-in (which
// prints each word it receives), the phone's music (the .mp3 files in MUSIC_DIR) and its music
// player, the accelerometer, and the exit dialog. The host drops and restores the link and sets
// the accelerometer's readings.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class plugins
{
    static bool started, linked = true;
    static string[] songs = new string[0];
    static int current;

    public static bool BT_connected { get { return started && linked; } }
    public static float GX { get; set; }
    public static float GY { get; set; }

    public static void init()
    {
        string dir = Environment.GetEnvironmentVariable("MUSIC_DIR");
        songs = !string.IsNullOrEmpty(dir) && Directory.Exists(dir)
            ? Directory.GetFiles(dir, "*.mp3").OrderBy(f => f, StringComparer.Ordinal).ToArray() : new string[0];
    }

    public static void startBT() { started = true; }

    // The host's "link off" and "link on".
    public static void SetLink(bool on) { linked = on; }

    public static void write(int word)
    {
        if (BT_connected) Engine.Log("robot <- 0x" + word.ToString("X4"));
    }

    public static void write_open_command() { write(16256); }

    public static int GetSongNumber() { return songs.Length; }
    public static string GetName2(int i) { return i >= 0 && i < songs.Length ? Path.GetFileName(songs[i]) : ""; }
    public static string RandomGetPath2(int i) { return i >= 0 && i < songs.Length ? songs[i] : ""; }
    public static string GetMp3Name() { return GetName2(current); }

    public static bool RandomPlayMP3()
    {
        if (songs.Length == 0) return false;
        return RandomPlayNumber(UnityEngine.Random.Range(0, songs.Length));
    }

    public static bool RandomPlayNumber(int i)
    {
        if (i < 0 || i >= songs.Length) return false;
        current = i;
        Engine.Log("music: play " + GetMp3Name());
        return true;
    }

    public static void RandomPageUp() { if (songs.Length > 0) RandomPlayNumber((current + songs.Length - 1) % songs.Length); }
    public static void RandomPageDown() { if (songs.Length > 0) RandomPlayNumber((current + 1) % songs.Length); }
    public static void RandomPauseMP3() { Engine.Log("music: pause"); }
    public static void RandomResumeMP3() { Engine.Log("music: resume " + GetMp3Name()); }
    public static void RandomMP3SetValume(float volume) { Engine.Log("music: volume " + volume.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)); }

    public static void init_sensor() { }
    public static void destroy_sensor() { }

    public static void show_dialog() { Engine.Log("dialog: exit?"); }
}
