// The host's part of Unity's scene and prefab files: builds each scene's objects in code from what
// its scripts look up, and registers the prefabs the scripts load.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Object = UnityEngine.Object;

/// <summary>
/// Registers with Host a builder for each scene name and a factory for each prefab path; a builder
/// creates the scene's objects in code when Host loads that scene. Most scenes go through
/// Scene&lt;T&gt;, which adds the SoundManager and one object carrying the scene's script, and then
/// Wire fills every unset public Unity-object reference of a script with a new object named after
/// the field, giving arrays the sizes the builder passes. Fields set before Wire are kept, and
/// objects Wire makes can only be tuned after it, so builders set some fields first and add
/// components to wired objects afterwards. The fifteen tracks share one builder, told apart by
/// their index into Tracks.
/// </summary>
public static class Scenes
{
    /// <summary>Scene name and Localizations key of each track, in level order.</summary>
    public static readonly (string scene, string key)[] Tracks =
    {
        ("Autumn1", "AUTUMN HILL"), ("Autumn2", "RED VALLEY"), ("Autumn3", "SWAMP"), ("Autumn4", "CONSTRUCTION YARD"), ("Autumn5", "RAINY HILL"),
        ("Desert1", "SAND TEMPLE"), ("Desert2", "DESERT VILLAGE"), ("Desert3", "RED CONYON"), ("Desert4", "SERPENT PASSAGE"), ("Desert5", "STORMY CONYON"),
        ("Winter1", "SNOW MOUNTAIN"), ("Winter2", "COAL FACTORY"), ("Winter3", "FROZEN LAKE SHORT"), ("Winter4", "FOREST BLIZZARD"), ("Winter5", "FROZEN LAKE"),
    };

    /// <summary>
    /// Each name becomes a prefab at Prefabs/Cars/ plus that name, built by CarPrefab.
    /// </summary>
    static readonly string[] Cars =
        { "ClosedCar", "Chinook150x", "HursterTT", "ShayenSport95", "SkyriderSX", "WingLander2200", "SandRaider250x", "HillRiserST", "BullRunnerSL", "PickUp150X" };

    public static void Register()
    {
        Host.RegisterScene("MainMenu", MainMenuScene);
        Host.RegisterScene("LevelSelect", LevelSelectScene);
        Host.RegisterScene("Garage", GarageScene);
        for (int i = 0; i < Tracks.Length; i++)
        {
            // A copy per pass: each lambda captures its own level, where capturing i would leave
            // every track with the loop's final value, 15, past the end of Tracks.
            int level = i;
            Host.RegisterScene(Tracks[i].scene, () => TrackScene(level));
        }
        Host.RegisterScene("ADSManager", () => Scene<ADSManager>("ADSManager"));
        // The test's url comes from AVATAR_URL, and is empty when that is unset.
        Host.RegisterScene("AvatarLoadingTest", () =>
            Scene<AvatarLoadingTest>("AvatarLoadingTest").url = Environment.GetEnvironmentVariable("AVATAR_URL") ?? "");
        Host.RegisterScene("carContainer", CarContainerScene);
        Host.RegisterScene("saveexample", () => Scene<saveexample>("saveexample"));

        // Each pass of foreach has its own car variable, so each factory builds its own car.
        foreach (string car in Cars) Host.RegisterPrefab("Prefabs/Cars/" + car, () => CarPrefab(car));
        Host.RegisterPrefab("Prefabs/UI/DynamicCamera", () =>
        {
            var rig = new GameObject("DynamicCamera");
            rig.AddComponent<FollowTargetCam>();
            Child(rig, "MainCamera").AddComponent<Camera>();
            return rig;
        });
        Host.RegisterPrefab("Prefabs/UI/ADS_TIMER", () =>
        {
            var timer = new GameObject("ADS_TIMER");
            timer.AddComponent<ADStimer>();
            return timer;
        });
    }

