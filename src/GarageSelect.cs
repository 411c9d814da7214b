/*
 * Drives the garage scene. On start it fills the money and star counters, sorts the car slots into
 * owned, unlocked or closed, and spawns the current car at the start point while an intro camera
 * glides in and a black mask fades out. When the intro timer runs out, either the car list or the
 * garage panel with stats and price appears. Button handlers switch panels, buy cars and show
 * rewarded ads, reading and writing the shared App state and saving it. Leaving the scene arms a
 * fade-in timer whose expiry loads the next scene asynchronously, and controlEnabled is cleared
 * then so later clicks are ignored.
 */
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GarageSelect : MonoBehaviour
{
    public GameObject UIUpper;
    public GameObject UILoading;
    public GameObject UIBlackMask;

    public GameObject UIGarage;
    public GameObject UIAllCarSelect;

    public GameObject UIChosenCarPrice;
    public GameObject UIRaceButton;
    public GameObject UIBuyButton_on;
    public GameObject UIBuyButton_off;

    public Text UIMoneyText;
    public Text UIStarsText;

    public Image BlackMaskImg;
    /// <summary>
    /// Counts down while the fade-in before a scene change runs. It starts at zero, so no fade runs
    /// until backToLevelSelect or GoRace sets it from BlackMaskAppearTimerSTART.
    /// </summary>
    private float BlackMaskAppearTimer;
    public float BlackMaskAppearTimerSTART = 2;
    /// <summary>
    /// Scene loaded once the fade-in ends; set by backToLevelSelect or GoRace.
    /// </summary>
    private string nextScene = string.Empty;

    public Transform startPoint;
    public Camera introCam;
    public Transform introCamMovePoint;
    public float introCamSpeed;
    /// <summary>
    /// Seconds of intro camera movement. Update calls MoveCam only while this is above zero, so the
    /// step that drops it to zero or below is the last one, and that step shows the first panel.
    /// </summary>
    public float introCamTimer = 3;

    public Text[] UINeedStarsText = new Text[6];
    public Text[] UICarPriceMoneyText = new Text[6];
    public Text UIChosenCarPriceText;

    public Text UIAdsPrizeText;

    public GameObject[] UIOwnedCars = new GameObject[6];
    public GameObject[] UIOpenedCars = new GameObject[6];
    public GameObject[] UIClosedCars = new GameObject[6];

    public Text UICarName;
    public Text UICarInfo;

    public GameObject[] UISpeedStats = new GameObject[5];
    public GameObject[] UIAccelerationStats = new GameObject[5];
    public GameObject[] UITractionStats = new GameObject[5];
    public GameObject[] UIBrakesStats = new GameObject[5];

    private GameObject _soundManager;
    private GPG _GPG;

    private GameObject Car;

    /// <summary>
    /// Car currently on display, owned or not. BuyCar and returnAfterADS act on it, while
    /// App.selectedCar changes only to owned cars.
    /// </summary>
    private int selectedCar;
    private string carInfo = string.Empty;

    /// <summary>
    /// Cleared by backToLevelSelect and GoRace so clicks during the fade and load do nothing;
    /// nothing in this class sets it back.
    /// </summary>
    private bool controlEnabled = true;

    public GameObject UIStats_ads;
    public GameObject UIStats_ads_cull;
    public GameObject UIADSAll;
    public GameObject UIADSReward;
    public GameObject UIADSSkipped;
    public GameObject UIADSError;
    public Text UIAdsCullTimerText;
    public Text UIAdsShowenPrizeText;

    /// <summary>
    /// Spawned ADS_TIMER instance, kept so a later finished ad does not spawn a second one.
    /// </summary>
    GameObject AdsTimer;

    // Use this for initialization
    void Start()
    {
        UIMoneyText.text = App.ownedMoney.ToString();
        UIStarsText.text = App.ownedStars.ToString() + "/" + App.allStars.ToString();

        // The mask starts visible and every car panel hidden; MoveCam fades the mask out and shows
        // a panel once the intro timer ends.
        UIBlackMask.SetActive(true);

        UIADSAll.SetActive(true);
        UIADSReward.SetActive(false);
        UIADSSkipped.SetActive(false);
        UIADSError.SetActive(false);

        UIGarage.SetActive(false);
        UIAllCarSelect.SetActive(false);
        UIStats_ads.SetActive(false);
        UIStats_ads_cull.SetActive(false);
        UIBuyButton_on.SetActive(false);
        UIBuyButton_off.SetActive(false);

        _soundManager = GameObject.Find("SoundManager");
        _GPG = GetComponent<GPG>();

        sortCars();
        // The display starts from the saved selection, which is also what MoveCam reads when the
        // intro ends.
        selectedCar = App.selectedCar;
        CarInstantiator(App.selectedCar);
    }

    private void sortCars()
    {
        // An owned car shows its owned badge. Otherwise a slot is unlocked, showing its money
        // price, when the player has enough stars or the open-all flag is set; else it keeps its
        // closed badge with the stars needed. The closed badge is only hidden here, never shown.
        // The loop runs over UINeedStarsText, so the other slot arrays must be at least that long.
        for (int i = 0; i < UINeedStarsText.Length; i++)
        {
            UIOpenedCars[i].SetActive(false);
            UIOwnedCars[i].SetActive(false);
            if (App.ownedCars[i])
            {
                UIOwnedCars[i].SetActive(true);
                UIClosedCars[i].SetActive(false);
            }
            else if (App.ownedStars >= App.needStarsForCar[i] || App.openAllMONETIZATION)
            {
                UIOpenedCars[i].SetActive(true);
                UIClosedCars[i].SetActive(false);
                UICarPriceMoneyText[i].text = App.needMoneyForCar[i].ToString();
            }
            else
            {
                UINeedStarsText[i].text = App.needStarsForCar[i].ToString();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (introCamTimer > 0)
        {
            MoveCam();
        }
        if (BlackMaskAppearTimer > 0)
        {
            BlackMaskTween();
        }

        if (App.adsGarageShown)
        {
            adsCull();
        }
    }

    void MoveCam()
    {
        // Dividing by timeScale keeps the intro in real-time seconds; at timeScale 1 and 0.02 s
        // frames a 3 s timer lasts 150 frames.
        introCamTimer -= Time.deltaTime / Time.timeScale;
        // Speed falls by 0.8 per second until it reaches 0.05, so the camera eases toward
        // introCamMovePoint; MoveTowards never overshoots that point.
        if (introCamSpeed > 0.05) { introCamSpeed -= 0.8f * Time.deltaTime / Time.timeScale; }

        if (BlackMaskImg.color.a > 0)
        {
            Color c = BlackMaskImg.color;
            // Alpha drops by a fixed 0.04 per frame, not per second, so a fully opaque mask clears
            // after 25 frames at any frame rate.
            c.a -= 0.04f;
            BlackMaskImg.color = c;
        }
        else
        {
            UIBlackMask.SetActive(false);
        }

        if (introCamTimer <= 0)
        {
            // CarInstantiator stores "ClosedCar" for index 100 or an unmapped index, and then the
            // player lands on the car list instead of the garage panel.
            if (App.selectedCarName == "ClosedCar")
            {
                UIAllCarSelect.SetActive(true);
            }
            else
            {
                UIGarage.SetActive(true);
                CarStats(App.selectedCar);
                CarPrice(App.selectedCar);
            }
        }

        float step = introCamSpeed * Time.deltaTime;
        introCam.transform.position = Vector3.MoveTowards(introCam.transform.position, introCamMovePoint.transform.position, step);
    }

    void BlackMaskTween()
    {
        // Same real-time countdown as MoveCam, while alpha rises 0.04 per frame until it reaches
        // 1.
        BlackMaskAppearTimer -= Time.deltaTime / Time.timeScale;
        if (BlackMaskImg.color.a < 1)
        {
            Color c = BlackMaskImg.color;
            c.a += 0.04f;
            BlackMaskImg.color = c;
        }
        // Update stops calling this once the timer is no longer above zero, so the UI switches to
        // the loading screen and the load coroutine starts a single time.
        if (BlackMaskAppearTimer <= 0)
        {
            UILoading.SetActive(true);
            UIUpper.SetActive(false);
            UIBlackMask.SetActive(false);

            UIAllCarSelect.SetActive(false);
            UIGarage.SetActive(false);
            StartCoroutine(AsynchronousLoad(nextScene));
        }
    }

    IEnumerator AsynchronousLoad(string scene)
    {
        // Waiting one frame lets the loading screen render before loading begins.
        yield return null;
        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        // With activation disallowed, Unity's async load stops at progress 0.9; the loop releases
        // activation at that point so the scene switches.
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            if (ao.progress == 0.9f)
            {
                ao.allowSceneActivation = true;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Called by a UI button with the target scene name. It hides the car list, arms the fade and
    /// locks input.
    /// </summary>
    public void backToLevelSelect(string _scene)
    {
        if (controlEnabled)
        {
            controlEnabled = false;

            UIAllCarSelect.SetActive(false);

            BlackMaskAppearTimer = BlackMaskAppearTimerSTART;
            UIBlackMask.SetActive(true);
            nextScene = _scene;

            _soundManager.GetComponent<SoundManager>().PlaySound("Click");
        }
    }

    /// <summary>
    /// Returns from the garage panel to the car list; unlike the leave handlers it keeps input
    /// enabled.
    /// </summary>
    public void backToCars()
    {
        if (controlEnabled)
        {
            UIAllCarSelect.SetActive(true);
            UIGarage.SetActive(false);
            _soundManager.GetComponent<SoundManager>().PlaySound("Click");
        }
    }

    public void ChoseCar(int _car)
    {
        if (controlEnabled)
        {
            UIAllCarSelect.SetActive(false);
            UIGarage.SetActive(true);
            // Only an owned car becomes the saved selection; a locked car is just previewed so its
            // price and buy button can be shown.
            if (App.ownedCars[_car]) App.selectedCar = _car;
            selectedCar = _car;
            CarInstantiator(_car);
            CarStats(_car);
            CarPrice(_car);
            _soundManager.GetComponent<SoundManager>().PlaySound("Click");
        }
    }

    public void GoRace()
    {
        if (controlEnabled)
        {
            controlEnabled = false;

            UIGarage.SetActive(false);

            BlackMaskAppearTimer = BlackMaskAppearTimerSTART;
            UIBlackMask.SetActive(true);
            // Loads the level chosen earlier, and stops the music before the fade.
            nextScene = App.selectedLevelName;

            _soundManager.GetComponent<SoundManager>().PlaySound("Click");
            _soundManager.GetComponent<SoundManager>().StopMusic();
        }
    }

    /// <summary>
    /// Maps a car index to a prefab name under Resources/Prefabs/Cars, with 100 and any unmapped
    /// index giving "ClosedCar". The name goes to App.selectedCarName, which MoveCam and CarStats
    /// read.
    /// </summary>
    void CarInstantiator(int _car)
    {
        string _name = "ClosedCar";
        switch (_car)
        {
            case 100: _name = "ClosedCar"; break;
            case 0: _name = "Chinook150x"; break;
            case 1: _name = "HursterTT"; break;
            case 2: _name = "ShayenSport95"; break;
            case 3: _name = "SkyriderSX"; break;
            case 4: _name = "WingLander2200"; break;
            case 5: _name = "SandRaider250x"; break;
            case 6: _name = "HillRiserST"; break;
            case 7: _name = "BullRunnerSL"; break;
        }

        App.selectedCarName = _name;

        if (Car != null)
        {
            // Only one preview car exists at a time.
            Destroy(Car);
        }

        Car = Instantiate(Resources.Load("Prefabs/Cars/" + _name, typeof(GameObject))) as GameObject;
        Rigidbody rg = Car.GetComponent<Rigidbody>();
        rg.velocity = Vector3.zero;
        Car.transform.position = startPoint.position;
        // Lifts the car one unit along its own up axis above the start point, then keeps only the
        // start point's yaw so the car stands level.
        Car.transform.Translate(Vector3.up);
        float startPointRot = startPoint.transform.eulerAngles.y;
        Car.transform.eulerAngles = new Vector3(0, startPointRot, 0);

        if (Car.GetComponent<simpleCarAudio>() != null)
        {
            simpleCarAudio sca = Car.GetComponent<simpleCarAudio>();
            // The preview car's engine sound is stopped and its audio paused.
            sca.StopSound();

            sca.pause = true;
        }
    }

    void CarStats(int _car)
    {
        // Each stat array holds point counts for speed, acceleration, traction and brakes in
        // entries 0 to 3. An unlisted index keeps this zero-filled array, so every bar shows
        // empty.
        int[] _stat = new int[App.statCarChinook150x.Length];

        switch (_car)
        {
            case 100: _stat = App.statCarClosedCar; carInfo = App.infoCarClosedCar; break;
            case 0: _stat = App.statCarChinook150x; carInfo = App.infoCarChinook150x; break;
            case 1: _stat = App.statCarHursterTT; carInfo = App.infoCarHursterTT; break;
            case 2: _stat = App.statCarShayenSport95; carInfo = App.infoCarShayenSport95; break;
            case 3: _stat = App.statCarSkyriderSX; carInfo = App.infoCarSkyriderSX; break;
            case 4: _stat = App.statCarWingLander2200; carInfo = App.infoCarWingLander2200; break;
            case 5: _stat = App.statCarSandRaider250x; carInfo = App.infoCarSandRaider250x; break;
            case 6: _stat = App.statCarHillRiserST; carInfo = App.infoCarHillRiserST; break;
            case 7: _stat = App.statCarBullRunnerSL; carInfo = App.infoCarBullRunnerSL; break;
        }

        // All twenty points are reset first, so moving from a stronger car leaves none lit; a
        // speed value of 3 then lights points 0, 1 and 2.
        for (int i = 0; i < 5; i++)
        {
            UISpeedStats[i].GetComponent<Animator>().Play("StatPoint0");
            UIAccelerationStats[i].GetComponent<Animator>().Play("StatPoint0");
            UITractionStats[i].GetComponent<Animator>().Play("StatPoint0");
            UIBrakesStats[i].GetComponent<Animator>().Play("StatPoint0");
        }

        for (int i = 0; i < _stat[0]; i++)
        {
            UISpeedStats[i].GetComponent<Animator>().Play("StatPoint1");
        }

        for (int i = 0; i < _stat[1]; i++)
        {
            UIAccelerationStats[i].GetComponent<Animator>().Play("StatPoint1");
        }

        for (int i = 0; i < _stat[2]; i++)
        {
            UITractionStats[i].GetComponent<Animator>().Play("StatPoint1");
        }

        for (int i = 0; i < _stat[3]; i++)
        {
            UIBrakesStats[i].GetComponent<Animator>().Play("StatPoint1");
        }

        UICarName.text = App.selectedCarName;
        // Both texts come from the name CarInstantiator stored, the description through the
        // localization lookup.
        UICarInfo.text = Localizations.getTranslation(App.selectedCarName);
    }

    void CarPrice(int _car)
    {
        UIChosenCarPrice.SetActive(false);
        UIRaceButton.SetActive(true);

        // The ad offer shows only until a reward is claimed. Its prize grows with stars: base 100,
        // multiplier 10 and 5 stars give 150.
        if (App.adsGarageShown == false)
        {
            UIStats_ads.SetActive(true);
            UIStats_ads_cull.SetActive(false);
            int prize = App.adsReward + (App.adsRewardMultiplier * App.ownedStars);
            UIAdsPrizeText.text = prize.ToString();
        }
        else
        {
            UIStats_ads.SetActive(false);
            UIStats_ads_cull.SetActive(true);
        }

        // A negative index hides the race button. An unowned car shows its price in place of the
        // race button, with the active buy button only when money covers the price. An owned car
        // keeps the state set at the top: no price, race button visible.
        if (_car < 0)
        {
            UIRaceButton.SetActive(false);
        }
        else if (!App.ownedCars[_car])
        {
            UIChosenCarPrice.SetActive(true);
            UIRaceButton.SetActive(false);
            UIChosenCarPriceText.text = App.needMoneyForCar[_car].ToString();

            if (App.ownedMoney >= App.needMoneyForCar[_car])
            {
                UIBuyButton_on.SetActive(true);
                UIBuyButton_off.SetActive(false);
            }
            else
            {
                UIBuyButton_on.SetActive(false);
                UIBuyButton_off.SetActive(true);
            }
        }
    }

    public void BuyCar()
    {
        // Funds are checked again here, so a buy button left showing cannot spend money the player
        // lacks.
        if (App.ownedMoney >= App.needMoneyForCar[selectedCar])
        {
            App.ownedMoney -= App.needMoneyForCar[selectedCar];
            UIChosenCarPrice.SetActive(false);
            UIRaceButton.SetActive(true);

            App.ownedCars[selectedCar] = true;
            App.selectedCar = selectedCar;
            UIMoneyText.text = App.ownedMoney.ToString();

            _soundManager.GetComponent<SoundManager>().PlaySound("Click");
            _soundManager.GetComponent<SoundManager>().PlaySound("Buying");

            // Re-sorting updates the list so the bought car shows its owned badge.
            sortCars();

            if (!App.Achiv_buyFirstCar)
            {
                App.Achiv_buyFirstCar = true;

                // GPG Achiv
                if (Social.localUser.authenticated)
                {
                    _GPG.AddAchievement("ACHIEVEMENT_ID_READY_TO_START");
                }
            }

            // Counts every owned car; the purchase achievement is granted once eight or more are
            // owned, and only while signed in.
            int achievOpenCarsStat = 0;
            for (int i = 0; i < App.ownedCars.Length; i++)
            {
                if (App.ownedCars[i])
                {
                    achievOpenCarsStat += 1;
                }
            }

            if (Social.localUser.authenticated)
            {
                if (achievOpenCarsStat >= 8)
                {
                    _GPG.AddAchievement("ACHIEVEMENT_ID_GOOD_PURCHASE");
                }
            }

            // The game is saved only after a successful purchase.
            SaveAndLoad.SaveGame();
        }
    }

    public void showADS()
    {
        // Hides the garage while the rewarded video plays. The result arrives in HandleShowResult,
        // or the error panel appears at once if no video is ready; returnAfterADS closes each
        // result panel.
        UIGarage.SetActive(false);
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            UIADSError.SetActive(true);
        }

        _soundManager.GetComponent<SoundManager>().PlaySound("Click");
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:

                UIADSReward.SetActive(true);

                UIStats_ads.SetActive(false);
                UIStats_ads_cull.SetActive(true);

                // Setting this flag makes Update call adsCull every frame.
                App.adsGarageShown = true;

                // Same prize formula as CarPrice, evaluated at reward time.
                int prize = App.adsReward + (App.adsRewardMultiplier * App.ownedStars);
                App.ownedMoney += prize;
                App.totalCoinsEarnedS += prize;
                UIMoneyText.text = App.ownedMoney.ToString();
                UIAdsShowenPrizeText.text = prize.ToString();

                // Starts the cooldown from its full length.
                App.adsCulldownTimer_curr = App.adsCulldownTimer;
                if (AdsTimer == null) { AdsTimer = Instantiate(Resources.Load("Prefabs/UI/ADS_TIMER", typeof(GameObject))) as GameObject; }

                _soundManager.GetComponent<SoundManager>().PlaySound("CoinCollected");

                Analytics.CustomEvent("Paid_Ads_Showed");

                SaveAndLoad.SaveGame();
                break;

            case ShowResult.Skipped:

                UIADSSkipped.SetActive(true);
                break;

            case ShowResult.Failed:

                UIADSError.SetActive(true);
                break;
        }
    }

    void adsCull()
    {
        if (App.adsCulldownTimer_curr > 0)
        {
            // Splits the remaining cooldown into whole minutes and seconds; 125.7 gives 2 and 5,
            // shown as "02:05".
            float minutes = Mathf.FloorToInt(App.adsCulldownTimer_curr / 60F);
            float seconds = Mathf.FloorToInt(App.adsCulldownTimer_curr - minutes * 60);
            UIAdsCullTimerText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
        }
        else
        {
            // Once the cooldown reaches zero the offer panel returns with a freshly computed
            // prize. App.adsGarageShown stays set, so this branch runs again every frame.
            UIStats_ads.SetActive(true);
            UIStats_ads_cull.SetActive(false);
            int prize = App.adsReward + (App.adsRewardMultiplier * App.ownedStars);
            UIAdsPrizeText.text = prize.ToString();
        }
    }

    public void returnAfterADS()
    {
        UIGarage.SetActive(true);
        UIADSReward.SetActive(false);
        UIADSSkipped.SetActive(false);
        UIADSError.SetActive(false);
        _soundManager.GetComponent<SoundManager>().PlaySound("Click");

        // After a reward the buy button is switched on if the new balance covers the shown car; it
        // is not switched off here.
        if (App.ownedMoney >= App.needMoneyForCar[selectedCar])
        {
            UIBuyButton_on.SetActive(true);
            UIBuyButton_off.SetActive(false);
        }

        CarStats(selectedCar);
    }
}
