/*
 * Checks the game's ties to outside services and settings: the audio mixer and its buttons, the
 * language taken from LANG, progress kept in PlayerPrefs and in a Google Play saved game file,
 * Google Play screens and submissions, sharing and store links, and analytics and ad events.
 * Game.Printed captures the lines each service prints when the code calls it. A relaunch on the
 * same prefs folder stands for the next run, and a second Game with its own folder stands for
 * another phone.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ServiceTests
{
    [Fact]
    public void SoundAndMusicSwitchTheirMixerAndButtonsAndAreKept()
    {
        Game game = new Game();
        float volume;
        // −80 switches a channel off and 1 switches it on. Each switch updates both button sets,
        // and the switched-off state is still there after Launch.
        game.ec.SwitchMusic(-80);
        game.ec.SwitchSfx(-80);
        Assert.True(game.ec.AudioMixer.GetFloat("MusicVolume", out volume) && volume == -80);
        Assert.True(game.Get("MusicOffButton").activeSelf && game.Get("MMMusicOffButton").activeSelf);
        Assert.False(game.Get("MusicOnButton").activeSelf || game.Get("MMMusicOnButton").activeSelf);
        Assert.True(game.Get("SoundOffButton").activeSelf && !game.Get("SoundOnButton").activeSelf);
        game.Launch();
        Assert.True(game.ec.AudioMixer.GetFloat("SfxVolume", out volume) && volume == -80);
        Assert.True(game.Get("MMMusicOffButton").activeSelf && game.Get("MMSoundOffButton").activeSelf);
        game.ec.SwitchMusic(1);
        Assert.True(game.ec.AudioMixer.GetFloat("MusicVolume", out volume) && volume == 1);
        Assert.True(game.Get("MusicOnButton").activeSelf && !game.Get("MusicOffButton").activeSelf);
    }

    [Fact]
    public void TheTextsFollowTheSystemLanguage()
    {
        // LANG is saved and restored in finally so that the language set here does not carry into
        // other tests.
        string lang = Environment.GetEnvironmentVariable("LANG");
        try {
            Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
            Game game = new Game();
            Assert.Equal("Вы проиграли", game.Label("GameOverMenuHeader"));
            Assert.Equal("Уровень 1", game.Label("LevelNameGameMenu"));
            // With LANG unset, the relaunched game falls back to English.
            Environment.SetEnvironmentVariable("LANG", null);
            game.Launch();
            Assert.Equal("Game Over", game.Label("GameOverMenuHeader"));
            Assert.Equal("Level 1", game.Label("LevelNameGameMenu"));
        } finally {
            Environment.SetEnvironmentVariable("LANG", lang);
        }
    }

    [Fact]
    public void ProgressComesBackAtTheNextLaunch()
    {
        // Finishing the game leaves 55 crystals, and the 20-crystal upgrade brings that to 35.
        // Level 6, the skill, the x2 multiplier and the best score all survive the relaunch.
        Game game = Game.CompleteTheGame();
        int score = int.Parse(game.Label("playerScoreLabel"));
        game.ec.UIBacktoMainMenu("FinishMenu");
        game.ec.UIShopMenuOpen("MainMenu");
        game.ec.BuyBDrate();
        game.ec.UIShopMenuClose();
        game.Launch();
        Assert.Equal(6, game.ec.level);
        Assert.Equal("35", game.Label("CrysMenuCrysLabel"));
        Assert.Equal(1, (int)game.ec.BDRcurrentValue);
        Assert.Equal("x2", game.Label("MainMenuScore"));
        Assert.Equal(score, PlayerPrefs.GetInt("maxScore"));
        Assert.True(score > 0);
    }

    [Fact]
    public void ACloudSaveWithAHigherBestScoreIsLoadedAfterSignIn()
    {
        Game game = Game.CompleteTheGame();
        int score = int.Parse(game.Label("playerScoreLabel"));
        game.ec.UIBacktoMainMenu("FinishMenu");
        game.ec.UIShopMenuOpen("MainMenu");
        game.ec.BuyBDrate();
        game.ec.UIShopMenuClose();

        // Another phone: fresh progress, the same Google account's saves.
        Game other = new Game();
        // Copying savedgames.json gives the second game the first one's cloud saves. Its own
        // progress is fresh, so its launch loads the snapshot into PlayerPrefs.
        File.Copy(Path.Combine(game.prefs, "savedgames.json"), Path.Combine(other.prefs, "savedgames.json"));
        string printed = Game.Printed(() => other.Launch());
        Assert.Contains("GooglePlay: snapshot TringleSave loaded", printed);
        Assert.Equal("35", other.Label("CrysMenuCrysLabel"));
        Assert.Equal(1, (int)other.ec.BDRcurrentValue);
        Assert.Equal(2, PlayerPrefs.GetInt("scoreMultiplier"));
        Assert.Equal(1, PlayerPrefs.GetInt("BDRcurrentValue"));
        Assert.Equal(score, PlayerPrefs.GetInt("maxScore"));
        Assert.Equal("x2", other.Label("MainMenuScore"));

        // On the first phone the cloud's best score is not higher: the local progress is saved back.
        printed = Game.Printed(() => game.Launch());
        Assert.Contains("GooglePlay: snapshot TringleSave saved", printed);
        Assert.Empty(Host.Errors);

        // A level finished below the best score leaves the best score in the cloud save.
        game = Game.AtLevel(1, true, ("maxScore", 100000));
        game.ColourAllTops();
        Application.Quit();
        // The snapshot is JSON stored as a string inside the file's JSON, so its quotes appear
        // escaped.
        Assert.Contains("\\\"MaxScore\\\":100000,", File.ReadAllText(Path.Combine(game.prefs, "savedgames.json")));
    }

    [Fact]
    public void GooglePlayShowsItsScreensWhenSignedInElseSignsInAndIsSentScoresAndAchievements()
    {
        Game game = new Game();
        string printed = Game.Printed(() => {
            // The intro has already signed in, so both screens are shown. The leaderboard prints
            // under its constant id.
            game.ec.ShowAchievements();
            game.ec.ShowLeaderboard();
        });
        Assert.Contains("GooglePlay: achievements shown", printed);
        Assert.Contains("GooglePlay: leaderboard LEADERBOARD_ID shown", printed);

        // Before the intro has signed in.
        TringleScene fresh = TringleScene.Load(game.prefs);
        Assert.Equal(GPConnectionState.STATE_DISCONNECTED, GooglePlayConnection.State);
        printed = Game.Printed(() => fresh.eCtrl.ShowAchievements());
        Assert.Contains("GooglePlay: connected as", printed);
        Assert.DoesNotContain("achievements shown", printed);

        game = Game.AtLevel(1);
        // Completing level 1 unlocks its achievement and submits the score shown on the label.
        printed = Game.Printed(() => game.ColourAllTops());
        Assert.Contains("GooglePlay: achievement ACHIEVEMENT_ID_LEVEL_1 unlocked", printed);
        Assert.Contains("GooglePlay: score " + game.Label("playerScoreLabel") + " submitted to leaderboard LEADERBOARD_ID", printed);
    }

    [Fact]
    public void SharingPostsTheScoreAndTheLinksOpenTheirPages()
    {
        Game game = new Game();
        string printed = Game.Printed(() => {
            // On a fresh game, the shared text carries the 0 score. The page and rate buttons each
            // open their URL.
            game.ec.ShareScreehshot();
            game.ec.OpenFacebook();
            game.ec.RateApp();
        });
        Assert.Contains("Facebook: post link https://play.google.com/store/apps/details?id=com.talrinix.game.free.tringle", printed);
        Assert.Contains("I got 0 score points in Tringle", printed);
        Assert.Contains("Application.OpenURL: https://www.facebook.com/examplegame", printed);
        Assert.Contains("Application.OpenURL: market://details?id=com.talrinix.game.free.tringle", printed);
    }

    [Fact]
    public void ProgressPurchaseAndAdEventsReachEachAnalyticsService()
    {
        Game game = Game.AtLevel(1);
        // Completing level 1 sends the same event to four analytics services, each in its own
        // format.
        string printed = Game.Printed(() => game.ColourAllTops());
        Assert.Contains("GameAnalytics design event progress:level_first_time_completed:11", printed);
        Assert.Contains("GoogleAnalytics event category=progress, action=level_first_time_completed, label=11", printed);
        Assert.Contains("Facebook event level_first_time_completed", printed);
        Assert.Contains("Analytics.CustomEvent level_first_time_completed", printed);

        game = new Game();
        AndroidInAppPurchaseManager.AnswerPaid(true);
        game.ec.UIShopMenuOpen("MainMenu");
        // A crystal upgrade reports a spend event naming the skill and its new level. A paid 0.99
        // USD crystal pack reports purchase and revenue events to several services.
        printed = Game.Printed(() => {
            game.ec.BuyBDrate();
            game.Get("GameBillingManager").GetComponent<GameBillingManager>().Purchase("buycrys300");
        });
        Assert.Contains("GameAnalytics design event purchase:spend_crystals_upgrade:Bonus Drop Rate_1", printed);
        Assert.Contains("Facebook event spend_crystals_upgrade", printed);
        Assert.Contains("MAT event purchase", printed);
        Assert.Contains("Facebook purchase 0.99 USD", printed);
        Assert.Contains("GoogleAnalytics transaction", printed);
        Assert.Contains("GameAnalytics business event currency=USD", printed);

        game = Game.AtGameOver();
        printed = Game.Printed(() => {
            // The third back-to-menu call shows the Appodeal interstitial, which is reported as an
            // ads event.
            for (int call = 1; call <= 3; call++) game.ec.ShowStetial("UIBacktoMainMenu");
        });
        Assert.Contains("GameAnalytics design event ads:ads_banner_fullscreen:Appodeal", printed);
        Assert.Contains("Facebook event ads_banner_fullscreen", printed);
    }
}