    static void MainMenuScene()
    {
        // CarWheels becomes an array of four wired objects.
        var menu = Scene<MainMenu>("MainMenu", ("CarWheels", 4));
        menu.gameObject.AddComponent<GPG>();
        menu.introCamSpeed = 1f;
        // One id per track in level order; Autumn1 gives LEADERBOARD_AUTUMN1, the same id
        // TrackScene gives that track's GPG.
        menu.leaderboardsIds = Tracks.Select(t => "LEADERBOARD_" + t.scene.ToUpperInvariant()).ToArray();
        // The buy buttons exist only after Wire inside Scene, so the store buttons are added
        // afterwards; buy vip and buy noads reach them by these ids.
        Shop(menu.UIbuybutton_vip, "vip", menu.BUY_vipSuccess, menu.BUY_Error);
        Shop(menu.UIbuybutton_noads, "noads", menu.BUY_noadsSuccess, menu.BUY_Error);
    }

    static void Shop(GameObject button, string productId, Action paid, Action failed)
    {
        var iap = button.AddComponent<IAPButton>();
        iap.productId = productId;
        // The product and failure reason are dropped, since the menu's handlers take no arguments.
        iap.onPurchaseComplete.AddListener(product => paid());
        iap.onPurchaseFailed.AddListener((product, reason) => failed());
    }

    static void LevelSelectScene()
    {
        // Three cups and fifteen levels; the loop below adds nine per-cup level lists of five,
        // such as UIAutumnOpenedLevels, five levels in each of three cups.
        var cups = new List<(string, int)> { ("UINeedStarsText", 3), ("UIOpenedCups", 3), ("UIClosedCups", 3), ("UICupOwnStars", 3),
            ("UILevelPrizeMoneyText", 15), ("UILevelStarOpen", 15), ("UILevelStarClosed", 15) };
        foreach (string cup in new[] { "Autumn", "Desert", "Winter" })
            foreach (string list in new[] { "OpenedLevels", "ClosedLevels", "RecordLevels" }) cups.Add(("UI" + cup + list, 5));
        var select = Scene<LevelSelect>("LevelSelect", cups.ToArray());
        select.introCamSpeed = 1f;
        // Wire made the record entries as plain objects, so each gets a Text here for the record
        // to show on.
        foreach (var record in select.UIAutumnRecordLevels.Concat(select.UIDesertRecordLevels).Concat(select.UIWinterRecordLevels))
            record.AddComponent<Text>();
    }

    static void GarageScene()
    {
        var garage = Scene<GarageSelect>("GarageSelect", ("UINeedStarsText", 8), ("UICarPriceMoneyText", 8), ("UIOwnedCars", 8),
            ("UIOpenedCars", 8), ("UIClosedCars", 8), ("UISpeedStats", 5), ("UIAccelerationStats", 5), ("UITractionStats", 5), ("UIBrakesStats", 5));
        garage.gameObject.AddComponent<GPG>();
        garage.introCamSpeed = 1f;
        // Every stat point of the four lists gets an Animator.
        foreach (var point in garage.UISpeedStats.Concat(garage.UIAccelerationStats).Concat(garage.UITractionStats).Concat(garage.UIBrakesStats))
            point.AddComponent<Animator>();
    }

