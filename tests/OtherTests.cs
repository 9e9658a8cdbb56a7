/*
 * Each test reaches the splash or the menu through Play, then adds or swaps in one component and
 * checks positions, sprites, alpha, component lists and the log. The branded test swaps the splash
 * script by name after Play.Launch. The overlay and fade tests add their component with an "add"
 * input line. The Game test builds its own child under the menu screen and calls Game's static
 * helpers directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 2, 21, 22 and 24: the branded variant, the connect overlay, the fade-out component and the
// Game helpers, each started as its caller starts it.
public class OtherTests
{
    [Fact]
    public void BrandedSplashWaitsFiveSecondsThenDemoInitBrandsTheEightTitles()
    {
        Play.Launch();
        DemoVar.APP_Type = 1;
        // The normal splash script is disabled and the variant added by name, so only the variant
        // drives this splash.
        Play.Obj("Logo").GetComponent<Logo_Main>().enabled = false;
        Play.Obj("Logo").AddComponent("Seldetro_Logo_main");
        // Before the five-second wait ends, the variant has not yet added FadeOut.
        Play.Run("4.9 show Logo");
        Assert.Null(Play.Obj("Logo").GetComponent<FadeOut>());
        string log = Play.Run("10.5 show Mainmenu screen/title", "10.5 show Record screen/title");
        Assert.Contains("show title: at (0, 1340, 900) sprite \"Seldetro title\" alpha 1 scale (60, 60, 60)", log);
        Assert.Contains("show title: at (0, 6340, 900) sprite \"Seldetro title\" alpha 1 scale (60, 60, 60)", log);
        Assert.Equal("Seldetro title", v2d.GetSp(Play.Obj("Control 05 screen/title")).spriteName);
        // The branded sprite reaches the titles, while Mainmenu bg 01 keeps an empty sprite name.
        Assert.Equal("", v2d.GetSp(Play.Obj("Mainmenu bg 01")).spriteName);

        // A second launch restores every static field, including APP_Type, and checks that a tap
        // starts the fade at once.
        Play.Launch();
        Play.Obj("Logo").GetComponent<Logo_Main>().enabled = false;
        Play.Obj("Logo").AddComponent("Seldetro_Logo_main");
        Play.Run("0.1 tap LogoTouch", "0.2 show Logo");
        Assert.NotNull(Play.Obj("Logo").GetComponent<FadeOut>());
    }

    [Fact]
    public void ConnectOverlaySweepsItsLineUntilFlowIsSetTo99()
    {
        Play.Menu("1 add Connect screen DemoConnectWindows", "1.5 show Main Camera");
        Assert.Equal(new Vector3(0, 1000, 0), Play.Obj("Connect screen").transform.localPosition);
        // Samples the line's x at 180 frames, 3 s from 1.6 s. The sweep must reach between 231 and
        // 238 on each side.
        float[] xs = Enumerable.Range(0, 180).Select(i =>
        {
            Play.Run((1.6 + i / 60.0).ToString("R", System.Globalization.CultureInfo.InvariantCulture) + " show Main Camera");
            return Play.Obj("Connect line").transform.localPosition.x;
        }).ToArray();
        Assert.InRange(xs.Max(), 231, 238);
        Assert.InRange(xs.Min(), -238, -231);
        // Setting the static flow from outside is what ends the sweep. By 5 s the overlay sits at
        // x 5000 and has removed its own component.
        DemoConnectWindows.flow = 99;
        Play.Run("5 show Main Camera");
        Assert.Equal(5000, Play.Obj("Connect screen").transform.localPosition.x);
        Assert.Null(Play.Obj("Connect screen").GetComponent<DemoConnectWindows>());
    }

    [Fact]
    public void ObjectFadeOutFadesTheMaterialToTransparentAndRemovesItself()
    {
        Play.Menu("1 add Mainmenu screen/title Object_fadeOut", "2.5 show Main Camera");
        // By 2.5 s the title's material alpha is 0.5, checked to one decimal place.
        Assert.Equal(0.5f, Play.Obj("Mainmenu screen/title").renderer.material.color.a, 1);
        string log = Play.Run("4.1 show Mainmenu screen/title");
        Assert.True(Play.Obj("Mainmenu screen/title").renderer.material.color.a <= 0);
        // The show line still reports sprite alpha 1, since the fade acts on the renderer's
        // material colour. The component list no longer includes Object_fadeOut.
        Assert.Contains("show title: at (0, 1340, 900) sprite \"\" alpha 1 scale (1, 1, 1) [Transform, Renderer, tk2dSprite]", log);
    }

    [Fact]
    public void GameHelpersHideShowTweenAnimateSearchAndPlay()
    {
        Play.Menu("1 show Main Camera");
        GameObject robot = new GameObject("robot");
        robot.transform.parent = Play.Obj("Mainmenu screen").transform;
        robot.transform.localPosition = new Vector3(100, 0, 0);
        // Two obj_off calls by name move x from 100 to 5100, not 10100, and obj_on brings it back
        // to 100.
        Game.obj_off("robot");
        Game.obj_off("robot");
        Assert.Equal(5100, robot.transform.localPosition.x);
        Game.obj_on(robot);
        Assert.Equal(100, robot.transform.localPosition.x);
        // From x 3000, obj_on followed by obj_off leaves the object where it was.
        robot.transform.localPosition = new Vector3(3000, 0, 0);
        Game.obj_on(robot);
        Game.obj_off(robot);
        Assert.Equal(3000, robot.transform.localPosition.x);
        Assert.Same(robot, Game.get_child_with_name(Play.Obj("Mainmenu screen"), "robot"));
        // get_child_with_name matches the root object itself and returns null for a name not found
        // under it.
        Assert.Same(Play.Obj("Mainmenu screen"), Game.get_child_with_name(Play.Obj("Mainmenu screen"), "Mainmenu screen"));
        Assert.Null(Game.get_child_with_name(Play.Obj("Mainmenu screen"), "face icon face01"));

        // After set_angel to 30, rotate_to turns z toward 90. It reads 60 at 1.25 s and 90 by 1.6
        // s.
        Game.set_angel(robot, new Vector3(0, 0, 30));
        Game.rotate_to(robot, new Vector3(0, 0, 90));
        Play.Run("1.25 show Main Camera");
        Assert.Equal(60, robot.transform.localEulerAngles.z, 0);
        Play.Run("1.6 show Main Camera");
        Assert.Equal(90, robot.transform.localEulerAngles.z);

        robot.AddComponent<Animation>();
        Game.play_anim(robot, "wave");
        Assert.True(robot.animation["wave"].enabled);
        robot.animation["wave"].time = 0.4f;
        // stop_anim both disables the state and rewinds its time to 0.
        Game.stop_anim(robot, "wave");
        Assert.False(robot.animation["wave"].enabled);
        Assert.Equal(0, robot.animation["wave"].time);

        // play_sound returns an AudioSource that is already playing. get_scenes_id gives 0 for
        // Logo and 99 for an unknown name, and screen_now reads that name afterwards.
        AudioSource dido = Game.play_sound("sound/sound dido");
        Assert.True(dido.isPlaying);
        Assert.Equal(0, Game.get_scenes_id("Logo"));
        Assert.Equal(99, Game.get_scenes_id("Other"));
        Assert.Equal("Other", Game.screen_now);
    }
}
