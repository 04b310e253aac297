/*
 * Checks the rules beneath the visible game: save keys kept per level, level unlocks that pass or
 * fail, the interstitial counter, how presses on the UI are kept from driving the car, one game
 * over per run, how the course lays sections, and what hazards do and leave for the next run.
 * Tests run through the Play helpers and read the prefs file directly, so they depend on the exact
 * key names the game writes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules beneath what the game does.</summary>
public class RulesTests
{
    [Fact]
    public void SaveKeys_Level2KeepsItsOwnScoresAndShop_Level1GetsItsOwnBack()
    {
        // GAMELEVEL_IS_UNLOCKED_1 = 1 unlocks level 2 up front, so Mode2 loads it without paying.
        Play.Fresh(("GAMELEVEL_IS_UNLOCKED_1", 1), ("COIN_AVAILABLE", 200), ("BEST_SCORE", 9));
        Play.Click("ModesButton");
        Play.Click("Mode2");
        Host.Run(0.3f);
        Play.Click("ShopButton");
        Play.Click("ShopContent/1");
        Play.Click("ShopCloseButton");
        Play.Tap();
        Play.Touch("Egg", Play.Section(1) + "/Flag");
        Play.Crash();

        // Level 2 writes its shop keys with a LEVEL_2_ prefix and its score and play keys with a
        // _LEVEL_2 suffix; level 1's keys stay as seeded (BEST_SCORE 9) or unwritten.
        Assert.Equal(1, Play.Saved("LEVEL_2_CAR_IS_UNLOCKED_1"));
        Assert.Null(Play.Saved("CAR_IS_UNLOCKED_1"));
        Assert.Equal(1, Play.Saved("BEST_SCORE_LEVEL_2"));
        Assert.Equal(1, Play.Saved("TOTAL_PLAY_LEVEL_2"));
        Assert.Equal(9, Play.Saved("BEST_SCORE"));
        Assert.Null(Play.Saved("TOTAL_PLAY"));
        Play.Click("HomeButton");
        Host.Run(0.3f);
        Play.Click("ModesButton");
        Play.Click("Mode1");
        Host.Run(0.3f);
        Play.Tap();
        // Back in level 1 the best is level 1's 9 and car 0 is chosen, so the car bought in level
        // 2 did not carry over.
        Assert.Equal(1, GameMode.Instance.levelId);
        Assert.Equal("9", Play.Text("Game/Best"));
        Assert.Equal(0, ShopManager.Instance.currentCarId);
    }

    [Fact]
    public void LevelUnlock_OpenLevelJustCloses_TooPoorPlaysErrorAndStaysLocked()
    {
        Play.Fresh(("COIN_AVAILABLE", 999));
        Play.Click("ModesButton");
        Play.Click("Mode1");
        // Level 1 is already open, so choosing it only closes the level panel and stays in the
        // menu.
        Assert.Equal(GameLogic.STATE.Menu, GameLogic.Instance.state);
        Assert.False(MenuLogic.Instance.panelModes.activeSelf);

        Play.Click("ModesButton");
        // 999 coins are one short of level 2's price of 1000, so the click is refused and nothing
        // is paid or saved.
        Play.Click("Mode2");

        Assert.Equal(1, GameMode.Instance.levelId);
        Assert.Equal("999", Play.Text("CoinTotal"));
        Assert.Same(SoundManager.Instance.audioError, SoundManager.Instance.menuAudioSource.clip);
        Assert.True(Play.Get<Animation>("CoinTotal").isPlaying);
        Assert.True(Play.Find("Mode2Lock").activeSelf);
        Assert.Null(Play.Saved("GAMELEVEL_IS_UNLOCKED_1"));
    }

    [Fact]
    public void Interstitial_DueFromTheFifthRunEnd_NeverForPro()
    {
        Play.Fresh();
        // Each call moves the counter on by one: calls 1 to 4 answer false and call 5 answers
        // true.
        for (int i = 0; i < 4; i++) Assert.False(AdsManager.Instance.WillShowInterstialAd());
        Assert.True(AdsManager.Instance.WillShowInterstialAd());

        // Fresh clears static state, so this start begins with a new counter, and IsPro=1 is saved
        // before the scene loads.
        Play.Fresh(("IsPro", 1));
        for (int i = 0; i < 6; i++) Assert.False(AdsManager.Instance.WillShowInterstialAd());
        // For a pro player the counter still rises by one per call; only the answer stays false.
        Assert.Equal(6, AdsManager.Instance.adsCounter);
    }

    [Fact]
    public void Input_PressBegunOnUIDoesNotStart_UIPressDoesNotDrive_AnyReleaseStops()
    {
        Play.Fresh();
        // A UI object is clicked first; the press then arrives while the pointer counts as over
        // the UI and is released off it.
        Host.Click(Play.Find("CoinTotal"));
        Host.PointerOverUI = true;
        Host.Press(Play.Middle);
        Host.Frame();
        Host.PointerOverUI = false;
        Host.Release();
        Host.Frame();
        // A press that began over the UI does not start the run, even though its release was off
        // the UI.
        Assert.Equal(GameLogic.STATE.Menu, GameLogic.Instance.state);
        Play.Tap();

        Host.PointerOverUI = true;
        Play.Hold(0.2f);
        Assert.False(InputHandler.Instance.touchDown);
        Host.Release();
        Host.Frame();
        Host.PointerOverUI = false;
        Play.Hold(0.2f);
        Assert.True(GameLogic.Instance.doCarMoveForward);
        // A press elsewhere, released in the same frame, leaves touchDown false, so a release ends
        // the hold wherever it happens.
        Host.Press(new Vector2(540f, 1850f));
        Host.Release();
        Host.Frame();

        Assert.False(InputHandler.Instance.touchDown);
    }

    [Fact]
    public void GameOver_HappensOnceThoughSeveralHitsFollow()
    {
        Play.Fresh();
        // The bomb hit below lives in Section1, so the menu cycles until that section is on the
        // course.
        Play.OnCourse("Section1");
        Play.Tap();

        // Three fatal contacts in a row (egg on ground, car on bomb, egg in the dead zone) must
        // end the run once; one banner and TOTAL_PLAY of 1 show the end-of-run work ran a single
        // time.
        string printed = Play.Printed(() =>
        {
            Play.Touch("Egg", "Ground");
            Play.Touch("Car", "Section1/Bomb");
            Play.Touch("Egg", "DeadZone");
            Host.Run(1.5f);
        });

        Assert.Single(System.Text.RegularExpressions.Regex.Matches(printed, "banner shown"));
        Assert.Equal(1, Play.Saved("TOTAL_PLAY"));
    }

    [Fact]
    public void Course_NeverLaysOneSectionTwiceAtOnce()
    {
        Play.Running();
        // Passing the checkpoint of the section scoring n leaves exactly the sections scoring n to
        // n + 2 laid; at n = 2 the laid flags read 2, 3 and 4. Three distinct x positions mean no
        // two laid sections share a place.
        for (int n = 2; n < 30; n++)
        {
            GameObject egg = Play.Find("Egg"), checkpoint = Play.Find(Play.Section(n) + "/Checkpoint");
            Host.Touch(egg, checkpoint);
            Host.Leave(egg, checkpoint);
            Host.Frame();

            LevelSection[] laid = LevelSectionManager.Instance.sections.Where(s => s.isInGame).ToArray();
            Assert.Equal(3, laid.Length);
            Assert.Equal(new[] { n, n + 1, n + 2 }, laid.Select(s => s.GetComponentsInChildren<TriggerScore>()[0].scoreNumber).OrderBy(x => x));
            Assert.Equal(3, laid.Select(s => s.transform.position.x).Distinct().Count());
        }

        // The bag behind the course draws each item once before any comes again, and Remove takes
        // out what it draws.
        ShuffleBag bag = new ShuffleBag();
        for (int i = 0; i < 4; i++) bag.Add(i);
        for (int cycle = 0; cycle < 10; cycle++)
        {
            // Results are sorted before comparing, so each cycle is checked for its members only,
            // not their order.
            Assert.Equal(new[] { 0, 1, 2, 3 }, Enumerable.Range(0, 4).Select(_ => bag.Next()).OrderBy(x => x));
        }
        Assert.Equal(new[] { 0, 1, 2, 3 }, Enumerable.Range(0, 4).Select(_ => bag.Remove()).OrderBy(x => x));
        Assert.True(bag.IsEmpty());

        Play.Crash();
        Play.Click("HomeButton");
        // After going home the course is laid afresh from the start: the active flag numbers read
        // 1, 2 and 3 again.
        Assert.Equal(new[] { "1", "2", "3" }, Host.Objects.Where(o => o.activeInHierarchy && o.name == "FlagNumber").Select(o => o.GetComponent<UnityEngine.UI.Text>().text).OrderBy(t => t));
    }

    [Fact]
    public void Hazards_RampsBreakInTime_BumperPushesOnItsTimer_EggOnSawKeepsWheels()
    {
        Play.Fresh();
        Play.OnCourse("Section1", "Section2", "Section3");
        Play.Tap();
        RampExplode ramp = Play.Get<RampExplode>("Section2/RampExplode");
        RampIce ice = Play.Get<RampIce>("Section3/RampIce");
        ConstantForce2D bumper = Play.Get<Bumper>("Section1/Bumper").bumperConstantForce;
        bool pushed = false, stopped = false;

        // Both ramps break in stages after the car touches them: by 0.1 s the first broken meshes
        // show, and by 0.25 s the exploding ramp's second.
        Play.Touch("Car", "Section2/RampExplode");
        Play.Touch("Car", "Section3/RampIce");
        Host.Run(0.1f);
        Assert.True(ramp.meshBroken1.activeSelf);
        Assert.True(ice.meshBroken.activeSelf);
        Host.Run(0.15f);
        Assert.True(ramp.meshBroken2.activeSelf);
        // The bumper runs on its own timer; over 180 frames the test only needs its force set to
        // bumpForce at least once and back to zero after that.
        for (int i = 0; i < 180; i++)
        {
            Host.Frame();
            pushed |= bumper.force == Play.Get<Bumper>("Section1/Bumper").bumpForce;
            stopped |= pushed && bumper.force == Vector2.zero;
        }

        // By now both broken ramps have been moved to x = -2400.
        Assert.Equal(-2400f, ramp.transform.position.x);
        Assert.Equal(-2400f, ice.transform.position.x);
        Assert.True(pushed && stopped);
        Play.Touch("Egg", "Section2/Saw");
        Assert.Equal(GameLogic.STATE.GameOver, GameLogic.Instance.state);
        // Ending the run on the saw leaves both wheels parented to the car.
        Assert.Same(Car.Instance.transform, Car.Instance.wheelFront.transform.parent);
        Assert.Same(Car.Instance.transform, Car.Instance.wheelBack.transform.parent);

        // The flung saw blade starts the next run at rest; an ice ramp hit just before the crash
        // stays whole in the next run.
        Host.Run(1f);
        Play.Click("HomeButton");
        Host.Run(0.3f);
        Play.OnCourse("Section2", "Section3");
        Play.Tap();
        Assert.Equal(Vector2.zero, Play.Get<Saw>("Section2/Saw").sawRB.velocity);
        // Leaving the ice ramp first makes the next Touch a new contact, so the ramp is hit again
        // just before the crash.
        Host.Leave(Play.Find("Car"), ice.gameObject);
        Play.Touch("Car", "Section3/RampIce");
        Play.Crash();
        Play.Click("HomeButton");
        Host.Run(0.3f);
        Play.OnCourse("Section3");
        Play.Tap();
        Host.Run(2f);
        // Two seconds into the new run the ice ramp shows its whole mesh and is no longer at x =
        // -2400, so the last run's hit left no mark.
        Assert.True(ice.mesh.activeSelf);
        Assert.NotEqual(-2400f, ice.transform.position.x);
    }
}
