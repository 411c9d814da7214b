/*
 * Exercises standalone game pieces outside a race: ads, avatar download, car spawning with
 * joystick steering, the save example, localization and the binary save file. Each test either
 * starts a scene or calls static code, drives it through the base class's Start and Do helpers,
 * then checks texts, component fields or the shared log. Static App state and environment
 * variables set here determine what the code under test sees.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;

public class PiecesTests : GameTest
{
    [Fact]
    public void RewardedAdResultIsWrittenAndASimpleAdIsShown()
    {
        // With ADS_RESULT not yet set, the rewarded ad is expected to report Failed; setting it to
        // Finished changes the result to Shown.
        Start("ADSManager");
        Do("click ADSManager.ShowRewardedAd");
        Assert.Equal("Failed", TextOf("loadingText"));
        Environment.SetEnvironmentVariable("ADS_RESULT", "Finished");
        Do("click ADSManager.ShowRewardedAd");
        Assert.Equal("Shown", TextOf("loadingText"));
        Do("click ADSManager.ShowSimpleAd");
        // Splitting the log on the marker gives one more piece than there are matches, so 3 means
        // both rewarded attempts and the simple ad each reached Advertisement.Show.
        Assert.Equal(3, log.ToString().Split("Advertisement.Show").Length - 1);
    }

    [Fact]
    public void AvatarPictureBecomesTheImagesFullSizeSprite()
    {
        string picture = Path.Combine(AppContext.BaseDirectory, "data", "avatar.png");
        Environment.SetEnvironmentVariable("AVATAR_URL", new Uri(picture).AbsoluteUri);
        Start("AvatarLoadingTest");
        var image = Obj("img").GetComponent<Image>();
        // Polls up to 500 frames with a 10 ms sleep each, about five seconds in all, because the
        // sprite is not there after the first frame.
        for (int i = 0; i < 500 && image.sprite == null; i++) { Do("frames 1"); System.Threading.Thread.Sleep(10); }
        // The sprite is expected to cover the whole picture, which is 3 by 2 pixels.
        Assert.Equal(3f, image.sprite.rect.width);
        Assert.Equal(2f, image.sprite.rect.height);
    }

    [Fact]
    public void CarContainerSpawnsTheCarWithTheFollowCameraAndTheJoystickSteersIt()
    {
        Start("carContainer");
        Obj("startPoint").transform.position = new Vector3(5, 0, 5);
        Do("frames 1");
        var car = GameObject.Find("PickUp150X(Clone)");
        Assert.Equal(5f, car.transform.position.x);
        Assert.Same(car.transform, GameObject.Find("DynamicCamera(Clone)").GetComponent<AbstractTargetFollower>().m_Target);
        Do("drag Joystick 300 100", "frames 1");
        // A drag of 300,100 is expected to give dir.x of 1, the full 30 degree steer angle, and a
        // wheel image rotated to 340, that is -20 degrees.
        Assert.Equal(1f, car.GetComponent<simpleCarController>().dir.x);
        Assert.Equal(30f, car.GetComponent<simpleCarController>().wheelsCollider[0].steerAngle);
        Assert.Equal(340f, Obj("Wheel").transform.eulerAngles.z, 3);
        Do("release Joystick", "frames 1");
        Assert.Equal(0f, car.GetComponent<simpleCarController>().wheelsCollider[0].steerAngle);
        ((RectTransform)Obj("Joystick").transform).pivot = new Vector2(0.5f, 0.5f);
        Do("drag Joystick 100 100", "frames 1");
        Assert.Equal(0f, car.GetComponent<simpleCarController>().dir.x);
    }

    [Fact]
    public void SaveExampleKeepsAndShowsTheTypedText()
    {
        Start("saveexample");
        Do("type _inputField hello there", "click saveexample.saveGame");
        Assert.Equal("hello there", Script<saveexample>().savedString);
        Assert.Equal("hello there", TextOf("_outputText"));
    }

    [Fact]
    public void LabelShowsItsKeysTranslationAndRefreshesAfterALanguageChange()
    {
        App.selectedCarName = "Chinook150x";
        Start("Autumn1");
        Do("frames 1");
        Assert.Equal("SHARE WITH FRIENDS", TextOf("ShareLabel"));
        App.language = "Russian";
        Do("click LocalizeItem.refresh");
        Assert.Equal("ПОДЕЛИТЬСЯ", TextOf("ShareLabel"));
    }

    [Fact]
    public void MissingTranslationKeyOrLanguageGivesEmptyText()
    {
        Assert.Equal("", Localizations.getTranslation("NO SUCH KEY"));
        App.language = "german";
        Assert.Equal("", Localizations.getTranslation("PLAY"));
    }

    [Fact]
    public void SaveWritesReadsBackAndDeletes()
    {
        App.ownedMoney = 777;
        App.completedLevel[3] = true;
        SaveAndLoad.SaveGame();
        App.returnDefault();
        SaveAndLoad.LoadGame();
        Assert.Equal(777, App.ownedMoney);
        Assert.True(App.completedLevel[3]);
        SaveAndLoad.DeleteSaveGame();
        Assert.False(File.Exists(SaveFile));
    }

    [Fact]
    public void SaveHoldingAnotherTypeIsRefused()
    {
        Directory.CreateDirectory(dataPath);
        // LoadGame must throw when the file holds a valid BinaryFormatter stream of the wrong
        // type, rather than load it.
        using (var file = File.Create(SaveFile)) new BinaryFormatter().Serialize(file, new System.Collections.Generic.List<string> { "x" });
        Assert.Throws<SerializationException>(() => SaveAndLoad.LoadGame());
    }
}
