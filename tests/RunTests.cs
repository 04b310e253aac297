/*
 * Drives single runs through the Play and Host helpers and checks game state, saved values and
 * scene objects after each step. Each test starts from Play.Fresh, Play.Running or Play.OnCourse.
 * It feeds in simulated taps, holds, contacts and elapsed time, then reads back singletons such as
 * GameLogic.Instance and Car.Instance, on-screen text and saved keys. Several tests end a run with
 * a crash or contact and then click HomeButton, so they also cover what is reset before the next
 * tap.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The run: start, drive, score, the course, coins, letters, crashes, hazards, water, home.</summary>
public class RunTests
{
    [Fact]
    public void Tap_StartsRunFromRest_ButNotInTopBandOrOnTheUI()
    {
        // From rest, a tap at this point (the top band, per the test name) must leave the game in
        // the menu.
        Play.Fresh();
        Play.Tap(new Vector2(540f, 1800f));
        Assert.Equal(GameLogic.STATE.Menu, GameLogic.Instance.state);
        // A tap while the pointer is over UI is ignored too, and the flag is cleared again so the
        // following tap counts.
        Host.PointerOverUI = true;
        Play.Tap();
        Host.PointerOverUI = false;
        Assert.Equal(GameLogic.STATE.Menu, GameLogic.Instance.state);

        Play.Tap();

        // The run starts, but the tap alone wakes neither the car body nor either wheel body.
        Assert.Equal(GameLogic.STATE.GameRunning, GameLogic.Instance.state);
        Assert.True(Car.Instance.carRB.IsSleeping());
        Assert.True(Car.Instance.wheelFront.rb.IsSleeping());
        Assert.True(Car.Instance.wheelBack.rb.IsSleeping());
    }

    [Fact]
    public void Hold_SpinsGroundedWheels_RaisesPitch_HidesHint_ReleaseStops()
    {
        Play.Running();
        Car car = Car.Instance;
        // The how-to hint shows at run start, and holding while no wheel touches ground leaves the
        // front wheel's angular velocity at zero.
        Assert.True(MessageHowTo.Instance.message.activeSelf);
        Play.Hold(0.2f);
        Assert.Equal(0f, car.wheelFront.rb.angularVelocity);

        // Once the front wheel touches ground, holding sets its angular velocity to exactly
        // wheelSpeed, lifts engine pitch above 1.2 and hides the hint.
        Play.Touch("WheelFront", "Ground");
        Play.Hold(0.3f);

        Assert.Equal(car.wheelSpeed, car.wheelFront.rb.angularVelocity);
        Assert.True(car.audioEnginePitch > 1.2f);
        Assert.False(MessageHowTo.Instance.message.activeSelf);
        // Half a second after release, forward drive is off and pitch is back at exactly 1.
        Host.Release();
        Host.Run(0.5f);
        Assert.False(GameLogic.Instance.doCarMoveForward);
        Assert.Equal(1f, car.audioEnginePitch);
    }

    [Fact]
    public void EggPassingFlag_ScoresItsNumberOnce_WithSoundAndNewBest()
    {
        Play.Running();
        // Section names are looked up by index so their flags can be addressed by path.
        string first = Play.Section(1), second = Play.Section(2);

        // Passing the first flag shows score 1, loads the score clip and, as a new best, starts
        // the new-best animation.
        Play.Touch("Egg", first + "/Flag");

        Assert.Equal("1", Play.Text("Game/Score"));
        Assert.Same(SoundManager.Instance.audioScore, SoundManager.Instance.gameAudioSource.clip);
        Assert.True(HudNewHighScore.Instance.anim.IsPlaying("UINewHighScoreShow"));
        // Touching flag 2, then leaving and retouching flag 1, yields score 2 rather than 3,
        // because each flag counts once and the shown score follows the flag's number.
        Play.Touch("Egg", second + "/Flag");
        Host.Leave(Play.Find("Egg"), Play.Find(first + "/Flag"));
        Play.Touch("Egg", first + "/Flag");
        Assert.Equal("2", Play.Text("Game/Score"));
        // The egg hitting ground ends the run, so flag 3 adds nothing and the score stays 2.
        Play.Touch("Egg", "Ground");
        Play.Touch("Egg", Play.Section(3) + "/Flag");
        Assert.Equal(2, ScoreManager.Instance.GetCurrentScore());
    }

    [Fact]
    public void EggPassingCheckpoint_RemovesSectionsBehind_LaysNumberedOnesAhead()
    {
        Play.Running();
        // Passing section 2's checkpoint counts one section passed.
        Play.Touch("Egg", Play.Section(2) + "/Checkpoint");

        Assert.Equal(1, Car.Instance.sectionTotalPassed);
        // Section 1 has been removed, so looking it up throws.
        Assert.Throws<System.InvalidOperationException>(() => Play.Section(1));
        // The new section is laid 40 units past section 3, and its flag label reads 4, which
        // continues the numbering.
        Assert.Equal(Play.Find(Play.Section(3)).transform.position.x + 40f, Play.Find(Play.Section(4)).transform.position.x);
        Assert.Equal("4", Play.Text(Play.Section(4) + "/Flag/FlagNumber"));
    }

    [Fact]
    public void CarTouchingCoin_AddsToTotal_ShowsPlusOne_HidesCoin_NotAfterRun()
    {
        // Starting from 10 coins, one coin makes 11, shows +1 and takes that coin out of play.
        Play.Running(("COIN_AVAILABLE", 10));
        string section = Play.Section(1);

        Play.Touch("Car", section + "/Coin1");

        Assert.Equal("11", Play.Text("CoinTotal"));
        Assert.Equal("+1", Play.Text("CoinFXLabel"));
        Assert.False(Play.Get<Coin>(section + "/Coin1").isInGame);
        // After a crash, touching a second coin leaves the total at 11.
        Play.Crash();
        Play.Touch("Car", section + "/Coin2");
        Assert.Equal("11", Play.Text("CoinTotal"));
    }

    [Fact]
    public void FifthLetter_Adds40Coins_AndTheWordStartsOver()
    {
        // With 4 letters already collected, Letter4 completes the word: 3 + 40 = 43 coins, which
        // are saved, the letter count is reset to 0 and the bonus count becomes 1.
        Play.Running(("COIN_AVAILABLE", 3), ("COLLECTED_LETTERS_COUNT", 4));
        Assert.True(Play.Get<BonusLetter>("Letter4").isInGame);

        Play.Touch("Car", "Letter4");

        Assert.True(MenuLogic.Instance.wordBonus.wordOn[4].activeSelf);
        Assert.Equal("43", Play.Text("CoinTotal"));
        Assert.Equal(43, Play.Saved("COIN_AVAILABLE"));
        Assert.Equal(0, Play.Saved("COLLECTED_LETTERS_COUNT"));
        Assert.Equal(1, Play.Saved("BONUS_ACHIEVED_COUNT"));
        Play.Crash();
        Play.Click("HomeButton");
        // After going home, the first letter is back in play at one of the sections' letter spawn
        // points.
        BonusLetter first = Play.Get<BonusLetter>("Letter0");
        Assert.True(first.isInGame);
        Assert.Contains(first.transform.position, LevelSectionManager.Instance.sections.Where(s => s.bonusLetterSpawnPoint != null).Select(s => s.bonusLetterSpawnPoint.position));
    }

    [Fact]
    public void EggTouchingGround_Bursts_EndsRun_ShowsAndSavesResults()
    {
        Play.Running(("COIN_AVAILABLE", 5));
        // Scoring 1 first gives the game-over panel a score and a best to show.
        Play.Touch("Egg", Play.Section(1) + "/Flag");

        Play.Touch("Egg", "Ground");

        Assert.Equal(GameLogic.STATE.GameOver, GameLogic.Instance.state);
        // The burst frees the egg pieces, so the first part is no longer kinematic.
        Assert.False(EggExplode.Instance.eggParts[0].isKinematic);
        // The panel is still hidden at 0.75 s and shown by 0.85 s, with score and best at 1, best
        // and play count saved, and coins unchanged at 5.
        Host.Run(0.75f);
        Assert.False(MenuLogic.Instance.panelGameOver.activeSelf);
        Host.Run(0.1f);
        Assert.Equal("1", Play.Text("GameOverScore"));
        Assert.Equal("1", Play.Text("GameOverBest"));
        Assert.Equal(1, Play.Saved("BEST_SCORE"));
        Assert.Equal(1, Play.Saved("TOTAL_PLAY"));
        Assert.Equal(5, Play.Saved("COIN_AVAILABLE"));
        // By 1.55 s the screenshot label reads SCORE 1.
        Host.Run(0.7f);
        Assert.Equal("SCORE 1", ScreenshotManager.Instance.labelScore.text);
    }

    [Fact]
    public void CarHittingBomb_Explodes_ThrowsWheels_EndsRun_AndBombIsBackNextRun()
    {
        Play.Fresh();
        Play.OnCourse("Section1");
        Play.Tap();
        Bomb bomb = Play.Get<Bomb>("Section1/Bomb");

        Play.Touch("Car", "Section1/Bomb");

        Assert.True(bomb.meshBombExploded.activeSelf);
        Assert.Equal(GameLogic.STATE.GameOver, GameLogic.Instance.state);
        // The blast detaches at least one wheel from the car.
        Assert.True(Car.Instance.wheelFront.transform.parent == null || Car.Instance.wheelBack.transform.parent == null);
        // After going home and starting again, the same bomb object is reset and both wheels are
        // parented to the car again.
        Host.Run(1f);
        Play.Click("HomeButton");
        Host.Run(0.3f);
        Play.OnCourse("Section1");
        Play.Tap();
        Assert.False(bomb.didExplode);
        Assert.True(bomb.meshBomb.activeSelf);
        Assert.Same(Car.Instance.transform, Car.Instance.wheelFront.transform.parent);
        Assert.Same(Car.Instance.transform, Car.Instance.wheelBack.transform.parent);
    }

    [Fact]
    public void Water_MakesEggAndCarHeavy_EndsRunWithoutBurst_Splashes_DeadZoneEnds()
    {
        Play.Running();
        Car car = Car.Instance;

        // Water ends the run without a burst: egg mass becomes 5, car mass 2.4, and the egg parts
        // stay kinematic.
        Play.Touch("Egg", "Water");

        Assert.Equal(GameLogic.STATE.GameOver, GameLogic.Instance.state);
        Assert.Equal(5f, car.eggAttached.rb.mass);
        Assert.Equal(2.4f, car.carRB.mass, 3);
        Assert.True(EggExplode.Instance.eggParts[0].isKinematic);
        // Half a second after the car enters water, its SFX source holds the water clip.
        Play.Touch("Car", "Water");
        Host.Run(0.5f);
        Assert.Same(car.audioCarWater, car.carSFXAudioSource.clip);
        Host.Run(0.5f);
        Play.Click("HomeButton");
        Host.Run(0.3f);
        // In a new run, touching the dead zone also ends it.
        Play.Tap();
        Play.Touch("Egg", "DeadZone");
        Assert.Equal(GameLogic.STATE.GameOver, GameLogic.Instance.state);
    }

    [Fact]
    public void Home_Fades_PutsCarAndEggBack_AndATapPlaysAgain()
    {
        Play.Running();
        Play.Crash();

        Play.Click("HomeButton");

        // Home starts a fade and returns to the menu, with the car at (0, 2, 0) and a live egg
        // back at its spawn point.
        Assert.True(ScreenFadeInOut.Instance.isFading);
        Assert.Equal(GameLogic.STATE.Menu, GameLogic.Instance.state);
        Assert.Equal(new Vector3(0f, 2f, 0f), Car.Instance.transform.position);
        Assert.Equal(Car.Instance.eggSpawnPoint.position, Car.Instance.eggAttached.transform.position);
        Assert.False(Car.Instance.eggAttached.isDead);
        Host.Run(0.3f);
        Play.Tap();
        Assert.Equal(GameLogic.STATE.GameRunning, GameLogic.Instance.state);

        // The next fade starts opaque again.
        Play.Crash();
        Play.Click("HomeButton");
        Assert.Equal(1f, ScreenFadeInOut.Instance.image.alpha);
    }
}