    /// <summary>One builder for all 15 tracks: the race object, three checkpoints after the start, pickups, mud and cameras.</summary>
    static void TrackScene(int level)
    {
        // Tracks do not go through Scene, so they add the SoundManager themselves.
        SoundManagerObject();
        var root = new GameObject("_gameScript");
        root.AddComponent<GPG>().leaderboard = "LEADERBOARD_" + Tracks[level].scene.ToUpperInvariant();
        var game = root.AddComponent<gameScript>();
        var checkpoints = root.AddComponent<CheckpointSystem>();
        game.levelName = Tracks[level].key;
        game.levelStarTimeM = 1;
        // Star time is one minute plus 10 to 30 seconds, rising by 5 within each cup: level 0
        // gives 1:10, level 4 gives 1:30, level 5 is back to 1:10.
        game.levelStarTimeS = 10 + 5 * (level % 5);
        game.introCamSpeed = 10f;
        game.finishCamSpeed = 10f;
        // Four checkpoints on a 50-unit square: 0 at the origin as the start, 1 at x 50, 2 at z
        // 50, 3 at x 50 and z 50.
        checkpoints.CheckPoints = Enumerable.Range(0, 4).Select(i =>
        {
            var point = Trigger("CheckPoint" + i, new Vector3(i % 2 * 50, 0, i / 2 * 50)).AddComponent<CheckPoint>();
            point.isStart = i == 0;
            return point;
        }).ToArray();
        // Wire runs after the checkpoints are set and keeps set references and array elements, so
        // they survive; ambientSounds gets one element.
        Wire(game, ("ambientSounds", 1));
        Wire(checkpoints);
        // These graphics are objects Wire just made; the race is built with all three hidden.
        game.UIRaceCountdown.enabled = game.RedCountdownImg.enabled = game.GreenCountdownImg.enabled = false;
        game.introCam.transform.position = new Vector3(0, 30, -60);
        game.introCamMovePoint.position = new Vector3(0, 10, -20);
        game.finishCam.transform.position = new Vector3(20, 15, -20);
        game.finishCamMovePoint.position = new Vector3(10, 8, -10);
        // The one ambient object gets a looping blank clip that plays from the start.
        var ambient = game.ambientSounds[0].gameObject.AddComponent<AudioSource>();
        ambient.clip = Blank("ambient");
        ambient.loop = true;
        ambient.Play();

        foreach (string name in new[] { "Coin1", "Coin2", "Barrel1" })
        {
            // All three sit at x 25; Coin2 is at z 30, the others at z 10.
            var pickup = Trigger(name, new Vector3(25, 0, name == "Coin2" ? 30 : 10));
            Child(pickup, name + "Mesh").AddComponent<MeshRenderer>();
            var shadow = Child(pickup, name + "Shadow").AddComponent<Projector>();
            // Barrel1 gets the Barrel1 script; Coin1 and Coin2 both get Coin1, with a particle
            // effect child.
            if (name == "Barrel1") pickup.AddComponent<Barrel1>().staticShadow = shadow;
            else
            {
                var coin = pickup.AddComponent<Coin1>();
                coin.staticShadow = shadow;
                coin.coinCollectEffect = Child(pickup, name + "Effect").AddComponent<ParticleSystem>();
            }
        }
        // The mud patch is a trigger carrying TerrainPhys.
        Trigger("Mud", new Vector3(50, 0, 25)).AddComponent<TerrainPhys>();
        new GameObject("ParticlesAfterCar").AddComponent<ParticlesAfterCar>();
        var label = new GameObject("ShareLabel", typeof(RectTransform), typeof(Text));
        label.AddComponent<LocalizeItem>().key = "SHARE YOUR SCORE";
    }

    static void CarContainerScene()
    {
        SoundManagerObject();
        // A 200 by 200 UI image at (100, 100), pivoted at its left middle, with Knob and Wheel
        // image children.
        var stick = new GameObject("Joystick", typeof(RectTransform), typeof(Image));
        var rect = (RectTransform)stick.transform;
        rect.position = new Vector3(100, 100, 0);
        rect.sizeDelta = new Vector2(200, 200);
        rect.pivot = new Vector2(0, 0.5f);
        foreach (string part in new[] { "Knob", "Wheel" })
            new GameObject(part, typeof(RectTransform), typeof(Image)).transform.SetParent(stick.transform);
        var container = new GameObject("carContainer").AddComponent<carContainer>();
        // moveJoy is set before Wire, so Wire leaves it and wires only the rest.
        container.moveJoy = stick.AddComponent<JoyControl>();
        Wire(container);
    }

