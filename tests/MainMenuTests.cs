using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
    [Fact]
    public void StartLoadsTheSaveAndFadesInWithSavedLanguageSettingsAndMusic()
    {
        App.language = "Russian";
        App.quality = "high";
        App.soundOn = false;
        // Saving first and then restoring the defaults proves the menu's start reads the settings
        // back from the save.
        SaveAndLoad.SaveGame();
        App.returnDefault();
        Start("MainMenu");
        Do("frames 10");
        Assert.Equal("НАЧАТЬ ИГРУ", TextOf("Txt_Loc_Play"));
        Assert.Equal("v. 1.0", TextOf("GameVersionText"));
        Assert.True(Obj("UIHighQToggle").GetComponent<Toggle>().isOn);
        Assert.False(Obj("UILowQToggle").GetComponent<Toggle>().isOn);
        Assert.False(Obj("UISoundToggle").GetComponent<Toggle>().isOn);
        // After 10 frames the black mask has faded from opaque to 0.8 alpha, checked to three
        // decimals.
        Assert.Equal(0.8f, Obj("BlackMaskImg").GetComponent<Image>().color.a, 3);
        Assert.Equal("gameStartTheme", Music);
    }

    [Fact]
    public void PanelsOpenAndBackSavesTheSettings()
    {
        Start("MainMenu");
        Do("click MainMenu.buttonOptions");
        Assert.True(Active("UIOptions"));
        Assert.False(Active("UIMainMenu"));
        Do("click MainMenu.buttonStatistics");
        Assert.True(Active("UIStatistics"));
        Assert.False(Active("UIOptions"));
        Do("click MainMenu.buttonChooseLanguage");
        Assert.True(Active("UIChooseLanguage"));
        Assert.True(Active("UIEnglBtnEffect"));
        Assert.False(Active("UIRusBtnEffect"));
        Do("click MainMenu.deleteSaveDataButton");
        Assert.True(Active("UIClearSaves"));
        App.quality = "high";
        Do("click MainMenu.backToMainMenu");
        Assert.True(Active("UIMainMenu"));
        Assert.False(Active("UIClearSaves"));
        // Changing the quality only in memory and then loading shows that the back click saved
        // "high".
        App.quality = "low";
        SaveAndLoad.LoadGame();
        Assert.Equal("high", App.quality);
    }

    [Fact]
    public void MusicAndSoundToggles()
    {
        Start("MainMenu");
        Do("click MainMenu.musicToggle");
        Assert.False(App.musicOn);
        Assert.Null(Music);
        Do("click MainMenu.musicToggle");
        Assert.Equal("gameStartTheme", Music);
        Do("click MainMenu.soundToggle");
        Assert.False(App.soundOn);
    }

    [Fact]
    public void QualityTogglesSetFrameRateResolutionAndToggles()
    {
        Start("MainMenu");
        Do("click MainMenu.qualityHToggle");
        Assert.Equal("high", App.quality);
        // High quality targets 50 frames per second at 1920 wide, and low quality targets 40 at
        // 960.
        Assert.Equal(50, Application.targetFrameRate);
        Assert.Equal(1920, Screen.width);
        Assert.True(Obj("UIHighQToggle").GetComponent<Toggle>().isOn);
        Do("click MainMenu.qualityLToggle");
        Assert.Equal("low", App.quality);
        Assert.Equal(40, Application.targetFrameRate);
        Assert.Equal(960, Screen.width);
        Assert.False(Obj("UIHighQToggle").GetComponent<Toggle>().isOn);
    }

    [Fact]
    public void LanguageButtonsRelabelTheMenu()
    {
        Start("MainMenu");
        Do("click MainMenu.rusLang");
        Assert.Equal("НАСТРОЙКИ", TextOf("Txt_Loc_Options"));
        Assert.True(Active("UIRusBtnEffect"));
        Do("click MainMenu.englLang");
        Assert.Equal("OPTIONS", TextOf("Txt_Loc_Options"));
    }

    [Fact]
    public void StatisticsShowTimeAsHoursMinutesSecondsCoinsAndRaces()
    {
        // The time total is in milliseconds: 3721004 ms plus the 100 race frames of 0.02 s gives
        // 3723 s, shown as 1 h 02 m 03 s.
        App.totalIngameTimeS = 3721004;
        App.totalCoinsEarnedS = 500;
        App.racesFinishedS = 4;
        StartRace("Autumn1", 1);
        Do("frames 100");
        // Finishing the race adds one race and the race's coins to the totals.
        FinishRace();
        Do("click gameScript.ExitMainMenuButtonDown MainMenu", "frames 102", "click MainMenu.buttonStatistics");
        Assert.Equal("1 h.: 02 m.: 03 s.", TextOf("Txt_loc_STATS_totalingametime_S"));
        Assert.Equal("541", TextOf("Txt_loc_STATS_totalmoneyearned_S"));
        Assert.Equal("5", TextOf("Txt_loc_STATS_racesfinished_S"));
    }

    [Fact]
    public void DeleteSaveDataRestoresDefaultsAndSavesThem()
    {
        Start("MainMenu");
        App.ownedMoney = 999;
        SaveAndLoad.SaveGame();
        Do("click MainMenu.deleteSaveData");
        Assert.Equal(150, App.ownedMoney);
        // Loading after changing the money in memory shows the reset saved the default 150.
        App.ownedMoney = 5;
        SaveAndLoad.LoadGame();
        Assert.Equal(150, App.ownedMoney);
        Assert.True(Active("UIOptions"));
    }

    [Fact]
    public void PlayGamesSignsInAfterASecondAndSendsRecordsAndAchievements()
    {
        System.Environment.SetEnvironmentVariable("PLAY_GAMES_PLAYER", "Alice");
        App.localLevelRecord[0] = 5000;
        App.Achiv_buyFirstCar = true;
        App.Achiv_champion = true;
        SaveAndLoad.SaveGame();
        Start("MainMenu");
        // Sign-in waits a second: 45 frames are 0.9 s, so nobody is signed in yet, while 55 frames
        // (1.1 s) are enough.
        Do("frames 45");
        Assert.False(Social.localUser.authenticated);
        Do("frames 10");
        Assert.Equal("Alice", TextOf("GoogleUserID"));
        Assert.True(Active("UIGoogleLogOut"));
        // The record of level 0 is sent to its track's leaderboard once sign-in succeeds.
        Assert.Contains("score 5000 on LEADERBOARD_AUTUMN1", log.ToString());
        Assert.Contains("ACHIEVEMENT_ID_READY_TO_START", log.ToString());
        Assert.Contains("ACHIEVEMENT_ID_YOU_ARE_CHAMPION", log.ToString());
        // The champion flag reports the YOU_ARE_CHAMPION id; this check shows the shorter id is
        // never sent.
        Assert.DoesNotContain("ACHIEVEMENT_ID_CHAMPION", log.ToString());
        Do("click MainMenu.showAllAchievements", "click MainMenu.showAllLeaderboards");
        // The leaderboard listing writes each board as an indented "name: score" line.
        Assert.Contains("  LEADERBOARD_AUTUMN1: 5000", log.ToString());
        Do("click MainMenu.logoutGoogle");
        Assert.True(Active("UIGoogleLogIn"));
        Do("click MainMenu.loginGoogle");
        Assert.Equal("LOGIN SUCCESS", TextOf("GoogleDebugText"));
        Do("click MainMenu.skipGoogleLogin");
        // Skipping the login signs the player out again.
        Assert.False(Social.localUser.authenticated);
    }

    [Fact]
    public void PlayGamesRefusesWithoutAPlayerAndStaysOffWhenAutoLoginIsOff()
    {
        Start("MainMenu");
        // With auto login off, 60 frames (1.2 s, past the one-second wait) pass without any
        // sign-in attempt in the log.
        Do("click MainMenu.googleOff", "frames 60");
        Assert.False(App.GoogleAutoLogIn);
        Assert.DoesNotContain("sign-in", log.ToString());
        Do("click MainMenu.loginGoogle");
        // With no player set in the environment, the sign-in fails.
        Assert.Equal("LOGIN FAILED", TextOf("GoogleDebugText"));
        Do("click MainMenu.showAllAchievements");
        Assert.Equal("NOT LOGGED IN", TextOf("GoogleDebugText"));
    }

    [Fact]
    public void ShopPurchasesAnswerUnpaidWithTheErrorWindow()
    {
        Start("MainMenu");
        // Without a paid state, a purchase ends in the error window.
        Do("buy vip");
        Assert.True(Active("UIBUY_ErrorWin"));
        Assert.Equal("Could not provide a purchase.", TextOf("Txt_loc_BUY_errorText"));
        Do("click MainMenu.BUY_closeWin");
        Assert.False(Active("UIBUY_WinALL"));
        // The success handlers clicked directly, and an unpaid noads purchase, grant nothing, so
        // money stays at the default 150.
        Do("click MainMenu.BUY_vipSuccess", "click MainMenu.BUY_noadsSuccess", "buy noads");
        Assert.False(App.openAllMONETIZATION);
        Assert.True(App.ADSEnable);
        Assert.Equal(150, App.ownedMoney);
    }

    [Fact]
    public void PaidVipUnlocksEveryCarAndEndsAdsAndHidesBothShopButtons()
    {
        Start("MainMenu");
        // From here on, purchases count as paid.
        UnityPurchasing.SetPaidForTest(true);
        Do("buy vip");
        Assert.True(App.openAllMONETIZATION);
        Assert.False(App.ADSEnable);
        Assert.All(App.ownedCars, Assert.True);
        Assert.True(Active("UIBUY_VipWin"));
        Assert.False(Active("UIbuybutton_vip"));
        Assert.False(Active("UIbuybutton_noads"));
    }

    [Fact]
    public void PaidNoadsEndsAdsAndAddsCoins()
    {
        Start("MainMenu");
        UnityPurchasing.SetPaidForTest(true);
        Do("buy noads");
        Assert.False(App.ADSEnable);
        // The noads purchase adds 1000 coins to the default 150.
        Assert.Equal(1150, App.ownedMoney);
        Assert.True(Active("UIBUY_NoAdsWin"));
        Assert.False(Active("UIbuybutton_noads"));
    }

    [Fact]
    public void StoreStartsWithTheMenuAndLogsItsProduct()
    {
        Start("MainMenu");
        Do("frames 1");
        Assert.Contains("100_gold_coins", log.ToString());
    }

    [Fact]
    public void LinksAreOpenedAndCloseAppQuits()
    {
        Start("MainMenu");
        Do("click MainMenu.FACEBOOK_URL", "click MainMenu.TWITTER_URL", "click MainMenu.VK_URL");
        Assert.Contains("OpenURL: https://www.facebook.com/examplestudio/", log.ToString());
        Assert.Contains("OpenURL: https://twitter.com/ExampleStudio", log.ToString());
        Assert.Contains("OpenURL: https://vk.com/examplestudio", log.ToString());
        // closeApp calls Application.Quit, which sets Host.quitRequested, and Commands.Run answers
        // false for that command.
        Assert.False(Commands.Run("click MainMenu.closeApp"));
    }

    [Fact]
    public void PlayFadesShowsLoadingAndOpensLevelSelectOnce()
    {
        Start("MainMenu");
        // The second LoadScene click is ignored, so only LevelSelect loads, and it lands on frame
        // 102, not 101.
        Do("click MainMenu.LoadScene LevelSelect", "click MainMenu.LoadScene Garage", "frames 101");
        Assert.True(Active("UILoading"));
        Assert.Equal("MainMenu", Host.activeScene);
        Do("frames 1");
        Assert.Equal("LevelSelect", Host.activeScene);
    }
}
