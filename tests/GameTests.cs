/*
 * Each test redirects the console into a buffer, resets the statics that outlive a scene and
 * launches the menu through Example.Start. It then feeds command lines through Play and checks
 * both live objects and printed lines. Live returns the single live script of a type, and Printed
 * returns the printed lines that begin with a given text. Timings assume frames of 0.02 s and
 * scene loads that take effect on the next frame, so a short wait after a load lets the new scene
 * build.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

// The scripts share static state (time, sound, saved values, their own statics), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test launches the game afresh as the start does and plays typed lines through the example.</summary>
public class GameTests
{
    /// <summary>
    /// Debug.Log writes through Console, so every line the scripts print ends up here.
    /// </summary>
    readonly StringWriter screen = new StringWriter();

    public GameTests()
    {
        Console.SetOut(screen);
        // Clearing the ad singleton means each test starts with no interstitial ready.
        typeof(admob.Admob).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Level_complete.isnextclick = false;
        look1.TargetAchieve = false;
        // Start clears saved values and sets time scale and volume back to 1, then runs one frame
        // that builds the menu.
        Example.Start();
    }

    static void Play(params string[] lines)
    {
        foreach (var line in lines) Example.Command(line);
    }

    static T Live<T>()
    {
        // Single throws unless exactly one live component of the type exists, which also checks
        // that no second copy was built.
        return Engine.Find<T>().Single();
    }

    string[] Printed(string start)
    {
        // Each printed line starts with "[", a time padded to seven characters, "]" and a space,
        // which is ten characters in all. "[   0.02] scene ui" becomes "scene ui".
        return screen.ToString().Split('\n').Where(l => l.StartsWith("[") && l.Substring(10).StartsWith(start)).Select(l => l.Substring(10)).ToArray();
    }

    [Fact]
    public void MenuOpensWithLevelsUpToTheLastPlayedUnlocked()
    {
        Play("click MainMenu.select 3", "wait 0.1", "click gameplay.home", "wait 0.1");
        var menu = Live<MainMenu>();
        // After playing level 3 and going home, buttons 0 to 3 are expected unlocked, and only
        // button 3 is tinted green.
        Assert.Equal(4, menu.Levelbtn.Count(b => b.interactable));
        Assert.True(menu.Levelbtn[3].interactable);
        Assert.Equal(Color.green, menu.Levelbtn[3].GetComponent<Image>().color);
        Assert.Equal(Color.white, menu.Levelbtn[2].GetComponent<Image>().color);
        Assert.True(menu.mainpanel.activeSelf);
    }

    [Fact]
    public void MenuNeverLowersTheLevelCount()
    {
        // Playing level 1 after level 3 is expected to leave button 3 unlocked and green.
        Play("click MainMenu.select 3", "wait 0.1", "click gameplay.home", "wait 0.1", "click MainMenu.select 1", "wait 0.1", "click gameplay.home", "wait 0.1");
        var menu = Live<MainMenu>();
        Assert.True(menu.Levelbtn[3].interactable);
        Assert.Equal(Color.green, menu.Levelbtn[3].GetComponent<Image>().color);
    }

    [Fact]
    public void PlayShowsLevelSelectionAndBackTheMainPanel()
    {
        var menu = Live<MainMenu>();
        Play("click MainMenu.play");
        Assert.True(menu.levelselection.activeSelf);
        Assert.False(menu.mainpanel.activeSelf);
        Play("click MainMenu.back");
        Assert.False(menu.levelselection.activeSelf);
        Assert.True(menu.mainpanel.activeSelf);
        // Each of the two clicks is expected to print one "sound plays" line from the object Fill
        // named sound.
        Assert.Equal(2, Printed("sound plays").Length);
    }

    [Fact]
    public void SelectSavesTheLevelAndLoadsGameplay()
    {
        var menu = Live<MainMenu>();
        Play("click MainMenu.select 2");
        Assert.Equal(2, PlayerPrefs.GetInt("level_number"));
        Assert.True(menu.Loding.activeSelf);
        Assert.Single(Printed("sound plays"));
        Assert.Single(Printed("ad: interstitial requested"));
        Play("wait 0.02");
        // One frame is enough for the pending load to replace the menu with gameplay.
        Assert.Empty(Engine.Find<MainMenu>());
        Assert.Single(Engine.Find<gameplay>());
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        Play("click MainMenu.rateus", "click MainMenu.privcy");
        var opened = Printed("open https://");
        Assert.Equal(2, opened.Length);
        Assert.NotEqual(opened[0], opened[1]);
    }

    [Fact]
    public void LevelSetupShowsTheLevelAndEndsTheIntroAfterEightSeconds()
    {
        // The intro is expected to end between 7.9 and 8.1 seconds after the level is selected;
        // the wait of 7.9 seconds is 395 frames.
        Play("click MainMenu.select 2", "wait 7.9");
        var game = Live<gameplay>();
        Assert.Equal(new[] { game.levels[2] }, game.levels.Where(l => l.activeSelf));
        Assert.Equal(new Vector3(16, 1, -178), game.player.transform.position);
        Assert.Equal(new Vector3(20, 0, 42), game.zoombi.transform.position);
        Assert.True(game.rain.activeSelf);
        Assert.False(game.stone_move.activeSelf);
        Assert.Empty(Printed("levesound stops"));
        Play("wait 0.2");
        Assert.True(game.stone_move.activeSelf && game.girl_invistigator.activeSelf && game.car1.activeSelf);
        Assert.Single(Printed("levesound stops"));
        Assert.Single(Printed("camera15 hidden"));
    }

    [Fact]
    public void LevelOutsideTheRangeShowsNoneAndNeverEndsTheIntro()
    {
        // Fill gives levels 15 entries, indices 0 to 14, so selecting 15 is expected to show none
        // of them.
        Play("click MainMenu.select 15", "wait 9");
        var game = Live<gameplay>();
        Assert.DoesNotContain(game.levels, l => l.activeSelf);
        Assert.False(game.stone_move.activeSelf);
    }

    [Fact]
    public void InstructionsStartTheCountdownAndClearTheWay()
    {
        Play("click MainMenu.select 2", "wait 8.1", "click gameplay.instr", "wait 1.1");
        var game = Live<gameplay>();
        Assert.True(game.timer.activeSelf && game.josttick.activeSelf && game.timerstart);
        // After 1.1 seconds of countdown, one second is expected to have come off level 2's time.
        Assert.Equal(139, Live<Timerrs>().timeLeft);
        foreach (var blocking in new[] { "instructiopanel", "cube", "cuub1", "cuub15" }) Assert.Single(Printed(blocking + " hidden"));
    }

    [Fact]
    public void CountdownShowsMinutesAndSecondsAndEndsInTheFailPanel()
    {
        Play("click MainMenu.select 0", "wait 0.1", "click gameplay.instr", "wait 0.1");
        var timer = Live<Timerrs>();
        // The text is expected to show minutes and unpadded seconds, so 120 seconds reads "2:0"
        // and 119 reads "1:59".
        Assert.Equal("2:0", timer.countdownText.text);
        Play("wait 1");
        Assert.Equal("1:59", timer.countdownText.text);
        Play("wait 119");
        Assert.True(timer.timeup.activeSelf);
        Assert.False(timer.failpanel.activeSelf);
        Play("wait 2");
        // The fail panel is expected about two seconds after the time-up object appears, together
        // with one interstitial shown.
        Assert.True(timer.failpanel.activeSelf);
        Assert.Single(Printed("ad: interstitial shown"));
    }

    [Theory]
    [InlineData(14, 260)]
    [InlineData(15, 90)]
    public void EachLevelGetsItsTime(int level, int seconds)
    {
        Play("click MainMenu.select " + level, "wait 0.1", "click gameplay.instr", "wait 0.1");
        Assert.Equal(seconds, Live<Timerrs>().timeLeft);
    }

    [Fact]
    public void PauseMutesAndHoldsTheCountdownUntilResume()
    {
        // While paused, routine waits shrink by 0.02 times the near-zero time scale, so five
        // seconds of frames are expected to leave the count untouched.
        Play("click MainMenu.select 2", "wait 0.1", "click gameplay.instr", "wait 1.1", "click Timerrs.Pause", "wait 5");
        var timer = Live<Timerrs>();
        Assert.Equal(139, timer.timeLeft);
        Assert.Equal(0, AudioListener.volume);
        Assert.True(timer.pausepanel.activeSelf);
        Assert.True(Time.timeScale < 0.001f);
        Play("click Timerrs.resume", "wait 1");
        Assert.Equal(138, timer.timeLeft);
        Assert.Equal(1, AudioListener.volume);
        Assert.False(timer.pausepanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RetryReloadsGameplayWithSoundOn()
    {
        Play("click MainMenu.select 2", "wait 0.1", "click gameplay.instr", "wait 0.1", "click Timerrs.Pause", "click Timerrs.retry", "wait 0.02");
        // One "scene gameplay" line comes from the select and one from the retry.
        Assert.Equal(2, Printed("scene gameplay").Length);
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void HomeLoadsTheMenu()
    {
        Play("click MainMenu.select 2", "wait 0.1", "click gameplay.instr", "wait 0.1", "click Timerrs.Pause");
        var timer = Live<Timerrs>();
        Play("click Timerrs.home");
        Assert.True(timer.loading.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Play("wait 0.02", "click MainMenu.select 2", "wait 0.1", "click gameplay.home", "wait 0.02");
        Assert.Single(Engine.Find<MainMenu>());
        // The three "scene ui" lines come from the launch, Timerrs.home and gameplay.home.
        Assert.Equal(3, Printed("scene ui").Length);
    }

    [Fact]
    public void RunTriggerOpensTheDoorsAndShowsLevelCompleteThreeSecondsLater()
    {
        // A trigger tagged monster is expected to change nothing that the assertions check.
        Play("click MainMenu.select 2", "wait 0.1", "enter monster");
        var game = Live<gameplay>();
        Assert.False(game.runing.activeSelf || game.open_door.activeSelf);
        Play("enter run");
        Assert.True(game.runing.activeSelf && game.open_door.activeSelf && game.girl_l_two.activeSelf);
        Assert.False(look1.TargetAchieve);
        // The level complete panel is expected between 2.9 and 3.1 seconds after the run trigger.
        Play("wait 2.9");
        Assert.False(game.levelcomplete.activeSelf);
        Play("wait 0.2");
        Assert.True(game.levelcomplete.activeSelf);
    }

    [Fact]
    public void CompTriggerCompletesTheLevelOnce()
    {
        // The second comp trigger must have no further effect: the saved level becomes 3 rather
        // than 4, and only one ad is shown.
        Play("click MainMenu.select 2", "wait 0.1", "click gameplay.instr", "wait 0.1", "enter comp", "enter comp");
        var complete = Live<Level_complete>();
        Assert.True(complete.door_ori.activeSelf && complete.o4_door.activeSelf && complete.congragulation.activeSelf);
        Assert.False(complete.timer.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("level_number"));
        Assert.True(look1.TargetAchieve);
        Play("wait 5.9");
        Assert.False(complete.Level_complet.activeSelf);
        Play("wait 0.2");
        Assert.True(complete.Level_complet.activeSelf);
        // Unlike the pause, which checks for a value below 0.001, this expects exactly 0.001.
        Assert.Equal(0.001f, Time.timeScale);
        Assert.Single(Printed("ad: interstitial shown"));
    }

    [Fact]
    public void CompletingTheLastLevelKeepsItAndStopsTheCountdown()
    {
        Play("click MainMenu.select 14", "wait 0.1", "click gameplay.instr", "wait 1.1", "enter comp", "wait 5");
        // Level 14 is the last one, so completing it is expected to keep the saved number at 14
        // and freeze the count one second after 260.
        Assert.Equal(14, PlayerPrefs.GetInt("level_number"));
        Assert.Equal(259, Live<Timerrs>().timeLeft);
    }

    [Fact]
    public void NextOpensTheMenuOnLevelSelectionOnce()
    {
        // After the six-second delay, LoadMenu is expected to open the menu on level selection
        // with time restored. The constructor clears the static flag this sets, because the flag
        // outlives the scene.
        Play("click MainMenu.select 2", "wait 0.1", "enter comp", "wait 6.1", "click Level_complete.LoadMenu", "wait 0.02");
        var menu = Live<MainMenu>();
        Assert.Equal(1, Time.timeScale);
        Assert.True(menu.levelselection.activeSelf);
        Assert.False(menu.mainpanel.activeSelf);
        Assert.True(menu.Levelbtn[3].interactable);
        // The next trip home is expected to show the main panel again, so the flag applies only
        // once.
        Play("click MainMenu.select 1", "wait 0.1", "click gameplay.home", "wait 0.02");
        Assert.True(Live<MainMenu>().mainpanel.activeSelf);
        Assert.False(Live<MainMenu>().levelselection.activeSelf);
    }

    [Fact]
    public void CollisionHandsTheBodyToPhysics()
    {
        Play("click MainMenu.select 0", "wait 0.1");
        // This body is the kinematic Rigidbody that the gameplay builder puts beside TriggerEnter.
        var body = Live<TriggerEnter>().GetComponent<Rigidbody>();
        Assert.True(body.isKinematic);
        Play("hit");
        Assert.False(body.isKinematic);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DestructorRemovesItsObjectAfterTheTimeOut(bool detachChildren)
    {
        Play("click MainMenu.select 0", "wait 0.1");
        var destructor = Live<TimedObjectDestructor>();
        // Index 0 is the destructor's own Transform, because the stub lists its own components
        // first; index 1 is the debris child.
        var child = destructor.GetComponentsInChildren<Transform>()[1];
        typeof(TimedObjectDestructor).GetField("m_DetachChildren", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(destructor, detachChildren);
        Play("wait 0.8");
        Assert.Single(Engine.Find<TimedObjectDestructor>());
        Play("wait 0.2");
        Assert.Empty(Engine.Find<TimedObjectDestructor>());
        // The child survives only when it was detached, because Engine.Remove recurses only into
        // children that are still attached.
        Assert.Equal(detachChildren, Engine.Find<Transform>().Contains(child));
    }

    [Fact]
    public void JoystickHidesTwoSecondsAfterStart()
    {
        Play("click MainMenu.select 0", "wait 0.02");
        var joystick = Live<coretu>().joystick;
        // Fill built the joystick hidden, so the test shows it first in order to watch it hide.
        joystick.SetActive(true);
        Play("wait 1.9");
        Assert.True(joystick.activeSelf);
        Play("wait 0.2");
        Assert.False(joystick.activeSelf);
    }

    [Fact]
    public void EyesBlinkEverySixSeconds()
    {
        Play("click MainMenu.select 0", "wait 5.9");
        // The image is expected to toggle every six seconds, first appearing between 5.9 and 6.1
        // seconds.
        var img = Live<eyesbliking>().img;
        Assert.False(img.activeSelf);
        Play("wait 0.2");
        Assert.True(img.activeSelf);
        Play("wait 6");
        Assert.False(img.activeSelf);
        Play("wait 6");
        Assert.True(img.activeSelf);
    }

    [Fact]
    public void MoveyTurnsHundredDegreesASecondAboutZ()
    {
        Play("click MainMenu.select 0", "wait 0.02");
        var turner = Live<movey>().transform;
        float before = turner.rotation.eulerAngles.z;
        Play("wait 1");
        // 50 frames times a deltaTime of 0.02 times 100 degrees gives 100 degrees, compared to 3
        // decimal places.
        Assert.Equal(before + 100, turner.rotation.eulerAngles.z, 3);
        Assert.Equal(0, turner.rotation.eulerAngles.x);
    }

    [Fact]
    public void GizmosDrawThePathThroughTheChildWaypoints()
    {
        Play("click MainMenu.select 0", "wait 0.02", "gizmos");
        // Skip(1) drops the holder's own Transform, leaving the three waypoints in creation order.
        var points = Live<pathHolderScript>().GetComponentsInChildren<Transform>().Skip(1).Select(t => t.position).ToArray();
        string white = " " + Color.white;
        // Lines are expected between consecutive waypoints, with a white sphere of radius 0.3 on
        // the second and third waypoints only.
        Assert.Equal(new[]
        {
            "gizmo line " + points[0] + " to " + points[1] + white,
            "gizmo sphere " + points[1] + " radius 0.3" + white,
            "gizmo line " + points[1] + " to " + points[2] + white,
            "gizmo sphere " + points[2] + " radius 0.3" + white,
        }, Printed("gizmo"));
    }

    [Fact]
    public void FirstAdAttemptOnlyRequestsAndEachScriptTriesOnce()
    {
        Play("click MainMenu.select 2", "click MainMenu.select 2", "wait 0.1", "click gameplay.instr", "wait 0.1");
        Play("click Timerrs.Pause", "click Timerrs.resume", "click Timerrs.Pause");
        // Across two selects and two pauses, exactly these three ad lines are expected, in this
        // order.
        Assert.Equal(new[] { "ad: interstitial requested", "ad: interstitial shown", "ad: interstitial requested" }, Printed("ad:"));
    }
}