    /// <summary>A scene of one script on its own object, its references wired, with the SoundManager.</summary>
    static T Scene<T>(string name, params (string field, int size)[] sizes) where T : MonoBehaviour
    {
        // Every scene built here gets its SoundManager before the script object.
        SoundManagerObject();
        return Wire(new GameObject(name).AddComponent<T>(), sizes);
    }

    static void SoundManagerObject() => Wire(new GameObject("SoundManager").AddComponent<SoundManager>());

    static GameObject CarPrefab(string name)
    {
        var car = new GameObject(name) { tag = "Car" };
        var controller = car.AddComponent<simpleCarController>();
        for (int i = 0; i < 4; i++)
        {
            var wheel = Child(car, "Wheel" + i);
            // Wheel i sits left for even i and in front for i below 2: 0 at (-0.8, 0, 1.25), 1 at
            // (0.8, 0, 1.25), 2 and 3 at z -1.25, so 0 and 1 are simpleCarController's front
            // steering wheels.
            wheel.transform.localPosition = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0, i < 2 ? 1.25f : -1.25f);
            // Fills the four slots of the array the controller's field initializer created;
            // FixedUpdate uses each slot.
            controller.wheelsCollider[i] = wheel.AddComponent<WheelCollider>();
        }
        Wire(car.AddComponent<simpleCarAudio>());
        var body = Child(car, "Body");
        // The body carries the PlayerCollision tag that Commands.Touch looks up.
        body.tag = "PlayerCollision";
        body.AddComponent<BoxCollider>();
        return car;
    }

    static GameObject Trigger(string name, Vector3 position)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// One second of one channel at 44100 Hz, not streamed.
    /// </summary>
    static AudioClip Blank(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

    /// <summary>
    /// Gives every unset public reference of the script (hidden ones aside) an object named after
    /// its field; arrays get the given size, their elements named like "UIOwnedCars[3]".
    /// </summary>
    static T Wire<T>(T script, params (string field, int size)[] sizes) where T : Component
    {
        // Only public instance fields; properties and non-public fields are untouched.
        foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.IsDefined(typeof(HideInInspector))) continue;
            Type type = field.FieldType;
            // An array of Unity objects gets its listed size or keeps its length, keeps each live
            // element and fills the rest: CarWheels at size 4 gets CarWheels[0] to CarWheels[3]
            // wherever no live element was already there.
            if (type.IsArray && typeof(Object).IsAssignableFrom(type.GetElementType()))
            {
                // The field must already hold an array, whose length and elements are read.
                var old = (Array)field.GetValue(script);
                int size = sizes.Any(s => s.field == field.Name) ? sizes.First(s => s.field == field.Name).size : old.Length;
                var filled = Array.CreateInstance(type.GetElementType(), size);
                for (int i = 0; i < size; i++)
                    filled.SetValue(i < old.Length && old.GetValue(i) as Object != null ? old.GetValue(i) : Make(type.GetElementType(), field.Name + "[" + i + "]"), i);
                field.SetValue(script, filled);
            }
            else if (typeof(Object).IsAssignableFrom(type) && field.GetValue(script) as Object == null)
                field.SetValue(script, Make(type, field.Name));
        }
        return script;
    }

    static Object Make(Type type, string name)
    {
        // A clip is not a component, so it is made on its own.
        if (type == typeof(AudioClip)) return Blank(name);
        // Graphic, Toggle and InputField types get an object with a RectTransform, as UI elements
        // need.
        bool ui = typeof(Graphic).IsAssignableFrom(type) || type == typeof(Toggle) || type == typeof(InputField);
        var go = new GameObject(name, ui ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
        // A GameObject field gets the object itself and a Transform field its transform; any other
        // type is added as a component.
        if (type == typeof(GameObject)) return go;
        if (type == typeof(Transform)) return go.transform;
        return go.AddComponent(type);
    }
}
