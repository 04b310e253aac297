/*
 * Drives the screens around a run through the Play helpers, which rebuild the game before each
 * test from fresh static state and a new data folder. Each test seeds saved values such as coins
 * or best scores, clicks objects by path and moves time on with Host.Run, so the asserts rely on
 * the waits the game needs, such as the 1 s inside Play.Crash. Results are read three ways: UI
 * text and active panels, values in the prefs file through Play.Saved, and console output captured
 * by Play.Printed.
 */
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Around the run: shop, levels, ads, remove ads, game services, sound, back key, card, themes.</summary>
public class MenuTests
{
    static int Count(string text, string line) { return Regex.Matches(text, Regex.Escape(line)).Count; }

    [Fact]
    public void Shop_BuysWithEnoughCoins_RefusesTooFew_AndTheCarTakesTheChoice()
    {
        Play.Fresh(("COIN_AVAILABLE", 450));
        Play.Click("ShopButton");
        Assert.Equal(GameLogic.STATE.HeroSelection, GameLogic.Instance.state);
        Assert.Equal(3, Play.Find("ShopContent").transform.childCount);

        // The shop opens on the car list, as CAR_IS_UNLOCKED_2 shows, so item 2 is a car; the egg
        // list is then shown and its item 1 bought. Together they cost 400, which takes 450 coins
        // down to 50.
        Play.Click("ShopContent/2");
        Play.Click("ShopEggsButton");
        Play.Click("ShopContent/1");

        Assert.Equal("50", Play.Text("CoinTotal"));
        Assert.Equal(1, Play.Saved("CAR_IS_UNLOCKED_2"));
        Assert.Equal(1, Play.Saved("EGG_IS_UNLOCKED_1"));
        // Buying also applies the choice at once: the car body and egg materials take the bought
        // items' colours.
        Assert.Equal(new Color(0.2f, 0.8f, 0.2f), ThemeManager.Instance.carBodyMat.color);
        Assert.Equal(new Color(1f, 0.5f, 0f), ThemeManager.Instance.eggB1Mat.color);
        // Car 1 is not owned and 50 coins are too few, so the click plays the error clip, starts
        // the coin total's Animation and leaves car 2 chosen.
        Play.Click("ShopCarsButton");
        Play.Click("ShopContent/1");
        Assert.Same(SoundManager.Instance.audioError, SoundManager.Instance.menuAudioSource.clip);
        Assert.True(Play.Get<Animation>("CoinTotal").isPlaying);
        Assert.Equal(2, ShopManager.Instance.currentCarId);
        Play.Click("ShopCloseButton");
        Assert.Equal(GameLogic.STATE.Menu, GameLogic.Instance.state);
        Assert.True(MenuLogic.Instance.panelMenu.activeSelf);
        Assert.True(Car.Instance.carDecal.activeSelf);
        Assert.True(Car.Instance.eggAttached.eggBMesh.activeSelf);

        // The shop's video ad check stops with the shop.
        MenuLogic.Instance.panelShopButtonVideoAd.SetActive(false);
        // The panel was switched off by hand; after 3.5 s it is still off, so nothing turns it
        // back on once the shop is closed.
        Host.Run(3.5f);
        Assert.False(MenuLogic.Instance.panelShopButtonVideoAd.activeSelf);
    }

