/*
 * xUnit tests that drive the Menu scene through Host commands and check panels, texts, PlayerPrefs
 * and ScoreManager values. They cover splash timing and language persistence, then the starting
 * stock and how hearts are given over time or while away. They also cover the shop, themes and
 * paid coin packs, the info sheet, tweet sharing, the Escape exit, and how often ads show.
 * Restart, Type, Shown, Text, Field, Live, Screen and output come from the Play base class.
 */
using System;
using System.IO;
using System.Linq;
using ArabicSupport;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// One tap of the language button: from the default, Arabic in these tests, it switches to
    /// English (Language 0), and a second tap switches back.
    /// </summary>
    private void English()
    {
        Type("LanguagesManagerMainMenu.ClickOnButtonLanguage");
    }

    [Fact]
    public void SplashGivesWayAfterTwoAndAHalfSecondsOrAtOnceOnATouch()
    {
        // At 2.3 seconds the splash is still up; 0.2 more makes 2.5 seconds, and the start panel
        // takes its place.
        Type("wait 2.3");
        Assert.True(Shown<UIMainMenu>("panelSplash"));
        Type("wait 0.2");
        Assert.False(Shown<UIMainMenu>("panelSplash"));
        Assert.True(Shown<UIMainMenu>("panelStart"));

        // After a fresh start, touching the splash replaces it with the start panel at once.
        Restart();
        Type("UIMainMenu.OnTouchSplashScreen");
        Assert.False(Shown<UIMainMenu>("panelSplash"));
        Assert.True(Shown<UIMainMenu>("panelStart"));
    }

    [Fact]
    public void LanguageChoiceIsKeptForTheNextStartAndTheOtherScenes()
    {
        English();
        Assert.Equal(0, PlayerPrefs.GetInt("Language"));
        // Language 0 survives the restart and also reaches the TwoPlayer scene's texts.
        Restart();
        Assert.Equal("Start", Text<LanguagesManagerMainMenu>("textStartPSt"));
        Type("UIMainMenu.TwoPlayer");
        Assert.Equal("Player 1", Text<LanguagesManagerTwoPlayer>("textplayer1"));

        // Going home and tapping the language again restores the Arabic text, shaped by
        // ArabicFixer, in the font named fontArabic.
        Type("GameManagerTwoPlayer.Home", "LanguagesManagerMainMenu.ClickOnButtonLanguage");
        Assert.Equal(ArabicFixer.Fix("ابدا"), Text<LanguagesManagerMainMenu>("textStartPSt"));
        Assert.Equal("fontArabic", Field<UnityEngine.UI.Text>(Live<LanguagesManagerMainMenu>(), "textStartPSt").font.name);
    }

    [Fact]
    public void FirstRunStockAndHeartsNeededToPlayAlone()
    {
        Assert.Equal(10, ScoreManager.instance.ScoreOfCoinsPro);
        Assert.Equal(3, ScoreManager.instance.ScoreOfHeartsPro);
        Type("UIMainMenu.StartOnePlayer");
        Assert.StartsWith("scene OnePlayer", Screen());

        // With no hearts, starting a one-player game stays on the Menu scene and shows the heart
        // message.
        PlayerPrefs.SetInt("Hearts", 0);
        Restart();
        English();
        Type("UIMainMenu.StartOnePlayer");
        Assert.StartsWith("scene Menu", Screen());
        Assert.True(Shown<UIMainMenu>("panelMessage"));
        Assert.Contains("at least 1 heart", Text<UIMainMenu>("textMessage"));
    }

    [Fact]
    public void AnOlderSaveGetsItsGiftOfCoinsAndHeartsOnceAndKeepsIt()
    {
        Type("quit");
        // After quitting, an older save of 10 coins and 3 hearts is written straight to the file
        // named by PLAYERPREFS. Starting again yields 35 coins and 8 hearts, a gift of 25 and 5,
        // and a restart does not add them a second time.
        File.WriteAllLines(Environment.GetEnvironmentVariable("PLAYERPREFS"), new[] { "Coins\t10", "Hearts\t3", "CurrentTime\t" + DateTime.Now });
        Host.Start(1);
        Assert.Equal(35, ScoreManager.instance.ScoreOfCoinsPro);
        Assert.Equal(8, ScoreManager.instance.ScoreOfHeartsPro);
        Restart();
        Assert.Equal(35, ScoreManager.instance.ScoreOfCoinsPro);
        Assert.Equal(8, ScoreManager.instance.ScoreOfHeartsPro);
    }

    [Fact]
    public void MenuGivesAHeartEveryTenMinutes()
    {
        // 599 seconds leave 3 hearts; the 600th second adds the fourth, seen both in PlayerPrefs
        // and in ScoreManager.
        Type("wait 599");
        Assert.Equal(3, PlayerPrefs.GetInt("Hearts"));
        Type("wait 1");
        Assert.Equal(4, PlayerPrefs.GetInt("Hearts"));
        Assert.Equal(4, ScoreManager.instance.ScoreOfHeartsPro);
    }

    [Fact]
    public void HeartsComeBackAfterTwentyMinutesAwayAndRefillAfterAnHour()
    {
        // The expected values fit one heart per full twenty minutes away: 10 minutes gives none,
        // 45 gives 2, 25 more gives a third, and 70 from zero gives 3.
        PlayerPrefs.SetInt("Hearts", 0);
        Restart(minutesAway: 10);
        Assert.Equal(0, ScoreManager.instance.ScoreOfHeartsPro);
        Restart(minutesAway: 45);
        Assert.Equal(2, ScoreManager.instance.ScoreOfHeartsPro);
        Restart(minutesAway: 25);
        Assert.Equal(3, ScoreManager.instance.ScoreOfHeartsPro);

        PlayerPrefs.SetInt("Hearts", 0);
        Restart(minutesAway: 70);
        Assert.Equal(3, ScoreManager.instance.ScoreOfHeartsPro);
        Type("UIMainMenu.StartOnePlayer");
        Assert.StartsWith("scene OnePlayer", Screen());
    }

    [Fact]
    public void QuittingAwayLongerThanTwentyMinutesSavesTheTime()
    {
        // After a restart 30 minutes away, quitting stores a CurrentTime within a minute of now.
        Restart(minutesAway: 30);
        Type("quit");
        Assert.True(Engine.HasQuit);
        Assert.True(DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("CurrentTime")) < TimeSpan.FromMinutes(1));

        // With 8 hearts and 70 minutes away, the time is saved on quitting from the Menu and from
        // the OnePlayer scene alike.
        PlayerPrefs.SetInt("Hearts", 8);
        foreach (string menuOrOnePlayer in new[] { "show", "UIMainMenu.StartOnePlayer" })
        {
            Restart(minutesAway: 70);
            Type(menuOrOnePlayer, "quit");
            Assert.True(DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("CurrentTime")) < TimeSpan.FromMinutes(1));
        }
    }

    [Fact]
    public void ShopSellsHeartsForCoinsAndTheS7smanThemeOnce()
    {
        English();
        Type("Shop.OpenShop");
        Assert.Equal("10", Text<Shop>("textScoreOfCoins"));
        Assert.Equal("3", Text<Shop>("textScoreOfHearts"));
        // With 10 coins, BuyTheme 0 is refused and the hearts stay at 3, while BuyTheme 1 stores
        // S7sman as ThemeName1 and a second try is refused.
        Type("Shop.BuyTheme 0");
        Assert.Equal("you don't have enough coins", Text<Shop>("textMessage"));
        Assert.Equal(3, ScoreManager.instance.ScoreOfHeartsPro);

        Type("Shop.BuyTheme 1");
        Assert.Equal("S7sman", PlayerPrefs.GetString("ThemeName1"));
        Type("Shop.BuyTheme 1");
        Assert.Equal("You already bought this theme", Text<Shop>("textMessage"));

        // With 30 coins, BuyTheme 0 trades 25 coins for one heart, leaving 5 coins and 4 hearts,
        // and both shop texts follow.
        PlayerPrefs.SetInt("Coins", 30);
        Restart();
        Type("Shop.BuyTheme 0", "wait 1");
        Assert.Equal(4, PlayerPrefs.GetInt("Hearts"));
        Assert.Equal(5, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("5", Text<Shop>("textScoreOfCoins"));
        Assert.Equal("4", Text<Shop>("textScoreOfHearts"));
        Assert.Equal(2, Field<AudioSource>(AudioManagerMainMenu.instance, "sourceSoundEffect").played.Count);

        // Paging the shop forward shows the SOON message.
        Type("Shop.ShposNextPre next");
        Assert.Equal("\n SOON ", Text<Shop>("textMessage"));
    }

    [Fact]
    public void ThemesShowTheirNamesLockedUntilBoughtAndApply()
    {
        Type("ThemeManageMainMenu.OpenPanelTheme");
        // The first theme shows its shaped Arabic name unlocked; the next one is locked and hides
        // the next button.
        Assert.Equal(ArabicFixer.Fix("سحس"), Text<ThemeManageMainMenu>("textNameTheme"));
        Assert.False(Shown<ThemeManageMainMenu>("panelLock"));
        Type("ThemeManageMainMenu.ThemesNextPre next");
        Assert.Equal(ArabicFixer.Fix("سحسمان"), Text<ThemeManageMainMenu>("textNameTheme"));
        Assert.True(Shown<ThemeManageMainMenu>("panelLock"));
        Assert.False(Field<UnityEngine.UI.Button>(Live<ThemeManageMainMenu>(), "buttonNextPaper").gameObject.activeSelf);

        English();
        Type("ThemeManageMainMenu.PopUpMessageLockTheme");
        Assert.Equal("To get this theme\nbuy it from the shop", Text<ThemeManageMainMenu>("textMessage"));
        // Once bought, paging back and forth shows the theme unlocked, and applying it stores its
        // name under Theme.
        Type("Shop.BuyTheme 1", "ThemeManageMainMenu.ThemesNextPre pre", "ThemeManageMainMenu.ThemesNextPre next");
        Assert.Equal("S7sman", Text<ThemeManageMainMenu>("textNameTheme"));
        Assert.False(Shown<ThemeManageMainMenu>("panelLock"));
        Type("ThemeManageMainMenu.ApplyTheme");
        Assert.Equal("S7sman", PlayerPrefs.GetString("Theme"));
        Assert.Equal("theme has been applied", Text<ThemeManageMainMenu>("textMessage"));
    }

    [Fact]
    public void BuyingCoinsPagesThePacksAndPaysOnlyWhenTheStoreDoes()
    {
        // Four steps forward reach the 19.99 $ pack of 50000 coins; three steps back reach the
        // 0.99 $ one.
        Type("IAPManager.OpenBuyCoins", "IAPManager.BuyCoinsNextPre next", "IAPManager.BuyCoinsNextPre next",
            "IAPManager.BuyCoinsNextPre next", "IAPManager.BuyCoinsNextPre next");
        Assert.Equal("19.99 $", Text<IAPManager>("textPrice"));
        Assert.Equal("50000", Text<IAPManager>("textCountOfCoins"));
        Type("IAPManager.BuyCoinsNextPre pre", "IAPManager.BuyCoinsNextPre pre", "IAPManager.BuyCoinsNextPre pre");
        Assert.Equal("0.99 $", Text<IAPManager>("textPrice"));

        // Without a paid purchase coins stay at 10; after PayNextPurchase the same buy adds 500
        // and plays one sound, and the next unpaid buy adds nothing.
        Type("IAPManager.BuyCoins", "wait 1");
        Assert.Equal(10, PlayerPrefs.GetInt("Coins"));

        UnityPurchasing.PayNextPurchase();
        Type("IAPManager.BuyCoins", "wait 1");
        Assert.Equal(510, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("510", Text<IAPManager>("textScoreOfCoins"));
        Assert.Single(Field<AudioSource>(AudioManagerMainMenu.instance, "sourceSoundEffect").played);

        Type("IAPManager.BuyCoins", "wait 1");
        Assert.Equal(510, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void NoTapPaysOutCoinsWithoutAPurchase()
    {
        // All three routes are refused: AddCoins by name, Invoke as an inherited method, and the
        // setter as a property accessor.
        Type("IAPManager.AddCoins", "IAPManager.Invoke AddCoins 0", "ScoreManager.set_ScoreOfCoinsPro 99999", "wait 1");
        Assert.Equal(10, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(10, ScoreManager.instance.ScoreOfCoinsPro);
        Assert.StartsWith("IAPManager.AddCoins cannot be tapped", output.ToString());
    }

    [Fact]
    public void InfoShowsTheSheetOfTheLanguage()
    {
        Type("Information.OnOpenInfo");
        Assert.Equal("spriteInfoArabic", Field<UnityEngine.UI.Image>(Live<Information>(), "imageInfo").sprite.name);
        English();
        Type("Information.OnOpenInfo");
        Assert.Equal("spriteInfoEnglish", Field<UnityEngine.UI.Image>(Live<Information>(), "imageInfo").sprite.name);
    }

    [Fact]
    public void ShareOpensTheTweetWithTheEscapedScore()
    {
        // The Arabic tweet text arrives percent-encoded as UTF-8 bytes; the English one carries
        // the score 12 with spaces as plus signs.
        PlayerPrefs.SetInt("PlayerScore", 12);
        Type("TwitterShare.Sharetweet");
        Assert.Contains("open URL http://twitter.com/intent/tweet?text=%D9%86%D8%AA", output.ToString());
        Assert.Contains("+XO+", output.ToString());
        English();
        Type("TwitterShare.Sharetweet");
        Assert.Contains("open URL http://twitter.com/intent/tweet?text=Your+Score+is+12+XO+with+S7S+\n", output.ToString());
    }

    [Fact]
    public void EscapeOnTheStartPanelAsksAndExitQuits()
    {
        // Escape does nothing on the splash, opens the exit panel once the start panel shows, and
        // Exit then quits.
        Type("key Escape");
        Assert.False(Shown<UIMainMenu>("panelExit"));
        Type("UIMainMenu.OnTouchSplashScreen", "key Escape");
        Assert.True(Shown<UIMainMenu>("panelExit"));
        Type("UIMainMenu.Exit");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void AdsShowOnTheFirstOfEveryThreeCalls()
    {
        // Three calls show one ad; after a restart two more calls bring the count of [ad] lines in
        // the output to 2.
        Type("ShowAds.StartAdvertisements", "ShowAds.StartAdvertisements", "ShowAds.StartAdvertisements");
        Assert.Equal(1, output.ToString().Split('\n').Count(l => l == "[ad]"));
        Restart();
        Type("ShowAds.StartAdvertisements", "ShowAds.StartAdvertisements");
        Assert.Equal(2, output.ToString().Split('\n').Count(l => l == "[ad]"));
    }
}
