/*
 * Plays full races on the Autumn1, Desert and Winter tracks through the base class's StartRace,
 * FinishRace, Lap and Do helpers, then checks the results in the scene, on the car and in static
 * App state. The three properties below look up the tagged car again on every use, so they keep
 * working after a scene reload. Tests cover the intro and countdown, button driving, checkpoints
 * and laps, pickups, mud, finish payouts and achievements, pause, retry and exit with the ad
 * counter, and the score and share output read back from the log.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : GameTest
{
    GameObject Car => GameObject.FindGameObjectWithTag("Car");
    simpleCarController Controller => Car.GetComponent<simpleCarController>();
    /// <summary>
    /// Lists the names of clips currently playing on the car, so sound checks match by clip name
    /// rather than by a particular AudioSource.
    /// </summary>
    string[] CarSounds => Car.GetComponents<AudioSource>().Where(a => a.isPlaying).Select(a => a.clip.name).ToArray();

    [Fact]
    public void IntroThenCountdownWithSoundsThenTheCarIsUnlockedWithRaceMusic()
    {
        App.selectedCarName = "Chinook150x";
        Start("Autumn1");
        Do("frames 1");
        Assert.True(Active("UIINTRO_container"));
        Assert.Equal("AUTUMN HILL", TextOf("UILevelName"));
        Assert.Equal("01:10", TextOf("UILevelStarTime"));
        // During the intro the car's rigidbody is kinematic, which holds it still until the
        // countdown ends.
        Assert.True(Car.GetComponent<Rigidbody>().isKinematic);
        Do("click gameScript.PauseMiddle", "frames 1");
        Assert.Equal("3", TextOf("UIRaceCountdown"));
        Assert.Equal("startRaceToot_snd", Sound);
        Assert.False(Active("UIINTRO_container"));
        Assert.True(Obj("MainCamera").GetComponent<Camera>().enabled);
        // 150 frames after PauseMiddle the countdown has gone from 3 to GO!; at that point control
        // unlocks and the rigidbody stops being kinematic.
        Do("frames 150");
        Assert.Equal("GO!", TextOf("UIRaceCountdown"));
        Assert.Equal("startRaceHonk_snd", Sound);
        Assert.False(Controller.lockControl);
        Assert.False(Car.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal("raceTheme1", Music);
    }

    [Fact]
    public void ButtonsDriveTheCarWithEngineSkidAndMudSounds()
    {
        StartRace("Autumn1", 1);
        Do("click gameScript.GasButtonOn", "frames 150");
        Assert.True(Car.transform.position.z > 10);
        Assert.True(Controller.rbVel > 11);
        Assert.Contains("lowAccelClip", CarSounds);
        Do("click gameScript.RightButtonOn", "frames 10");
        Assert.Equal(30f, Controller.wheelsCollider[0].steerAngle);
        Assert.InRange(Car.transform.eulerAngles.y, 1f, 90f);
        // SterringButtonOff is clicked between directions, so each turn starts from released
        // steering; the left turn is read on wheel 1 as -30.
        Do("click gameScript.SterringButtonOff", "click gameScript.LeftButtonOn", "frames 1");
        Assert.Equal(-30f, Controller.wheelsCollider[1].steerAngle);
        Do("click gameScript.SterringButtonOff", "click gameScript.GasButtonOff", "click gameScript.BreakButtonOn", "frames 1");
        // Braking applies the controller's handBrake torque to wheel 3, and releasing the button
        // sets it back to 0.
        Assert.Equal(Controller.handBrake, Controller.wheelsCollider[3].brakeTorque);
        Assert.Contains("brakingClip", CarSounds);
        // The mud trigger is sent directly with the car body's collider and entering set to true,
        // instead of driving the car into the mud.
        Host.SendTrigger(Obj("Mud"), Obj("Body").GetComponent<Collider>(), true);
        Do("frames 1");
        Assert.Contains("mudClip", CarSounds);
        Do("click gameScript.BreakButtonOff", "frames 1");
        Assert.Equal(0f, Controller.wheelsCollider[3].brakeTorque);
    }

    [Fact]
    public void LapsCountInOrderWithTimerAndTheLastLapFinishes()
    {
        StartRace("Autumn1", 1);
        Lap();
        Do("touch CheckPoint0");
        Assert.Equal("2/3", TextOf("UILapNum"));
        // raceTimer_s grows by 2.0 s over 100 frames, that is 0.02 s per frame, checked to 3
        // decimals.
        float seconds = Script<CheckpointSystem>().raceTimer_s;
        Do("frames 100");
        Assert.Equal(2.0f, Script<CheckpointSystem>().raceTimer_s - seconds, 3);
        Do("touch CheckPoint1", "touch CheckPoint2", "touch CheckPoint3", "touch CheckPoint0");
        Assert.Equal("3/3", TextOf("UILapNum"));
        Do("touch CheckPoint1", "touch CheckPoint2", "touch CheckPoint3", "touch CheckPoint0");
        Assert.Equal(1, App.racesFinishedS);
    }

    [Fact]
    public void CheckpointsCountOnlyInOrder()
    {
        StartRace("Autumn1", 1);
        // Of the first touches only CheckPoint1 follows the required order, so the closing 0 does
        // not end the lap and the label stays 1/3; the later touches 2, 3 and 0 complete the
        // sequence and give 2/3.
        Do("touch CheckPoint0", "touch CheckPoint2", "touch CheckPoint3", "touch CheckPoint1", "touch CheckPoint0");
        Assert.Equal("1/3", TextOf("UILapNum"));
        Do("touch CheckPoint2", "touch CheckPoint3", "touch CheckPoint0");
        Assert.Equal("2/3", TextOf("UILapNum"));
    }

    [Fact]
    public void CoinsAndBarrelsPayOnceAndTheCoinGoesAfterItsEffect()
    {
        StartRace("Autumn1", 1);
        Do("touch Coin1", "touch Coin1");
        Assert.Equal(1, App.collectedCoins);
        Assert.Equal("1", TextOf("UICoinsCollected"));
        Assert.Equal("coinCollected_snd", Sound);
        Do("touch Barrel1", "touch Barrel1");
        Assert.Equal(2, App.collectedCoins);
        Assert.Equal(1, App.barrelKicked);
        // A barrel pays one coin, counts in barrelKicked and disables its shadow projector; the
        // second touch adds nothing.
        Assert.False(Obj("Barrel1Shadow").GetComponent<Projector>().enabled);
        Assert.NotNull(GameObject.Find("Coin1"));
        // The coin object survives the touch and is removed within 50 frames, after its collect
        // effect.
        Do("frames 50");
        Assert.Null(GameObject.Find("Coin1"));
    }

    [Fact]
    public void MudChangesGripAndTopSpeedOnlyWhileTheCarIsInIt()
    {
        StartRace("Autumn1", 1);
        var body = Obj("Body").GetComponent<Collider>();
        Host.SendTrigger(Obj("Mud"), body, true);
        // While the car is in mud, wheel 2 drops to 0 forward grip and 0.5 sideways grip, and
        // maxSpeed drops from 120 to 115; leaving restores 1 and 120.
        Assert.Equal(0f, Controller.wheelsCollider[2].forwardFriction.stiffness);
        Assert.Equal(0.5f, Controller.wheelsCollider[2].sidewaysFriction.stiffness);
        Assert.Equal(115f, Controller.maxSpeed);
        Assert.Equal("mud", Controller.TerrType);
        Host.SendTrigger(Obj("Mud"), body, false);
        Assert.Equal(1f, Controller.wheelsCollider[2].forwardFriction.stiffness);
        Assert.Equal(120f, Controller.maxSpeed);
        Assert.NotEqual("mud", Controller.TerrType);
    }

    [Fact]
    public void ParticlesFollowTheCar()
    {
        StartRace("Autumn1", 1);
        Do("click gameScript.GasButtonOn", "frames 20");
        Vector3 expected = Car.transform.position;
        Assert.Equal(expected.z, Obj("ParticlesAfterCar").transform.position.z, 3);
        Assert.Equal(expected.y + 25, Obj("ParticlesAfterCar").transform.position.y, 3);
    }

    [Fact]
    public void FinishPaysPrizeStarBonusAndCoinsAndRecordsEverything()
    {
        StartRace("Autumn1", 1);
        Do("touch Coin1");
        FinishRace();
        // 192 matches the totalCoinsEarnedS value checked below, so the whole payout counts as
        // earned; the prize panel shows a total of 42 and a star-time bonus of 16.
        Assert.Equal(192, App.ownedMoney);
        Assert.Equal("16", TextOf("UIStarTimeBonusPrize"));
        Assert.Equal("42", TextOf("UITotalMoneyPrize"));
        Assert.Equal(1, App.ownedStars);
        Assert.True(App.gotStarForLevel[0]);
        Assert.True(App.completedLevel[0]);
        Assert.InRange(App.localLevelRecord[0], 1, 2000);
        Assert.True(Active("UINEWRECORD_container"));
        Assert.Equal(1, App.racesFinishedS);
        Assert.Equal(192, App.totalCoinsEarnedS);
        Assert.True(Obj("finishFires[0]").GetComponent<ParticleSystem>().isPlaying);
        Assert.Contains("Level_complete", log.ToString());
        App.ownedMoney = 0;
        // Clearing the money and loading brings back 192, so the finish has already written the
        // save file.
        SaveAndLoad.LoadGame();
        Assert.Equal(192, App.ownedMoney);
        // 151 frames after the finish the finish camera and the give-star panel are showing, and
        // the end-race panel stays hidden until showFinishResults.
        Do("frames 151");
        Assert.True(Obj("finishCam").GetComponent<Camera>().enabled);
        Assert.True(Active("UIGIVESTAR_container"));
        Assert.False(Active("UIENDRace_container"));
        Do("click gameScript.showFinishResults");
        Assert.True(Active("UIENDRace_container"));
    }

    [Fact]
    public void ALaterStarTimeEarnsTheBonusButNoSecondStarAndASlowerTimeNoRecord()
    {
        App.gotStarForLevel[0] = true;
        App.ownedStars = 1;
        // A stored record of 1 is faster than the real time, so no new record is set; with the
        // star already owned, the star bonus is still paid but ownedStars stays 1.
        App.localLevelRecord[0] = 1;
        StartRace("Autumn1", 1);
        FinishRace();
        Assert.Equal(1, App.ownedStars);
        Assert.Equal("16", TextOf("UIStarTimeBonusPrize"));
        Assert.Equal(1, App.localLevelRecord[0]);
        Assert.False(Active("UINEWRECORD_container"));
        Do("frames 151");
        // Unlike the first-star finish, here the end-race panel is already active after 151
        // frames.
        Assert.True(Active("UIENDRace_container"));
    }

    [Fact]
    public void CupAchievementsCountTheirOwnFiveTracksAndFifteenStarsMakeAChampion()
    {
        // Levels 4 to 8 are marked complete; finishing Desert4 alone leaves the desert cup open,
        // and Desert5 then completes it, while the autumn cup stays unset.
        for (int i = 4; i < 9; i++) App.completedLevel[i] = true;
        StartRace("Desert4", 9);
        FinishRace();
        Assert.False(App.Achiv_completeDesertCup);
        StartRace("Desert5", 10);
        FinishRace();
        Assert.True(App.Achiv_completeDesertCup);
        Assert.False(App.Achiv_completeAutumnCup);
        for (int i = 10; i < 14; i++) App.completedLevel[i] = true;
        // With levels 10 to 13 done and 14 stars, finishing Winter5 completes the winter cup and
        // brings the total to 15 stars, which sets Achiv_champion.
        App.ownedStars = 14;
        StartRace("Winter5", 15);
        FinishRace();
        Assert.True(App.Achiv_completeWinterCup);
        Assert.True(App.Achiv_champion);
        Assert.Contains("Became_A_Champion", log.ToString());
    }

    [Fact]
    public void PauseFreezesTheCarAndAmbientSoundAndResumeRestoresThem()
    {
        StartRace("Autumn1", 1);
        Do("click gameScript.GasButtonOn", "frames 20", "click gameScript.MenuButtonOn");
        Assert.True(Active("UIPAUSE_container"));
        Assert.True(Controller.isPaused);
        Assert.True(Car.GetComponent<Rigidbody>().isKinematic);
        Assert.False(Obj("ambientSounds[0]").GetComponent<AudioSource>().isPlaying);
        Do("frames 2");
        // Two frames into the pause the car has no AudioSource components at all; one frame after
        // resuming, they are back and playing.
        Assert.Empty(Car.GetComponents<AudioSource>());
        Do("click gameScript.ResumeButtonDown");
        Assert.False(Active("UIPAUSE_container"));
        Assert.False(Controller.isPaused);
        Assert.True(Controller.GetComponent<Rigidbody>().velocity.z > 0);
        Assert.True(Obj("ambientSounds[0]").GetComponent<AudioSource>().isPlaying);
        Do("frames 1");
        Assert.Contains(Car.GetComponents<AudioSource>(), source => source.isPlaying);
    }

    [Fact]
    public void RetryReloadsTheTrackAndCountsTheTimePlayed()
    {
        StartRace("Autumn1", 1);
        var race = Obj("_gameScript");
        Do("frames 50", "click gameScript.RetryButtonDown", "frames 102");
        Assert.True(race == null);
        Assert.Equal("Autumn1", Host.activeScene);
        Assert.InRange(App.totalIngameTimeS, 900, 1100);
        Assert.Equal(2, App.racesToAdsCounter);
    }

    [Fact]
    public void RetryAfterRaceAndExitCountTowardsTheAd()
    {
        StartRace("Autumn1", 1);
        FinishRace();
        Do("click gameScript.RetryButtonDownAfterRace", "frames 102");
        Assert.Equal(1, App.racesToAdsCounter);
        Do("click gameScript.PauseMiddle", "frames 205", "click gameScript.ExitButtonDown LevelSelect", "frames 102");
        Assert.Equal("LevelSelect", Host.activeScene);
        // Retrying after a finish and then exiting brings racesToAdsCounter up to racesToAdsEx
        // without any Advertisement.Show in the log.
        Assert.Equal(App.racesToAdsEx, App.racesToAdsCounter);
        Assert.DoesNotContain("Advertisement.Show", log.ToString());
    }

    [Fact]
    public void AnAdIsShownEveryFewRacesWhileAdsAreOn()
    {
        Environment.SetEnvironmentVariable("ADS_RESULT", "Finished");
        App.racesToAdsCounter = 1;
        StartRace("Autumn1", 1);
        // Starting from a counter of 1, the exit shows an ad and leaves the counter at 2.
        Do("click gameScript.ExitButtonDown LevelSelect", "frames 102");
        Assert.Contains("Advertisement.Show", log.ToString());
        Assert.Equal(2, App.racesToAdsCounter);
        App.ADSEnable = false;
        App.racesToAdsCounter = 1;
        StartRace("Autumn1", 1);
        Do("click gameScript.ExitMainMenuButtonDown MainMenu", "frames 102");
        Assert.Equal("MainMenu", Host.activeScene);
        // With ADSEnable false the second exit adds no show, so the log holds only the first ad.
        Assert.Single(log.ToString().Split("Advertisement.Show").Skip(1));
    }

    [Fact]
    public void ScoreGoesToTheTracksLeaderboardAndTheShareHasTitleTimeAndTrack()
    {
        StartRace("Autumn1", 1);
        // Before authentication the score call reports NOT LOGGED IN; after
        // Social.localUser.Authenticate with a player set, it succeeds and logs the score on the
        // track's leaderboard.
        Do("click gameScript.sendScoreGoogle 1234");
        Assert.Equal("NOT LOGGED IN", TextOf("UILeaderboardDebugText"));
        Environment.SetEnvironmentVariable("PLAY_GAMES_PLAYER", "Alice");
        Social.localUser.Authenticate(ok => { });
        Do("click gameScript.sendScoreGoogle 1234");
        Assert.Equal("SEND SCORE SUCCESS", TextOf("UILeaderboardDebugText"));
        Assert.Contains("score 1234 on LEADERBOARD_AUTUMN1", log.ToString());
        Do("click gameScript.facebookShareBtn");
        // Takes the text after FB.ShareLink up to the end of that log line and splits it on " | ";
        // field 1 holds the title and field 2 the message, which carries 00:00.000 because the
        // race timer has not run.
        string[] share = log.ToString().Split("FB.ShareLink ")[1].Split('\n')[0].Split(" | ");
        Assert.Contains("New Record", share[1]);
        Assert.Equal("Can you beat 00:00.000 On AUTUMN HILL Race Track?", share[2]);
    }
}