    [Fact]
    public void Levels_ShowBestLockAndPrice_UnlockLevel2ForCoins_AndLoadIt()
    {
        Play.Fresh(("COIN_AVAILABLE", 1500), ("BEST_SCORE", 3), ("BEST_SCORE_LEVEL_2", 7));
        Play.Click("ModesButton");
        Assert.Equal(GameLogic.STATE.GameModeSelection, GameLogic.Instance.state);
        Assert.Equal("3", Play.Text("Mode1Best"));
        Assert.Equal("7", Play.Text("Mode2Best"));
        Assert.Equal("1000", Play.Text("Mode2Price"));

        // Level 2 costs 1000, so the click pays it (1500 - 1000 = 500), saves its unlock under
        // index 1 and loads it.
        Play.Click("Mode2");

        Assert.Equal(2, GameMode.Instance.levelId);
        Assert.Equal("500", Play.Text("CoinTotal"));
        Assert.Equal(1, Play.Saved("GAMELEVEL_IS_UNLOCKED_1"));
        // After the 0.3 s wait the loaded level takes the tap; its in-game best is level 2's own
        // saved 7, not the 3 of level 1.
        Host.Run(0.3f);
        Play.Tap();
        Assert.Equal("7", Play.Text("Game/Best"));
        Play.Touch("Car", "Water");
        Assert.True(FXLava.Instance.psCreated != null);
        Play.Crash();
        Host.Run(0.7f);
        Play.Click("ShareButton");
        // Skipping 41 bytes (8 of signature, 25 of IHDR chunk, 8 of IDAT length and type) reaches
        // the zlib data of the first IDAT chunk; its first 5 bytes inflate to the row's filter
        // type 0 and the top-left pixel as RGBA, which must be theme 0's camera background, fully
        // opaque.
        byte[] png = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "screenshot.png")), pixel = new byte[5];
        new ZLibStream(new MemoryStream(png, 41, png.Length - 41), CompressionMode.Decompress).ReadExactly(pixel);
        Color32 background = ThemeManager.Instance.themes[0].gameCameraBackgroundColor;
        Assert.Equal(new byte[] { 0, background.r, background.g, background.b, 255 }, pixel);
        // Going home removes the level's lava: no active object named Lava is found afterwards.
        Play.Click("HomeButton");
        Assert.Null(Program.Find("Lava"));
    }

    [Fact]
    public void Ads_BannerEachRun_VideoFromFourthRun_PaysCoins_InterstitialAtFifth()
    {
        Play.Fresh();
        string printed = Play.Printed(() =>
        {
            // Three full rounds and a fourth run ending in a crash give four runs, and the banner
            // is shown once in each.
            for (int i = 0; i < 3; i++) Play.Round();
            Play.Tap();
            Play.Crash();
        });
        Assert.Equal(4, Count(printed, "ads: banner shown"));
        Assert.True(MenuLogic.Instance.panelGameOverButtonVideoAd.activeSelf);

        // Time is stopped first so the test can see that the video reward puts the game's own time
        // scale back.
        Time.timeScale = 0f;
        Play.Click("VideoButton");

        // A fresh start has no coins, so the 20 is one video reward; the shop video later adds
        // another 20, giving 40.
        Assert.Equal("20", Play.Text("CoinTotal"));
        Assert.True(MenuLogic.Instance.panelVideoReward.activeSelf);
        Assert.Equal(GameLogic.Instance.currentTimeScale, Time.timeScale);
        printed = Play.Printed(() =>
        {
            Play.Click("HomeButton");
            Host.Run(0.3f);
            for (int i = 0; i < 4; i++) Play.Round();
        });
        // No interstitial appears across the home click and the next four rounds; the single round
        // after them shows exactly one.
        Assert.Equal(0, Count(printed, "ads: interstitial shown"));
        Assert.Equal(1, Count(Play.Printed(Play.Round), "ads: interstitial shown"));
        Play.Click("ShopButton");
        Assert.True(MenuLogic.Instance.panelShopButtonVideoAd.activeSelf);
        Play.Click("ShopVideoButton");
        Assert.Equal("40", Play.Text("CoinTotal"));
    }

    [Fact]
    public void RemoveAds_BillingAnswersUnpaid_OnlyAPaidPurchaseStopsAds()
    {
        Play.Fresh();
        string printed = Play.Printed(() =>
        {
            // Both the buy and the restore button reach billing, which answers that the product is
            // not paid, so ads and the purchase button stay.
            Play.Click("RemoveAdsButton");
            Play.Click("RestoreButton");
        });
        Assert.Contains("not paid", printed);
        Assert.False(AdsManager.Instance.isPro);
        Assert.True(MenuLogic.Instance.panelMenuButtonRemoveAds.activeSelf);

        // Marking removeads as purchased is the one route here that pays; the game answers by
        // removing the banner, saving IsPro=1 and hiding both purchase buttons.
        printed = Play.Printed(() => UM_InAppPurchaseManager.Instance.MarkProductPurchased("removeads"));

        Assert.Contains("ads: banner removed", printed);
        Assert.True(AdsManager.Instance.isPro);
        Assert.Equal(1, Play.Saved("IsPro"));
        Assert.False(MenuLogic.Instance.panelMenuButtonRemoveAds.activeSelf);
        Assert.False(MenuLogic.Instance.panelMenuButtonRestore.activeSelf);
        Assert.DoesNotContain("banner shown", Play.Printed(Play.Round));
    }

    [Fact]
    public void GameServices_ConnectFromButtons_RunEndSubmitsBestAndUnlocks()
    {
        // TOTAL_PLAY starts at 4, so the crash below ends the fifth counted play.
        Play.Fresh(("TOTAL_PLAY", 4));
        Assert.Contains("signed in", Play.Printed(() => Play.Click("LeaderboardButton")));
        Play.Tap();
        // Touching the flag of the section that scores 1 gives this run a score of 1.
        Play.Touch("Egg", Play.Section(1) + "/Flag");

        string printed = Play.Printed(Play.Crash);

        // Ids are matched by pattern: any word prefix followed by _leaderboard_1 or
        // _achievement_1.
        Assert.Matches(@"score 1 on \w+_leaderboard_1\b", printed);
        Assert.Matches(@"unlocked \w+_achievement_1\b", printed);
        Play.Click("HomeButton");
        // Back home, the buttons show what the run recorded: score 1 on the leaderboard and the
        // achievement in the list.
        Assert.Matches(@"leaderboard \w+_leaderboard_1: 1", Play.Printed(() => Play.Click("LeaderboardButton")));
        Assert.Matches(@"achievements: \w+_achievement_1\b", Play.Printed(() => Play.Click("AchievementsButton")));
    }

    [Fact]
    public void SoundSwitch_MutesAndUnmutesEverySource_AndIsSaved()
    {
        Play.Fresh();
        // Three sources on the sound manager and three on the car; the one switch must reach all
        // six.
        AudioSource[] sources =
        {
            SoundManager.Instance.menuAudioSource, SoundManager.Instance.gameAudioSource, SoundManager.Instance.coinAudioSource,
            Car.Instance.carEngineAudioSource, Car.Instance.carSFXAudioSource, Car.Instance.carJumpAudioSource,
        };

        Play.Click("SoundButton");

        Assert.All(sources, s => Assert.True(s.mute));
        // Off is saved as -1, not 0; on is saved as 1.
        Assert.Equal(-1, Play.Saved("SOUND_ON"));
        Play.Click("SoundButton");
        Assert.All(sources, s => Assert.False(s.mute));
        Assert.Equal(1, Play.Saved("SOUND_ON"));
    }

    [Fact]
    public void BackKey_ToastFirst_QuitsOnSecondWithinTwoSeconds()
    {
        Play.Fresh();
        string printed = Play.Printed(() =>
        {
            Host.PressKey(KeyCode.Escape);
            Host.Frame();
        });
        // The toast is printed as the Android call it makes, with duration 0, the short toast
        // length.
        Assert.Contains("android.widget.Toast.makeText(com.unity3d.player.UnityPlayer.currentActivity.getApplicationContext, Press Again to Quit Game, 0)", printed);
        // Waiting 2.1 s lets the two-second window lapse, so the next press counts as a first
        // press again and does not quit.
        Host.Run(2.1f);
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.False(Host.QuitCalled);

        // This press comes within two seconds of the one before, so the game quits.
        Host.PressKey(KeyCode.Escape);
        Host.Frame();

        Assert.True(Host.QuitCalled);
    }

    [Fact]
    public void ResultCard_ReadsLevelScoreBest_RecordInFrench_ShareWritesPng()
    {
        Play.Running();
        Play.Touch("Egg", Play.Section(1) + "/Flag");
        Play.Crash();
        // The 0.7 s added to the 1 s inside Play.Crash gives the result card time to be filled.
        Host.Run(0.7f);
        Assert.Equal("LEVEL 1", ScreenshotManager.Instance.labelLevel.text);
        Assert.Equal("SCORE 1", ScreenshotManager.Instance.labelScore.text);
        Assert.Equal("BEST 1", ScreenshotManager.Instance.labelBestScore.text);

        Play.Click("ShareButton");

        byte[] png = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "screenshot.png"));
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[0..4]);
        // Bytes 16 to 23 are the IHDR width and height, big-endian: 0,0,2,0 is 2 × 256 = 512, so
        // the card is 512 by 512 pixels.
        Assert.Equal(new byte[] { 0, 0, 2, 0, 0, 0, 2, 0 }, png[16..24]);
        // Changing the language between runs is enough for the next card to label the best score
        // with the French word.
        GameLogic.Instance.systemLanguage = SystemLanguage.French;
        Play.Click("HomeButton");
        Host.Run(0.3f);
        Play.Tap();
        Play.Crash();
        Host.Run(0.7f);
        Assert.Equal("RECORD 1", ScreenshotManager.Instance.labelBestScore.text);
    }

    [Fact]
    public void Themes_FirstIsZero_LaterOnesPicked_SceneryAndColoursFollow()
    {
        Play.Fresh();
        Assert.Equal(0, ThemeManager.Instance.themeId);
        Assert.True(Play.Find("IceBackdrop").activeSelf);
        Assert.Null(Program.Find("SandBackdrop"));

        // Up to 40 rounds are played until the theme leaves 0; the first theme picked after 0 must
        // be 1.
        for (int i = 0; i < 40 && ThemeManager.Instance.themeId == 0; i++) Play.Round();

        ThemeManager.Theme theme = ThemeManager.Instance.themes[1];
        Assert.Equal(1, ThemeManager.Instance.themeId);
        // A theme change reaches scenery and colours alike: camera background, which foreground is
        // active, the checkpoint material's _Color and the HUD coin total.
        Assert.Equal(theme.gameCameraBackgroundColor, GameCamera.Instance.gameCamera.backgroundColor);
        Assert.True(Play.Find("SandForeground").activeSelf);
        Assert.Null(Program.Find("IceForeground"));
        Assert.Equal(theme.checkpointColor, ThemeManager.Instance.checkpointMat.GetColor("_Color"));
        Assert.Equal(theme.hudCoinTotalColor, MenuLogic.Instance.panelCommonCoinTotal.color);
    }
}
