/*
 * Drives the game through Play's input lines and checks the log text, object positions and audio
 * sources for the music screen, the two DJ screens and beat-detection mode. Each test starts a
 * fresh run through Play.Menu, Play.ToMenu or Play.StartWith, so input times count from the menu.
 * Later Play.Run calls in the same test continue that run at later times. The shared swipe string
 * and the frame-by-frame Seen helper are reused across tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 10, 12, 20 and 23: the music screen, the DJ screens and beat-detection mode, on the two
// songs of tests/data ("song a.mp3", 4.5 s with beats after 1.5 s, and "song b.mp3", 2 s).
public class MusicTests
{
    /// <summary>
    /// Three right swipes, each a down, move and up on pointer 0 from x 400 to 800, step the menu
    /// selection from icon 1 through 6 and 5 to 4, whose bg 04 is then tapped at 4 s. The '|'
    /// separators let tests split the string into input lines and append further steps.
    /// </summary>
    const string ToMusic = "1 down 0 400,360|1.1 move 0 800,360|1.3 up 0|2 down 0 400,360|2.1 move 0 800,360|2.3 up 0|"
        + "3 down 0 400,360|3.1 move 0 800,360|3.3 up 0|4 tap Mainmenu bg 04";

    // Whether the condition held at any frame from one time to another.
    static bool Seen(float from, float to, System.Func<bool> condition)
    {
        bool seen = false;
        // The loop counter is a double, stepped by 1/60 of a second. Each time is written in "R"
        // format with the invariant culture, so the input line parses back to the same number on
        // any locale.
        for (double t = from; t <= to; t += 1 / 60.0)
        {
            Play.Run(t.ToString("R", System.Globalization.CultureInfo.InvariantCulture) + " show Main Camera");
            // The |= keeps the result true once any frame matched, but every remaining frame still
            // runs, so the game always advances to the end time.
            seen |= condition();
        }
        return seen;
    }

    /// <summary>
    /// The middle icon counts as pulsing on any frame where its sprite's x scale is above 200.
    /// </summary>
    static bool Pulse() { return v2d.GetSp(Play.Obj("music middle icon")).scale.x > 200; }

    [Fact]
    public void MusicScreenPlaysPausesSkipsPicksFromTheListAndSetsTheVolume()
    {
        string log = Play.Menu((ToMusic + "|5 tap music touch play|5.1 show music play icon").Split('|'));
        Assert.Contains("camera at (0, 5000, 0)", log);
        Assert.Contains("music: play song", log);
        Assert.Contains("sprite \"Music pause\"", log);
        // With play tapped at 5 s, the icon pulses at some frame in 5.2–6 s, and the volume effect
        // leaves x 80 at some frame in 6–7 s.
        Assert.True(Seen(5.2f, 6f, Pulse));
        Assert.True(Seen(6f, 7f, () => Play.Obj("music valume effect 01").transform.localPosition.x != 80));
        log = Play.Run("8 tap music touch next song", "9 tap music touch last song", "10 tap music touch last song", "10.5 show Main Camera");
        // Substring(8) drops each line's leading time stamp, so lines logged at different times
        // compare by their text. With two songs, next, last and last alternate, so the first and
        // third plays name the same song.
        string[] songs = log.Split('\n').Where(l => l.Contains("music: play")).ToArray();
        Assert.Equal(3, songs.Length);
        Assert.NotEqual(songs[0].Substring(8), songs[1].Substring(8));
        Assert.Equal(songs[0].Substring(8), songs[2].Substring(8));
        // Row 1 of the list is the second file, song b.mp3. Afterwards the list panel sits at x
        // 2000.
        log = Play.Run("11 tap music touch song list", "12 pick Music screen/music list bg 1", "13 show Main Camera");
        Assert.Contains("list music list bg: song a.mp3, song b.mp3", log);
        Assert.Contains("music: play song b.mp3", log);
        Assert.Equal(2000, Play.Obj("Music screen/music list bg").transform.localPosition.x);
        // Cancel also leaves the panel at x 2000.
        log = Play.Run("14 tap music touch song list", "15 tap music list cancel btn", "16 show Main Camera");
        Assert.Equal(2000, Play.Obj("Music screen/music list bg").transform.localPosition.x);
        // Dragging the volume ball up from screen y 310 to 500 sets the volume to 1.00 and leaves
        // the ball at local y 120. A second tap on play pauses.
        log = Play.Run("17 down 0 1186,310 music valume ball", "17.1 move 0 1186,500", "17.2 up 0", "18 tap music touch play", "18.5 show Main Camera");
        Assert.Contains("music: volume 1.00", log);
        Assert.Equal(120, Play.Obj("music valume ball").transform.localPosition.y);
        Assert.Contains("music: pause", log);
        log = Play.Run("19 tap Music screen BackMenu", "20 show Main Camera");
        Assert.Contains("camera at (0, 1000, 0)", log);
    }

    [Fact]
    public void DjLoadsThePickedSongPlaysItAndTurningTheRecordSetsThePitch()
    {
        // One right swipe selects icon 6, whose tap opens the DJ screen. Picking row 0 loads song
        // a.mp3, and by 3.52 s the loading sign sits at the screen's position.
        string log = Play.Menu("1 down 0 400,360", "1.1 move 0 800,360", "1.3 up 0", "2 tap Mainmenu bg 06", "3 pick Dj Screen/music list bg 0",
            "3.52 show dj load", "6 show Dj cd");
        Assert.Contains("camera at (-2000, -2000, 0)", log);
        Assert.Contains("show dj load: at (-2000, -2000, 0)", log);
        Assert.Contains("show Dj cd: at (-2000, -2064, 905)", log);
        Assert.Contains("Dj Screen: play song a.mp3", log);
        // Once the song is loaded, the stylus rests at z 20.
        Assert.Equal(20, Play.Obj("Dj stylus").transform.localEulerAngles.z);
        // A fast circular drag on the record, from (640, 500) through (840, 300) to (640, 100)
        // within 0.06 s, raises the pitch above 5. By 9 s it has settled back to 1.
        Play.Run("7 down 0 640,500 Dj cd", "7.02 move 0 840,300", "7.04 move 0 640,100", "7.06 up 0", "7.1 show Main Camera");
        // The song plays through the Dj Screen object's AudioSource. It is held here so the later
        // pitch and volume checks read that same source.
        AudioSource song = Play.Obj("Dj Screen").audio;
        Assert.True(song.pitch > 5);
        Play.Run("9 show Main Camera");
        Assert.Equal(1, song.pitch);
        // Dragging the volume ball 200 pixels left puts it at local x 310 and the volume at 0.
        Play.Run("10 down 0 1000,90 dj valume ball", "10.1 move 0 800,90", "10.2 up 0", "10.5 show Main Camera");
        Assert.Equal(310, Play.Obj("dj valume ball").transform.localPosition.x);
        Assert.Equal(0, song.volume);
        log = Play.Run("11 tap Dj Screen BackMenu", "12 show Main Camera");
        Assert.Contains("Dj Screen: stop", log);
        Assert.Contains("camera at (0, 1000, 0)", log);
    }

    [Fact]
    public void DjWithNoSongsOnlyGoesBack()
    {
        // The launch points the music folder at an empty path. The DJ screen still opens, and its
        // back button returns to the menu without any play line.
        Play.ToMenu(music: false);
        string log = Play.Run("1 down 0 400,360", "1.1 move 0 800,360", "1.3 up 0", "2 tap Mainmenu bg 06",
            "4 tap Dj Screen BackMenu", "5 show Main Camera");
        Assert.DoesNotContain("Dj Screen: play", log);
        Assert.Contains("camera at (0, 1000, 0)", log);
    }

    [Fact]
    public void FirstDjLoadsTheCurrentSongSlidesTheRecordInAndPlays()
    {
        // DemoDJControl takes the menu's place in level 1's FadeIn. The record then slides to its
        // own spot, and the Init object plays the current song.
        string log = Play.StartWith("DemoDJControl", "3 show Dj cd");
        Assert.Contains("show Dj cd: at (-2014, -2033, 795)", log);
        Assert.Contains("Init: play song a.mp3", log);
        Play.Run("4 down 0 640,500 Dj cd", "4.02 move 0 840,300", "4.04 move 0 640,100", "4.06 up 0", "4.1 show Main Camera");
        Assert.True(Play.Obj("Init").audio.pitch > 5);
        // The back button stops Init's song and returns the camera to the menu.
        log = Play.Run("5 tap Dj back btn", "6 show Main Camera");
        Assert.Contains("Init: stop", log);
        Assert.Contains("camera at (0, 1000, 0)", log);
    }

    [Fact]
    public void BeatModePlaysTheSongsItselfWrapsAndPulsesTheSpeakerOnBeats()
    {
        // The mode flag is static and is set before level 1's scripts run. The finally block puts
        // it back even when an assertion fails.
        try
        {
            Play.ToMenu(atLaunch: () => DemoMusicControl.BEAT_DETECTION_MODE = true);
            string log = Play.Run((ToMusic + "|5 tap music touch play|5.1 show Main Camera").Split('|'));
            Assert.Contains("Music screen: play song a.mp3", log);
            // Play starts at 5 s and song a's beats come after 1.5 s, so there is no pulse before
            // 6.4 s and there is one in 6.5–8 s.
            Assert.False(Seen(5.2f, 6.4f, Pulse));
            Assert.True(Seen(6.5f, 8f, Pulse));
            log = Play.Run("8.5 tap music touch next song", "9 tap music touch next song", "9.5 tap music touch last song", "10 show Main Camera");
            // The last 10 characters are exactly "song a.mp3" or "song b.mp3". From song a, next,
            // next and last give b, a, b, so the order wraps both ways.
            Assert.Equal(new[] { "song b.mp3", "song a.mp3", "song b.mp3" }, log.Split('\n').Where(l => l.Contains(": play song")).Select(l => l.Substring(l.Length - 10)));
            // Song b is 2 s long, so by 12.5 s play has moved on to song a.
            log = Play.Run("12.5 show Main Camera");
            Assert.Contains("Music screen: play song a.mp3", log);
            // Paused, the song's clip is let go when one picked from the list loads.
            AudioClip paused = DemoPlayMp3WithBeatDetection.SongWithBeatDetection.clip;
            log = Play.Run("13 tap music touch play", "14 tap music touch song list", "15 pick Music screen/music list bg 1", "16 show Main Camera");
            Assert.Contains("Music screen: play song b.mp3", log);
            // The comparison uses Unity's overloaded ==, which is also true for a destroyed
            // object.
            Assert.True(paused == null);
        }
        finally
        {
            DemoMusicControl.BEAT_DETECTION_MODE = false;
        }
    }
}
