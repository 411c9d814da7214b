/*
 * Drives the level-select scene by clicks and frame steps and checks which cups and tracks open,
 * their texts, star images and the App fields a chosen track sets. Tracks are counted globally,
 * five per cup: level 5 is the first Desert track, and the cups' star counts show levels 1 and 6
 * falling in cups 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : GameTest
{
    [Fact]
    public void CupsOpenByOwnedStarsWithEachCupsStarCount()
    {
        // Three owned stars open cups 0 and 1 but not cup 2, which needs 7.
        App.ownedStars = 3;
        App.gotStarForLevel[1] = true;
        App.gotStarForLevel[6] = true;
        Start("LevelSelect");
        Do("frames 151");
        Assert.True(Active("UIOpenedCups[0]"));
        Assert.True(Active("UIOpenedCups[1]"));
        Assert.False(Active("UIOpenedCups[2]"));
        Assert.True(Active("UIClosedCups[2]"));
        Assert.Equal("7", TextOf("UINeedStarsText[2]"));
        Assert.Equal("1/5", TextOf("UICupOwnStars[0]"));
        Assert.Equal("1/5", TextOf("UICupOwnStars[1]"));
        Assert.Equal("3/15", TextOf("UIStarsText"));
        Assert.True(Active("UIAllCupSeries"));
    }

    [Fact]
    public void EverythingUnlockedOpensEveryCupAndTrack()
    {
        // The unlock-everything flag opens the last cup and its last track with no stars at all.
        App.openAllMONETIZATION = true;
        Start("LevelSelect");
        Do("click LevelSelect.ChoseCup WinterCup");
        Assert.True(Active("UIOpenedCups[2]"));
        Assert.True(Active("UIWinterOpenedLevels[4]"));
        // Level 14 is the fifth track of the Winter cup.
        Assert.Equal("45", TextOf("UILevelPrizeMoneyText[14]"));
    }

    [Fact]
    public void ChampionAwardIsShownOnlyOnce()
    {
        App.Achiv_champion = true;
        Start("LevelSelect");
        Do("frames 151");
        Assert.True(Active("UIChampion"));
        // The flag records that the award has been shown, and the second Start below reads it and
        // goes straight to the cups.
        Assert.True(App.Achiv_champion_cupShowed);
        Start("LevelSelect");
        Do("frames 151");
        Assert.False(Active("UIChampion"));
        Assert.True(Active("UIAllCupSeries"));
    }

    [Fact]
    public void ChosenCupOpensTracksAfterCompletedOnesWithPrizeStarAndRecord()
    {
        // Only level 5 is completed, so Desert track 1 opens after it while track 2 stays closed.
        App.completedLevel[5] = true;
        App.gotStarForLevel[5] = true;
        // The record is kept in milliseconds: 83456 is 1 min 23.456 s, shown as "1:23.456".
        App.localLevelRecord[5] = 83456;
        Start("LevelSelect");
        Do("click LevelSelect.ChoseCup DesertCup");
        Assert.True(Active("UIDesertCupCourses"));
        Assert.True(Active("UIDesertOpenedLevels[1]"));
        Assert.False(Active("UIDesertOpenedLevels[2]"));
        Assert.True(Active("UIDesertClosedLevels[2]"));
        Assert.Equal("25", TextOf("UILevelPrizeMoneyText[5]"));
        // The star image is opaque when the track's star is earned and fully transparent when it
        // is not.
        Assert.Equal(1f, Obj("UILevelStarOpen[5]").GetComponent<Image>().color.a);
        Assert.Equal(0f, Obj("UILevelStarOpen[6]").GetComponent<Image>().color.a);
        Assert.Equal("1:23.456", TextOf("UIDesertRecordLevels[0]"));
        // A track without a record hides its record text.
        Assert.False(Active("UIDesertRecordLevels[1]"));
        Do("click LevelSelect.backToCups");
        Assert.True(Active("UIAllCupSeries"));
        Assert.False(Active("UIDesertCupCourses"));
    }

    [Fact]
    public void LoadLevelSetsTheTrackAndItsPrizeThenOpensTheGarage()
    {
        Start("LevelSelect");
        // 102 frames let the fade and the scene load end in the garage.
        Do("click LevelSelect.loadLevel Desert2", "frames 102");
        Assert.Equal(7, App.selectedLevel);
        Assert.Equal(45, App.levelMoneyPrize);
        Assert.Equal("Desert2", App.selectedLevelName);
        Assert.Equal("Garage", Host.activeScene);
    }

    [Fact]
    public void UnknownTrackKeepsThePreviousLevelAndASecondClickIsIgnored()
    {
        App.selectedLevel = 3;
        App.levelMoneyPrize = 30;
        Start("LevelSelect");
        // The unknown name is kept as the chosen track name, but the level and prize stay as
        // before. Because the first click has already started leaving the scene, the later Winter1
        // and menu clicks do not change them either.
        Do("click LevelSelect.loadLevel Moon9", "click LevelSelect.loadLevel Winter1", "click LevelSelect.backToMainMenu MainMenu");
        Assert.Equal(3, App.selectedLevel);
        Assert.Equal(30, App.levelMoneyPrize);
        Assert.Equal("Moon9", App.selectedLevelName);
    }

    [Fact]
    public void BackToMainMenuLoadsTheMenu()
    {
        Start("LevelSelect");
        Do("click LevelSelect.backToMainMenu MainMenu", "frames 102");
        Assert.Equal("MainMenu", Host.activeScene);
    }
}
