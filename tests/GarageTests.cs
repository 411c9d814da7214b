/*
 * Drives the garage scene with command strings passed to Do, either "click Type.method arg" or
 * "frames n", and checks the outcome through active UI objects, their texts, App fields, Animator
 * states, spawned "(Clone)" prefabs and the log. Tests that need a state set App fields or
 * environment variables before Start, so the scene reads them as it opens. A frame lasts 0.02 s,
 * so the frame counts below convert to time: 49 frames are 0.98 s.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : GameTest
{
    [Fact]
    public void IntroShowsTheCarListWhenNoCarIsChosenWithOwnedOpenAndClosedCars()
    {
        App.ownedCars[0] = true;
        App.ownedMoney = 420;
        Start("Garage");
        // 151 frames let the intro finish before the panels are checked; with no car selected, the
        // car list opens instead of the garage.
        Do("frames 151");
        Assert.True(Active("UIAllCarSelect"));
        Assert.False(Active("UIGarage"));
        Assert.Equal("420", TextOf("UIMoneyText"));
        Assert.Equal("0/15", TextOf("UIStarsText"));
        Assert.True(Active("UIOwnedCars[0]"));
        Assert.True(Active("UIOpenedCars[1]"));
        // Car 1 is open but not owned, so it shows its price; car 2 is still closed with no stars,
        // so it shows the stars it needs.
        Assert.Equal("130", TextOf("UICarPriceMoneyText[1]"));
        Assert.True(Active("UIClosedCars[2]"));
        Assert.Equal("2", TextOf("UINeedStarsText[2]"));
    }

    [Fact]
    public void IntroShowsTheGarageWithTheChosenCar()
    {
        App.ownedCars[4] = true;
        App.selectedCar = 4;
        App.selectedCarName = "WingLander2200";
        Start("Garage");
        Do("frames 151");
        Assert.True(Active("UIGarage"));
        Assert.Equal("WingLander2200", TextOf("UICarName"));
        Assert.True(Active("UIRaceButton"));
        // The chosen car's prefab is spawned, and its clone is found by the prefab name plus
        // "(Clone)".
        Assert.NotNull(GameObject.Find("WingLander2200(Clone)"));
        // The ad result is read from this variable when the ad is shown, and "Finished" counts as
        // watched.
        Environment.SetEnvironmentVariable("ADS_RESULT", "Finished");
        Do("click GarageSelect.showADS", "click GarageSelect.returnAfterADS");
        // Returning from the ad replays the stat bars, checked here on bar 1.
        Assert.Equal("StatPoint1", Obj("UISpeedStats[1]").GetComponent<Animator>().stateName);
    }

    [Fact]
    public void ChoseCarShowsItsPrefabStatsPriceAndBuyState()
    {
        Start("Garage");
        Do("click GarageSelect.ChoseCar 3", "frames 1");
        Assert.NotNull(GameObject.Find("SkyriderSX(Clone)"));
        // The car's own model is shown rather than the closed-car model.
        Assert.Null(GameObject.Find("ClosedCar(Clone)"));
        // Bar 3 is filled and bar 4 stays empty, so these two bars mark where car 3's speed stat
        // ends.
        Assert.Equal("StatPoint1", Obj("UISpeedStats[3]").GetComponent<Animator>().stateName);
        Assert.Equal("StatPoint0", Obj("UISpeedStats[4]").GetComponent<Animator>().stateName);
        Assert.Equal("230", TextOf("UIChosenCarPriceText"));
        // The price of 230 is above the default 150 coins, so only the greyed buy button shows,
        // and racing is blocked because the car is not owned.
        Assert.True(Active("UIBuyButton_off"));
        Assert.False(Active("UIRaceButton"));
        Assert.Equal(100, App.selectedCar);
        Do("click GarageSelect.backToCars");
        Assert.True(Active("UIAllCarSelect"));
    }

    [Fact]
    public void BuyCarTakesTheMoneyOwnsSelectsSavesAndSendsTheAchievement()
    {
        Environment.SetEnvironmentVariable("PLAY_GAMES_PLAYER", "Alice");
        Start("Garage");
        Do("frames 1");
        // Sign-in happens after the first frame and with the player variable set, so the
        // achievement report below is logged.
        Social.localUser.Authenticate(ok => { });
        // Car 0 costs exactly the default 150, which leaves 0 coins.
        Do("click GarageSelect.ChoseCar 0", "click GarageSelect.BuyCar");
        Assert.Equal(0, App.ownedMoney);
        Assert.True(App.ownedCars[0]);
        Assert.Equal(0, App.selectedCar);
        Assert.Equal("0", TextOf("UIMoneyText"));
        Assert.True(Active("UIOwnedCars[0]"));
        Assert.Contains("achievement ACHIEVEMENT_ID_READY_TO_START", log.ToString());
        // Clearing the flag in memory and loading again proves BuyCar wrote the purchase to the
        // save.
        App.ownedCars[0] = false;
        SaveAndLoad.LoadGame();
        Assert.True(App.ownedCars[0]);
    }

    [Fact]
    public void BuyingWithTooLittleMoneyOrTwiceChangesNothing()
    {
        Start("Garage");
        Do("click GarageSelect.ChoseCar 3", "click GarageSelect.BuyCar");
        Assert.False(App.ownedCars[3]);
        Assert.Equal(150, App.ownedMoney);
        // The second BuyCar on a car already owned takes nothing: the money stays at 0, not -150.
        Do("click GarageSelect.ChoseCar 0", "click GarageSelect.BuyCar", "click GarageSelect.BuyCar");
        Assert.Equal(0, App.ownedMoney);
    }

    [Fact]
    public void OwningAllEightCarsSendsTheGoodPurchaseAchievement()
    {
        Environment.SetEnvironmentVariable("PLAY_GAMES_PLAYER", "Alice");
        // Cars 1 to 7 are owned, so buying car 0 completes all eight.
        for (int i = 1; i < 8; i++) App.ownedCars[i] = true;
        Start("Garage");
        Do("frames 1");
        Social.localUser.Authenticate(ok => { });
        Do("click GarageSelect.ChoseCar 0", "click GarageSelect.BuyCar");
        Assert.Contains("achievement ACHIEVEMENT_ID_GOOD_PURCHASE", log.ToString());
    }

    [Fact]
    public void RewardedAdPaysAndStartsTheCooldownCountedByTheTimer()
    {
        Environment.SetEnvironmentVariable("ADS_RESULT", "Finished");
        App.ownedStars = 4;
        Start("Garage");
        Do("click GarageSelect.ChoseCar 0", "click GarageSelect.showADS");
        Assert.True(Active("UIADSReward"));
        Assert.Equal("38", TextOf("UIAdsShowenPrizeText"));
        // The default 150 coins plus the 38 shown in the reward window give 188.
        Assert.Equal(188, App.ownedMoney);
        Assert.True(Active("UIStats_ads_cull"));
        Do("frames 49");
        // After 49 frames, 0.98 s, the cooldown timer has just dropped below its starting whole
        // minute.
        Assert.Equal("02:59", TextOf("UIAdsCullTimerText"));
        Assert.NotNull(GameObject.Find("ADS_TIMER(Clone)"));
        Do("click GarageSelect.returnAfterADS");
        Assert.True(Active("UIGarage"));
        Assert.False(Active("UIADSReward"));
        Assert.Equal("StatPoint1", Obj("UISpeedStats[0]").GetComponent<Animator>().stateName);
    }

    [Fact]
    public void SkippedOrUnavailableAdsShowTheirWindowsWithoutReward()
    {
        Environment.SetEnvironmentVariable("ADS_RESULT", "Skipped");
        Start("Garage");
        Do("click GarageSelect.showADS");
        Assert.True(Active("UIADSSkipped"));
        // With the variable cleared, no ad result exists and the error window opens instead.
        Environment.SetEnvironmentVariable("ADS_RESULT", null);
        Do("click GarageSelect.showADS");
        Assert.True(Active("UIADSError"));
        Assert.Equal(150, App.ownedMoney);
    }

    [Fact]
    public void AdCooldownEndsThenRearmsAndTheTimerGoes()
    {
        Environment.SetEnvironmentVariable("ADS_RESULT", "Finished");
        Start("Garage");
        Do("click GarageSelect.ChoseCar 0", "click GarageSelect.showADS");
        // With 0.1 s left, 7 frames (0.14 s) run past the end of the cooldown.
        App.adsCulldownTimer_curr = 0.1f;
        Do("frames 7");
        Assert.False(App.adsGarageShown);
        // When the cooldown ends, the remaining time is reset to the full cooldown for the next
        // ad.
        Assert.Equal(App.adsCulldownTimer, App.adsCulldownTimer_curr);
        Assert.Null(GameObject.Find("ADS_TIMER(Clone)"));
        Assert.True(Active("UIStats_ads"));
    }

    [Fact]
    public void GoRaceLoadsTheChosenTrackAndBackReturnsToLevelSelect()
    {
        App.selectedLevelName = "Winter3";
        App.ownedCars[0] = true;
        App.selectedCar = 0;
        Start("Garage");
        // 102 frames are enough for the fade and the scene load to finish.
        Do("click GarageSelect.GoRace", "frames 102");
        Assert.Equal("Winter3", Host.activeScene);
        Start("Garage");
        // The target scene is passed as the click's argument.
        Do("click GarageSelect.backToLevelSelect LevelSelect", "frames 102");
        Assert.Equal("LevelSelect", Host.activeScene);
    }
}
