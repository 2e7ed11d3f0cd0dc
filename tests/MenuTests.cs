/*
 * Drives the menus through EventController's UI methods and checks which menu objects are open,
 * what the labels read and what PlayerPrefs keeps. Each test starts from one of three Game states:
 * a fresh main menu, a level in play, or the Game Over screen after the seeking enemy catches the
 * robot on level 4 with one life. Console output captured by Game.Printed shows which ad network
 * or service the code called. Many flows end by asserting that Host.Errors is empty.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PayingCrystalsContinuesTheLevelAndTooFewOpenAPopup()
    {
        Game game = Game.AtGameOver();
        // Continuing costs 20 crystals. The first launch starts with 25, so one payment leaves 5
        // and a second payment cannot be made.
        Assert.Equal("20", game.ec.ReplayCostCrysLabel.text);
        game.ec.UIPayForReplay();
        Assert.False(game.Open("GameOverMenu"));
        Assert.Equal("5", game.Label("CrysMenuCrysLabel"));
        // After 1.5 s the same level 4 is back in play, with the single life that MaxLives 1
        // allows.
        Host.Advance(1.5f);
        Assert.Equal(4, game.ec.level);
        Assert.Equal(1, (int)game.ec.lives);
        Assert.True(game.ec.GameIsOn);
        while (!game.Open("GameOverMenu") && Time.time < 60) Host.Frame();
        // The robot is caught again with only 5 crystals left, fewer than the 20 needed. A popup
        // opens on top of the Game Over menu, which stays open.
        game.ec.UIPayForReplay();
        Assert.True(game.Open("MainPopUp"));
        Assert.True(game.Open("GameOverMenu"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WatchingTheRewardedVideoContinuesTheLevel()
    {
        Game game = Game.AtGameOver();
        // This gives the same continue as paying, but the watched ad is counted in
        // adsWatchedCounter, which reads 1 after this first ad.
        game.ec.UIWatchForReplay();
        Assert.False(game.Open("GameOverMenu"));
        Host.Advance(1.5f);
        Assert.Equal(4, game.ec.level);
        Assert.Equal(1, (int)game.ec.lives);
        Assert.True(game.ec.GameIsOn);
        Assert.Equal(1, PlayerPrefs.GetInt("adsWatchedCounter"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EveryThirdReplayOrReturnShowsAnInterstitialAppodealAndChartboostInTurn()
    {
        Game game = Game.AtGameOver();
        // Odd calls go back to the main menu and even calls replay. Only call 3 prints an Appodeal
        // interstitial and only call 6 prints a Chartboost one, so every third call shows an ad
        // and the networks take turns.
        for (int call = 1; call <= 7; call++) {
            string shown = Game.Printed(() => {
                game.ec.ShowStetial(call % 2 == 1 ? "UIBacktoMainMenu" : "UIReplayFinishButton");
                Host.Advance(1.5f);
            });
            Assert.Equal(call == 3, shown.Contains("Appodeal: interstitial shown"));
            Assert.Equal(call == 6, shown.Contains("Chartboost: interstitial shown"));
            if (call % 2 == 1) Assert.True(game.Open("MainMenu"));
            else Assert.True(game.ec.GameIsOn && game.ec.level == 1);
            // The time scale is back at 1 after every call, whether or not an ad was shown.
            Assert.Equal(1, Time.timeScale);
        }
        // The seventh went straight back to the main menu: the app's next pause is only a pause.
        game.Play();
        Host.Advance(1);
        Host.SendApplicationPause(true);
        Host.SendApplicationPause(false);
        Assert.False(game.Open("MainMenu"));
        Assert.True(game.Open("PauseMenu"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PauseStopsTheEnemiesUntilTheMenuIsClosed()
    {
        // Enemies arrive on the level's own timing, and the robot's collider is off so an enemy
        // cannot end the level while the test waits. By 6.5 s the first simple enemy is active.
        Game game = Game.AtLevel(1, false);
        game.player.collid.enabled = false;
        Host.Advance(6.5f);
        GameObject enemy = game.Get("EnemyType1");
        game.ec.UIGamemenuPauseButton();
        Assert.True(game.Open("PauseMenu"));
        Assert.False(game.Open("GameMenu"));
        Assert.True(AudioListener.pause);
        // While paused, the enemy stays where it was for three seconds. After the menu is closed,
        // it moves again within 1.5 s.
        Vector3 paused = enemy.transform.position;
        Host.Advance(3);
        Assert.Equal(paused, enemy.transform.position);
        game.ec.UIPauseCloseButton();
        Assert.False(game.Open("PauseMenu"));
        Assert.True(game.Open("GameMenu"));
        Host.Advance(1.5f);
        Assert.NotEqual(paused, enemy.transform.position);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheBackKeyAndTheBackgroundPauseAndTheBackKeyClosesMenusOrQuits()
    {
        Game game = Game.AtLevel(1);
        // Escape toggles the pause menu: the first press opens it, and the second closes it and
        // brings the time scale back to 1.
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.True(game.Open("PauseMenu"));
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.False(game.Open("PauseMenu"));
        Assert.Equal(1, Time.timeScale);
        // Sending the app to the background and back opens the pause menu with time stopped at
        // scale 0.
        Host.SendApplicationPause(true);
        Host.SendApplicationPause(false);
        Assert.True(game.Open("PauseMenu"));
        Assert.Equal(0, Time.timeScale);
        game.ec.UIBacktoMainMenu("PauseMenu");
        // The shop is opened from the main menu. Escape closes the shop back to that menu, and
        // Escape on the main menu itself quits the app.
        game.ec.UIShopMenuOpen("MainMenu");
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.False(game.Open("ShopMenu"));
        Assert.True(game.Open("MainMenu"));
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.True(Host.quitting);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BuyingAnUpgradeTakesItsPriceRaisesTheNextOneAndIsKept()
    {
        // A fresh game has 25 crystals. The first bonus drop rate level costs 20, which leaves 5,
        // and the next level is priced at 40.
        Game game = new Game();
        game.ec.UIShopMenuOpen("MainMenu");
        Assert.False(game.Open("MainMenu"));
        Assert.Equal("20", game.ec.BDRPriceText.text);
        game.ec.BuyBDrate();
        Assert.Equal("5", game.Label("CrysMenuCrysLabel"));
        Assert.Equal("40", game.ec.BDRPriceText.text);
        Assert.True(game.Get("BDRskill1").activeSelf);
        // The time stop upgrade costs more than the 5 crystals left, so the not-enough popup opens
        // and the skill stays at 1.
        game.ec.BuyBST();
        Assert.True(game.Open("NotEnoughPopUpMenu"));
        Assert.Equal(1, (int)game.ec.BSTcurrentValue);
        game.ec.UIClosePopUp();
        game.ec.UIShopMenuClose();
        Assert.True(game.Open("MainMenu"));
        // After relaunch, the bought level, the saved delay between bonus waves, the 5 crystals
        // and the first skill pip all come back.
        game.Launch();
        Assert.Equal(1, (int)game.ec.BDRcurrentValue);
        Assert.Equal(19f, PlayerPrefs.GetFloat("DelayBetweenBonusWaves"));
        Assert.Equal("5", game.Label("CrysMenuCrysLabel"));
        Assert.True(game.Get("BDRskill1").activeSelf);
    }

    [Fact]
    public void EachUpgradeRaisesItsSkillAndStopsAtTen()
    {
        Game game = new Game();
        // Every skill starts at 9 with 10000 crystals, so one purchase each takes it to the cap of
        // 10.
        PlayerPrefs.SetInt("Crystalls", 10000);
        foreach (string skill in new[] { "BDRcurrentValue", "BSTcurrentValue", "PSpeedcurrentValue", "MaxLivescurrentValue" })
            PlayerPrefs.SetInt(skill, 9);
        game.Launch();
        game.ec.UIShopMenuOpen("MainMenu");
        game.ec.BuyBDrate();
        game.ec.BuyBST();
        game.ec.BuyPspeed();
        game.ec.BuyMaxLives();
        // At level 9 the four prices are 200, 270, 360 and 450, in the order bought. 10000 − 1280
        // leaves 8720.
        Assert.Equal(10000 - 200 - 270 - 360 - 450, (int)game.ec.crystalls);
        Assert.Equal(19f, game.ec.DelayBetweenBonusWaves);
        Assert.Equal(5f, (float)game.ec.stopTime);
        // At 10, the time stop lasts 5, the step frequency is 0.39, and the maximum lives is 2,
        // with the current lives refilled to match.
        Assert.Equal(0.39f, game.player.PlayerStepFreq, 4);
        Assert.Equal(2, (int)game.ec.MaxLives);
        Assert.Equal(2, (int)game.ec.lives);
        // At the cap, each skill shows its max label in place of its upgrade button.
        foreach (string max in new[] { "BDR", "BST", "PSpeed", "MaxLives" }) {
            Assert.True(game.Get(max + "MaxLabel").activeSelf);
            Assert.False(game.Get(max + "UpgradeButton").activeSelf);
        }
    }

    [Fact]
    public void TheShopReturnsToTheMenuItCameFrom()
    {
        Game game = Game.AtLevel(1);
        game.ec.UIGamemenuPauseButton();
        // Opened with PauseMenu as its origin, the shop hides that menu, and closing the shop
        // reopens it rather than the main menu.
        game.ec.UIShopMenuOpen("PauseMenu");
        Assert.False(game.Open("PauseMenu"));
        Assert.True(game.Open("ShopMenu"));
        game.ec.UIShopMenuClose();
        Assert.True(game.Open("PauseMenu"));
        Assert.False(game.Open("ShopMenu"));
    }

    [Fact]
    public void ThePremiumStoreShowsTheBillingPricesAndUnpaidPurchasesGrantNothing()
    {
        Game game = new Game();
        GameBillingManager billing = game.Get("GameBillingManager").GetComponent<GameBillingManager>();
        game.ec.UIOpenPremiumStore("MainMenu");
        Assert.True(game.Open("PremiumStore"));
        Assert.False(game.Open("MainMenu"));
        // The four labels show the prices for the three crystal packs and for no ads, as the
        // billing manager reports them.
        Assert.Equal(new[] { "$0.99", "$2.99", "$6.99", "$1.99" },
            new[] { game.ec.Price1.text, game.ec.Price2.text, game.ec.Price3.text, game.ec.PriceNoAds.text });
        // Without AnswerPaid(true) these purchases grant nothing: the crystals stay at 25, the
        // no-ads button stays, and NoAds stays 0.
        billing.Purchase("buycrys300");
        billing.Purchase("noads");
        Host.Frame();
        Assert.Equal("25", game.Label("CrysMenuCrysLabel"));
        Assert.True(game.Get("noadsbutton").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("NoAds"));
        game.ec.UIClosePremiumStore();
        Assert.True(game.Open("MainMenu"));
        Assert.False(game.Open("ShopMenu"));
    }

    [Fact]
    public void APaidPurchaseGrantsItsCrystalsOrNoAds()
    {
        Game game = new Game();
        GameBillingManager billing = game.Get("GameBillingManager").GetComponent<GameBillingManager>();
        // Once purchases are answered as paid, buycrys1000 adds 1000 to the 25. Buying noads hides
        // its button, shows the premium shop's main-menu button and saves NoAds as 1.
        AndroidInAppPurchaseManager.AnswerPaid(true);
        // Revenue is a static total that persists across tests, so it is read first and the check
        // is on the increase: 2.99 for the pack plus 1.99 for no ads.
        float revenue = GameBillingManager.revenue;
        game.ec.UIOpenPremiumStore("MainMenu");
        billing.Purchase("buycrys1000");
        Host.Frame();
        Assert.Equal("1025", game.Label("CrysMenuCrysLabel"));
        billing.Purchase("noads");
        Host.Frame();
        Assert.False(game.Get("noadsbutton").activeSelf);
        Assert.True(game.Get("premShopMainMenuButton").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("NoAds"));
        Assert.Equal(revenue + 2.99f + 1.99f, GameBillingManager.revenue, 3);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ThePremiumStoreReturnsWhereItCameFrom()
    {
        Game game = new Game();
        game.ec.UIShopMenuOpen("MainMenu");
        // Opened from Shop, the premium store hides the regular store and gives it back on close,
        // with the shop menu still open.
        game.ec.UIOpenPremiumStore("Shop");
        Assert.False(game.Open("RegularStore"));
        game.ec.UIClosePremiumStore();
        Assert.True(game.Open("RegularStore"));
        Assert.True(game.Open("ShopMenu"));

        // Here the 20-crystal continue is paid once and the robot is caught again, so the 5
        // crystals left bring up the popup. The premium store opened from GameOver replaces the
        // popup, and closing the store returns to the Game Over menu, not the shop.
        game = Game.AtGameOver();
        game.ec.UIPayForReplay();
        Host.Frame();
        while (!game.Open("GameOverMenu") && Time.time < 60) Host.Frame();
        game.ec.UIPayForReplay();
        Assert.True(game.Open("MainPopUp"));
        game.ec.UIOpenPremiumStore("GameOver");
        Assert.False(game.Open("MainPopUp"));
        Assert.True(game.Open("PremiumStore"));
        game.ec.UIClosePremiumStore();
        Assert.False(game.Open("ShopMenu"));
        Assert.True(game.Open("GameOverMenu"));
    }
}
