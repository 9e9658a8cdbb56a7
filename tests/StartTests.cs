/*
 * Each test launches the game through Play and checks the log's "show" and "camera at" lines,
 * sprite alphas and the words sent to the robot. Play.Words gives the raw words and Play.Commands
 * their command numbers, so the link and sleep tests compare exact sequences. The menu tests count
 * time from the menu, while the splash, level-one and link tests count from the launch.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1, 3, 4, 5, 14, 15 and 16: the splash, the start of level 1, the main menu, the robot
// link, the sleep switch, the back key and the scene's dressing.
public class StartTests
{
    [Fact]
    public void SplashFadesTheSevenWordsInOneByOneThenLoadsTheMenuLevel()
    {
        Play.Launch();
        // At 0.3 s word01 is part way into its fade while word04 is still at 0. By 2.5 s word07 is
        // fully shown, and by 8 s Init exists and the splash words are gone.
        string log = Play.Run("0.3 show word01", "0.3 show word04", "2.5 show word07", "4 show cover", "8 show Main Camera");
        Assert.Contains("show word01: at (-420, 60, 0) sprite \"\" alpha 0.", log);
        Assert.Contains("show word04: at (0, 60, 0) sprite \"\" alpha 0 ", log);
        Assert.Contains("show word07: at (420, 60, 0) sprite \"\" alpha 1 ", log);
        Assert.Contains("show cover: at (600, -190, 290)", log);
        Assert.NotNull(Play.Obj("Init"));
        Assert.Null(Play.Obj("word01"));
    }

    [Fact]
    public void TapOnTheSplashShowsAllWordsAndStartsTheFadeAtOnce()
    {
        Play.Launch();
        // A tap at once shows every word at alpha 1 and adds FadeOut to Logo. By 3 s Init has
        // loaded.
        Play.Run("0.1 tap LogoTouch", "0.2 show word07");
        Assert.Equal(1, v2d.GetSp(Play.Obj("word07")).color.a);
        Assert.NotNull(Play.Obj("Logo").GetComponent<FadeOut>());
        Play.Run("3 show Main Camera");
        Assert.NotNull(Play.Obj("Init"));
    }

    [Fact]
    public void LevelOneFadesInFromTheSplashThenOpensTheMenu()
    {
        Play.Launch();
        // FadeIn is still on Init at 4 s. By 6 s it has removed itself, the camera is at the menu
        // and DemoMainmenuMain is attached.
        string log = Play.Run("0.1 tap LogoTouch", "4 show Init");
        Assert.Contains("show Init: at (0, 0, 0) [Transform, FadeIn]", log);
        log = Play.Run("6 show Init");
        Assert.Contains("camera at (0, 1000, 0)", log);
        Assert.Contains("show Init: at (0, 0, 0) [Transform]", log);
        Assert.NotNull(Play.Obj("Mainmenu screen").GetComponent<DemoMainmenuMain>());
    }

    [Fact]
    public void MenuSwipeTurnsTheRingWrapsAndTheSelectedIconOpensItsScreen()
    {
        // A swipe to the left selects icon 2; two to the right wrap round to icon 6.
        string log = Play.Menu("1 down 0 900,360", "1.1 move 0 500,360", "1.3 up 0");
        // The selected icon has alpha 1, the others 0.2, and frame01 is scaled to 0.8. The swipe
        // sends only the open command 0x3F.
        Assert.Equal(1, v2d.GetSp(Play.Obj("Mainmenu bg 02")).color.a);
        Assert.Equal(0.2f, v2d.GetSp(Play.Obj("Mainmenu bg 01")).color.a);
        Assert.Equal(0.8f, Play.Obj("frame01").transform.localScale.x, 2);
        Assert.Equal(new[] { 0x3F }, Play.Commands(log));
        Play.Run("2 down 0 400,360", "2.1 move 0 800,360", "2.3 up 0", "3 down 0 400,360", "3.1 move 0 800,360", "3.3 up 0");
        Assert.Equal(1, v2d.GetSp(Play.Obj("Mainmenu bg 06")).color.a);
        // A tap on an icon that isn't selected does nothing; on the selected one, it opens.
        log = Play.Run("4 tap Mainmenu bg 01", "5 tap Mainmenu bg 06", "6 tap Dj Screen BackMenu", "7 show Main Camera");
        Assert.Equal(2, log.Split('\n').Count(l => l.Contains("camera at")));
        Assert.Contains("camera at (-2000, -2000, 0)", log);
        Assert.Contains("camera at (0, 1000, 0)\n[13.00] show Main Camera", log);
    }

    [Fact]
    public void LinkSaysHelloThenSendsQueuedAndOpenCommandsAndLinksAgainAfterALoss()
    {
        Play.Launch();
        // By 3.5 s the link has sent one word, and face01 has played a blank sound. By 15 s two
        // 0x3F80 words have followed.
        string log = Play.Run("0.1 tap LogoTouch", "3.5 show bt icon", "4.5 show bt icon");
        Assert.Equal(new[] { 14976 }, Play.Words(log));
        Assert.Contains("sound face01: play blank", log);
        Assert.Contains("sprite \"bt_on0", log);
        log = Play.Run("15 show bt icon");
        Assert.Equal(new[] { 0x3F80, 0x3F80 }, Play.Words(log));
        // Losing the link shows bt_off. After it comes back, the only word sent by 20 s is the
        // same first word again.
        log = Play.Run("16 link off", "16.5 show bt icon", "17 tap Sleep switch touch", "18 link on", "20 show bt icon");
        Assert.Contains("sprite \"bt_off\"", log);
        Assert.Equal(new[] { 14976 }, Play.Words(log));
        // Focus sends 21 words, of which the first seven are fixed.
        log = Play.Run("21 focus", "21.5 show bt icon");
        Assert.Equal(new[] { 14208, 14464, 14464, 14720, 14720, 16256, 16256 }, Play.Words(log).Take(7));
        Assert.Equal(21, Play.Words(log).Count);
    }

    [Fact]
    public void SleepSwitchWakesTheRobotWithTwoElevensAndSendsItToSleepWithTen()
    {
        // Switching on sends command 11 four times among the open commands and moves the button to
        // x -392. Switching off sends 10 twice and moves it to -437.
        string log = Play.Menu("1 tap Sleep switch touch", "1.5 show Sleep group");
        Assert.Equal(new[] { 11, 11, 11, 11 }, Play.Commands(log).Where(c => c != 0x3F));
        Assert.Equal(-392, Play.Obj("Sleep switch button").transform.localPosition.x);
        log = Play.Run("3 tap Sleep switch touch", "3.5 show Sleep group");
        Assert.Equal(new[] { 10, 10 }, Play.Commands(log).Where(c => c != 0x3F));
        Assert.Equal(-437, Play.Obj("Sleep switch button").transform.localPosition.x);
    }

    [Fact]
    public void BackKeyShowsTheExitDialog()
    {
        string log = Play.Menu("1 key escape");
        Assert.Contains("dialog: exit?", log);
    }

    [Fact]
    public void SceneDressingPlacesButtonsAndIconSizesTheCameraAndMovesLinesAndLoadingSign()
    {
        // By 0.5 s the back button and the link icon are placed, and the camera's orthographic
        // size is 384.
        Play.Menu("0.5 show Main Camera");
        Assert.Equal(-632.67f, Play.Obj("Control 01 screen/Control 01 BackMenu").transform.localPosition.x, 1);
        Assert.Equal(602.67f, Play.Obj("BT status/bt icon").transform.localPosition.x, 1);
        Assert.Equal(384, Camera.main.orthographicSize);
        Vector3 line = Play.Obj("LineEffect/line03").transform.localPosition;
        float angle = Play.Obj("Dj back loading01").transform.localEulerAngles.z;
        // From 0.5 to 8 s, line03's x must change by 3000 − 2250 and the loading sign's z angle by
        // 750, both checked to whole units. The sign's alpha must stay within 0.5–1.
        Play.Run("8 show Main Camera");
        Assert.Equal(line.x - 2250 + 3000, Play.Obj("LineEffect/line03").transform.localPosition.x, 0);
        Assert.Equal(angle + 750, Play.Obj("Dj back loading01").transform.localEulerAngles.z, 0);
        float alpha = v2d.GetSp(Play.Obj("Dj back loading01")).color.a;
        Assert.InRange(alpha, 0.5f, 1f);
    }
}
