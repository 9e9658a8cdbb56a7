/*
 * Plays timed scripts of taps, presses, finger moves, tilts and releases through Play, then checks
 * the log it returns and the objects left in the scene. Each test starts with Play.Menu or
 * Play.StartWith, and each later Play.Run goes on from the scene the earlier call left; the first
 * test shows this by releasing, in its second call, the button pressed in its first. Screens are
 * told apart by the camera's position, and (0, 1000, 0) is where every BackMenu tap here returns.
 * Sent commands are read back through Play.Commands, Play.Words and Play.Steps, and where exact
 * order matters the repeated n 0x3F or word 0x3F80 is usually filtered out first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 6, 7, 8, 9, 13, 17, 18 and 19: the drive screens, the face panel, auto-run and the demo
// screens. Command words are n << 8 | check << 14 | 0x80; Play.Commands gives the n.
public class DriveTests
{
    [Fact]
    public void ButtonsDriveSendsTheHeldCommandEverySecondAndStopOnRelease()
    {
        string log = Play.Menu("1 tap Mainmenu bg 01", "2 press Control 01 ButtonBG Forward", "2.5 show Main Camera");
        Assert.Contains("camera at (0, 2000, 0)", log);
        // Precision 1 compares to one decimal place, so any value that rounds the same as -572.67
        // passes.
        Assert.Equal(-572.67f, Play.Obj("Control 01 Button01").transform.localPosition.x, 1);
        log = Play.Run("3.9 release", "4.3 show Main Camera");
        Assert.Equal(-397, Play.Obj("Control 01 Button01").transform.localPosition.x);
        // Forward is held from 2 to 3.9, which gives two 1s, and then only 9s follow once the
        // button is released.
        Assert.Equal(new[] { 1, 1, 9, 9, 9, 9 }, Play.Commands(log).Where(c => c != 0x3F));
        // Backward right after forward waits ForwardBackwardDelayTime after the release.
        log = Play.Run("4.1 press Control 01 ButtonBG Backward", "4.8 release", "5 tap Control 01 BackMenu", "6 show Main Camera");
        Assert.InRange(Play.TimesOf(log, 2).First(), 10.4f, 10.5f);
        Assert.Contains("camera at (0, 1000, 0)", log);
        Assert.Equal(9, Play.Commands(log).Last());
    }

    [Fact]
    public void TiltDriveTakesTheFirstReadingAsRestAndSendsTheStrongerAxis()
    {
        string log = Play.Menu("0 tilt 1 1", "1 down 0 900,360", "1.1 move 0 500,360", "1.3 up 0", "2 tap Mainmenu bg 02",
            "3 tilt 4 2", "4.5 show Main Camera");
        Assert.Contains("camera at (0, 4000, 0)", log);
        // Take(6) looks only at the start of the run: four 9s before the tilt to 4 2, then two 1s
        // after it.
        Assert.Equal(new[] { 9, 9, 9, 9, 1, 1 }, Play.Commands(log).Where(c => c != 0x3F).Take(6));
        Assert.Equal(1, v2d.GetSp(Play.Obj("Control 02 direction forrward")).color.a);
        log = Play.Run("5 tilt 1 -3", "6.5 tilt 1 1", "8 tap Control 02 BackMenu", "9 show Main Camera");
        Assert.Equal(new[] { 9, 3, 9 }, Play.Steps(log));
        Assert.Equal(0, v2d.GetSp(Play.Obj("Control 02 direction left")).color.a);
        Assert.Contains("camera at (0, 1000, 0)", log);
    }

    [Fact]
    public void FacePanelHighlightsShowsPlaysAndSendsTheTappedFace()
    {
        string log = Play.Menu("1 tap Mainmenu bg 01", "2 tap face icon face03", "2.5 show face icon face center");
        // 15744 is 0x3D80, which by the formula above is n 61 with check 0. 0x3F80 is n 63 with
        // check 0, the same n that Commands output drops as 0x3F elsewhere.
        Assert.Equal(new[] { 15744, 15744 }, Play.Words(log).Where(w => w != 0x3F80));
        Assert.Contains("sound face03: play blank", log);
        Assert.Contains("show face icon face center: at (0, 2026, 900) sprite \"face03\"", log);
        Assert.Equal(1, v2d.GetSp(Play.Obj("face icon face03")).color.a);
        Assert.Equal(0.3f, v2d.GetSp(Play.Obj("face icon face01")).color.a);
        log = Play.Run("2.6 tap face icon face05", "3 show Main Camera");
        Assert.Contains("sound face03: stop", log);
    }

    [Fact]
    public void AutoRunPlaysMusicMovesAtRandomAndStopsOnASecondTap()
    {
        string log = Play.Menu("1 down 0 900,360", "1.1 move 0 500,360", "1.3 up 0", "2 down 0 900,360", "2.1 move 0 500,360", "2.3 up 0",
            "3 tap Mainmenu bg 03", "9 show Mainmenu icon 03");
        Assert.Contains("music: play song", log);
        Assert.Contains("sprite \"PATH BTN_on\"", log);
        int[] moves = Play.Commands(log).Where(c => c != 0x3F).ToArray();
        // The first move is random, so either 3 or 4 passes, and the 9 right after it matches what
        // each test here expects when driving stops.
        Assert.True(moves[0] == 3 || moves[0] == 4);
        Assert.Equal(9, moves[1]);
        log = Play.Run("10 tap Mainmenu bg 03", "11 show Mainmenu icon 03");
        Assert.Contains("music: pause", log);
        Assert.Contains("sprite \"btn path\"", log);
        Assert.Equal(9, Play.Commands(log).Last(c => c != 0x3F));
        // The second tap must also take the auto-run script off the camera's object, not only
        // pause the music.
        Assert.Null(Play.Obj("Main Camera").GetComponent<DemoAutoRunScript>());
    }

    [Fact]
    public void DemoShowOpensOnFiveTapsAndPlaysFacesMovesAndMusic()
    {
        string log = Play.Menu("1 tap Mainmenu Touch demo show", "1.5 tap Mainmenu Touch demo show", "2 tap Mainmenu Touch demo show",
            "2.5 tap Mainmenu Touch demo show", "3 tap Mainmenu Touch demo show", "3.5 tap DemoShow Play", "14 show DemoShow Play");
        Assert.Contains("camera at (0, 7000, 0)", log);
        Assert.Contains("music: play song", log);
        // 14976 to 16000 is 0x3A80 to 0x3E80, the words for n 58 to 62 with check 0. Here 16000 is
        // n 62 and 15744 is n 61.
        Assert.Equal(new[] { 16000, 16000, 15744, 15744 }, Play.Words(log).Where(w => w >= 14976 && w <= 16000));
        Assert.Contains(Play.Commands(log), c => c == 3 || c == 4);
        log = Play.Run("15 tap DemoShow Play", "16 tap DemoShow BackMenu", "17 show Main Camera");
        Assert.Contains("music: pause", log);
        Assert.Contains("camera at (0, 1000, 0)", log);
    }

    [Fact]
    public void PullBarsSendForwardTurnsAndStopAndIconFiveOpensTheMapDemo()
    {
        string log = Play.StartWith("DemoPullBarModeTouch", "1 down 1 190,271 Control 04 left bar", "1 down 2 1090,271 Control 04 right bar",
            "1.1 move 1 190,500", "1.1 move 2 1090,500", "1.5 move 1 190,100", "2 move 2 1090,100", "3 up 1", "3 up 2", "3.5 show Main Camera");
        // The three bar poses give seven steps, and each move sits between 9s, the value the first
        // test expects on release.
        Assert.Equal(new[] { 9, 1, 9, 3, 9, 2, 9 }, Play.Steps(log));
        Assert.Equal(-95, Play.Obj("Control 04 left bar").transform.localPosition.y);
        // A bar pushed and let go within 0.1 s sends nothing.
        log = Play.Run("3.6 down 1 190,271 Control 04 left bar", "3.62 move 1 190,500", "3.65 up 1", "3.9 show Main Camera");
        Assert.Empty(Play.Steps(log));
        // Job 17: the map demo moves the robot icon at random after 3 s, with its commands.
        log = Play.Run("4 tap Control 04 icon 05", "9.5 show Control 05 robot");
        Assert.Contains(Play.Commands(log), c => c == 3 || c == 4 || c == 1);
        // Adding position and angles lets one assert catch either a move or a turn of the robot;
        // it fails only if the sum stays at (0, -45, 990).
        Assert.NotEqual(new Vector3(0, -45, 990), Play.Obj("Control 05 robot").transform.localPosition + Play.Obj("Control 05 robot").transform.localEulerAngles);
        log = Play.Run("10 tap Control 05 BackMenu", "11 show Main Camera");
        Assert.Contains("camera at (0, 1000, 0)", log);
        Assert.Equal(3000, Play.Obj("Control 05 screen").transform.localPosition.y);
    }

    [Fact]
    public void DrawnPathIsShownAsALineAndTheRobotFollowsIt()
    {
        // A tap below the drawing area draws no path, and the robot waits for one.
        string log = Play.StartWith("DemoMapScreen", "1 down 0 640,5", "1.05 up 0", "3 down 0 640,360", "3.1 move 0 640,500", "3.2 move 0 800,500", "3.3 up 0",
            "3.4 show Control 05 line");
        Assert.Contains("LineRenderer(8 points)", log);
        log = Play.Run("11 show Control 05 robot");
        Assert.Contains(Play.Commands(log), c => c == 3);
        // The path drawn in the earlier run has two straight legs, and both 3 and 1 must appear
        // before the final 9.
        Assert.Contains(1, Play.Commands(log));
        Assert.Equal(9, Play.Commands(log).Last(c => c != 0x3F));
        log = Play.Run("12 tap Control 05 BackMenu", "13 show Main Camera");
        Assert.Contains("camera at (0, 1000, 0)", log);
    }
}
