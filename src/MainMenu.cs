/*
 * Runs the main menu scene. On start it loads the saved settings, copies them into the toggles,
 * translates every label and starts the menu music. Each frame it moves the intro camera while
 * fading the black mask out, spins the CarWheels transforms and keeps the Google Play Games
 * buttons matched to the sign-in state. Button handlers switch which panel is visible, change the
 * static App settings and report purchase results in a shared popup. LoadScene locks further input
 * and arms a timer, Update then fades the mask back in through BlackMaskTween, and an asynchronous
 * load coroutine finally switches scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public Text GameVersionText;
    public Text GoogleDebugText;
    public Text GoogleUserID;

    public GameObject UILoading;
    public GameObject UILoadingGoogle;
    public GameObject UIBlackMask;
    public GameObject UIMainMenu;
    public GameObject UIOptions;
    public GameObject UIStatistics;
    public GameObject UIChooseLanguage;
    public GameObject UIClearSaves;
    public GameObject UIGoogleLogIn;
    public GameObject UIGoogleLogOut;
    public GameObject UIGoogleAllLeaderboards;
    public GameObject UIGoogleAchievements;
    public GameObject UIbuybutton_vip;
    public GameObject UIbuybutton_noads;
    public GameObject UIBUY_WinALL;
    public GameObject UIBUY_VipWin;
    public GameObject UIBUY_NoAdsWin;
    public GameObject UIBUY_ErrorWin;

    public Toggle UIMusicToggle;
    public Toggle UISoundToggle;
    public Toggle UIHighQToggle;
    public Toggle UILowQToggle;
    public Toggle UIGOnToggle;
    public Toggle UIGOffToggle;

    public GameObject UIEnglBtnEffect;
    public GameObject UIRusBtnEffect;

    /// <summary>
    /// Full-screen mask whose alpha starts at 1 in Start, is lowered during the intro and is raised
    /// again before a scene change.
    /// </summary>
    public Image BlackMaskImg;
    /// <summary>
    /// Seconds of real time the mask spends fading in after LoadScene before the loading panel
    /// appears and loading begins. The fade adds 0.04 alpha per frame, so a mask starting at 0 is
    /// opaque after 25 frames, whatever this value is.
    /// </summary>
    public float BlackMaskAppearTimerSTART = 2;
    /// <summary>
    /// Counts down from BlackMaskAppearTimerSTART; Update calls BlackMaskTween only while this is
    /// above zero.
    /// </summary>
    float BlackMaskAppearTimer;
    /// <summary>
    /// Scene name stored by LoadScene and read only when the mask timer runs out.
    /// </summary>
    string nextScene = string.Empty;

    //--------- Кинематографический режим в сцене для эфектности
    public Camera introCam;
    public Transform introCamMovePoint;
    public Transform introCamRotatePoint;
    [HideInInspector]
    public bool controlEnabled = true;
    /// <summary>
    /// Units per second the intro camera moves toward introCamMovePoint; Update lowers it while the
    /// intro runs, so the camera slows down.
    /// </summary>
    public float introCamSpeed; 

    /// <summary>
    /// Leaderboard ids indexed like App.localLevelRecord. CheckAchievements walks this whole array,
    /// so App.localLevelRecord must hold at least as many entries.
    /// </summary>
    public string[] leaderboardsIds = new string[13];
    /// <summary>
    /// Seconds of real time during which the intro camera moves and the black mask fades out.
    /// </summary>
    public float camMoveTimer = 5;
    /// <summary>
    /// Rotated every frame by Update, so every slot must be assigned.
    /// </summary>
    public Transform[] CarWheels = new Transform[4];

    GameObject _soundManager;
    GPG _GPG;
    /// <summary>
    /// Seconds of real time to wait before the single automatic sign-in attempt.
    /// </summary>
    float googleAutoLoginTimer = 1;

    //Язык
    public Text Txt_Loc_Play;
    public Text Txt_Loc_Options;
    public Text Txt_Loc_Exit;
    public Text Txt_Loc_SoundOptions;
    public Text Txt_Loc_Music;
    public Text Txt_Loc_Sound;
    public Text Txt_Loc_GraphicsOptions;
    public Text Txt_Loc_Normal;
    public Text Txt_Loc_High;
    public Text Txt_Loc_GooglePlayGamesOptions;
    public Text Txt_Loc_AutoLogIn;
    public Text Txt_Loc_On;
    public Text Txt_Loc_Off;
    public Text Txt_Loc_Loading;

    public Text Txt_Loc_ClearSaveData;

    public Text Txt_Loc_ChooseYourLanguage;
    public Text Txt_Loc_LangEnglish;
    public Text Txt_Loc_LangRussian;
    public Text Txt_Loc_ClearSavesAttention;

    public Text Txt_Loc_BtnBack;
    public Text Txt_Loc_BtnBack2;
    public Text Txt_Loc_BtnBack3;
    public Text Txt_Loc_BtnBack4;
    public Text Txt_Loc_Delete;

    public Text Txt_Loc_GoogleLogIn;
    public Text Txt_Loc_GoogleLogOut;
    public Text Txt_Loc_GoogleCancel;
    public Text Txt_Loc_GoogleAuthPleaseWait;
    public Text Txt_Loc_GoogleLeaderboards;
    public Text Txt_Loc_GoogleAchievements;

    public Text Txt_loc_MonUnlock;
    public Text Txt_loc_MonEverything;
    public Text Txt_loc_MonADSFree;
    public Text Txt_loc_MonVersion;
    public Text Txt_loc_Credits;

    public Text Txt_loc_BUY_vipText1;
    public Text Txt_loc_BUY_vipText2;
    public Text Txt_loc_BUY_vipContinueBtn;

    public Text Txt_loc_BUY_noadsText1;
    public Text Txt_loc_BUY_noadsText2;
    public Text Txt_loc_BUY_noadsContinueBtn;

    public Text Txt_loc_BUY_errorText;
    public Text Txt_loc_BUY_errorBackBtn;

    public Text Txt_loc_STATS_STATISTICS;
    public Text Txt_loc_STATS_totalingametime;
    public Text Txt_loc_STATS_totalmoneyearned;
    public Text Txt_loc_STATS_racesfinished;
    public Text Txt_loc_STATS_totalingametime_S;
    public Text Txt_loc_STATS_totalmoneyearned_S; 
    public Text Txt_loc_STATS_racesfinished_S;
    //-------------

    void Awake()
    {
        // Turning vSync off lets Application.targetFrameRate, which graphLow and graphHigh set,
        // take effect.
        QualitySettings.vSyncCount = 0;
        // The native size is captured only while the stored value is still zero. After graphLow
        // halves the screen, a later return to the menu therefore keeps the first, full size as
        // the base for both quality levels.
        if (App.RES_w_default == 0) App.RES_w_default = Screen.width;
        if (App.RES_h_default == 0) App.RES_h_default = Screen.height;
    }

    void Start()
    {
        // The settings must be loaded before the toggles and labels below read them.
        SaveAndLoad.LoadGame();
        // Building the manager registers the purchasable product and starts store initialization;
        // this method does not keep the instance.
        new MyIAPManager();

        //-------------
        Color col = BlackMaskImg.color;
        col.a = 1;
        BlackMaskImg.color = col;
        UIBlackMask.SetActive(true);

        UIMainMenu.SetActive(true);
        UIOptions.SetActive(false);
        UIStatistics.SetActive(false);
        UIChooseLanguage.SetActive(false);
        UILoading.SetActive(false);
        UILoadingGoogle.SetActive(false);
        UIClearSaves.SetActive(false);

        GameVersionText.text = "v. " + Application.version;
        localization();

        if (App.musicOn) UIMusicToggle.isOn = true;
        else UIMusicToggle.isOn = false;

        if (App.soundOn) UISoundToggle.isOn = true;
        else UISoundToggle.isOn = false;

        // Applying the resolution and frame rate here makes a saved quality level take effect at
        // launch. A value other than "high" or "low" leaves both toggles and the screen unchanged.
        if (App.quality == "high")
        {
            UIHighQToggle.isOn = true;
            UILowQToggle.isOn = false;
            graphHigh();
        }
        if (App.quality == "low")
        {
            UILowQToggle.isOn = true;
            UIHighQToggle.isOn = false;
            graphLow();
        }

        if (App.GoogleAutoLogIn)
        {
            UIGOnToggle.isOn = true;
            UIGOffToggle.isOn = false;
        }
        else
        {
            UIGOffToggle.isOn = true;
            UIGOnToggle.isOn = false;
        }

        // Expects an object named SoundManager in the scene. Most handlers reuse this cached
        // reference.
        _soundManager = GameObject.Find("SoundManager");
        _soundManager.GetComponent<SoundManager>().PlayMusic("StartGame");

        // GPG must sit on the same GameObject as this menu.
        _GPG = this.GetComponent<GPG>();

        GoogleDebugText.text = string.Empty;

        // Sets up the Google buttons for the sign-in state at launch; after that, Update keeps
        // them matched to the state.
        if (Social.localUser.authenticated)
        {
            UIGoogleLogIn.SetActive(false);
            UIGoogleLogOut.SetActive(true);
            GoogleUserID.text = Social.localUser.userName;
            UIGoogleAllLeaderboards.SetActive(true);
            UIGoogleAchievements.SetActive(true);
        }
        else
        {
            UIGoogleLogIn.SetActive(true);
            UIGoogleLogOut.SetActive(false);
            UIGoogleAllLeaderboards.SetActive(false);
            UIGoogleAchievements.SetActive(false);
        }

        // The buy buttons are hidden for purchases the player already owns.
        if (App.openAllMONETIZATION) UIbuybutton_vip.SetActive(false);
        if (!App.ADSEnable) UIbuybutton_noads.SetActive(false);
        UIBUY_WinALL.SetActive(false);
    }

    void graphLow()
    {
        // Low quality renders at half the native size and targets 40 frames per second; for
        // example, 1920x1080 becomes 960x540.
        Application.targetFrameRate = 40;
        Screen.SetResolution(App.RES_w_default / 2, App.RES_h_default / 2, true);
    }

    void graphHigh()
    {
        // High quality restores the native size captured in Awake and targets 50 frames per
        // second.
        Application.targetFrameRate = 50;
        Screen.SetResolution(App.RES_w_default, App.RES_h_default, true);
    }

    void Update()
    {
        //------------- Кинематографический режим в сцене для эфектности...
        if (BlackMaskAppearTimer > 0) BlackMaskTween();
        // Dividing by Time.timeScale turns scaled delta time back into real seconds, so the length
        // of the intro does not depend on the time scale.
        if (camMoveTimer > 0)
        {
            camMoveTimer -= Time.deltaTime / Time.timeScale;

            // oneStep limits both the movement and, divided by 50, the turn in radians. With
            // introCamSpeed 10, the camera moves up to 10 units per second and turns up to 0.2
            // radians per second toward introCamRotatePoint.
            float oneStep = introCamSpeed * Time.deltaTime;
            Vector3 rotationVector = introCamRotatePoint.transform.position - introCam.transform.position;

            introCam.transform.position = Vector3.MoveTowards(introCam.transform.position, introCamMovePoint.transform.position, oneStep);

            var targetRotation = Vector3.RotateTowards(introCam.transform.forward, rotationVector, oneStep / 50, 0);
            introCam.transform.rotation = Quaternion.LookRotation(targetRotation);

            // The speed drops by 0.03 per real second only while it is positive.
            if (introCamSpeed > 0) introCamSpeed -= 0.03f * (Time.deltaTime / Time.timeScale);

            // Removes 0.02 alpha per frame, so a fully opaque mask clears after 50 frames, as long
            // as the intro timer is still running.
            if (BlackMaskImg.color.a > 0)
            {
                Color col = BlackMaskImg.color;
                col.a -= 0.02f;
                BlackMaskImg.color = col;
            }
        }
        //-------------

        for (int i = 0; i < CarWheels.Length; i++) CarWheels[i].transform.Rotate(transform.up, Time.deltaTime / Time.timeScale * 6 * -1);

        // Reacts only when the sign-in state changes. The visibility of the log-out button records
        // the last known state, so CheckAchievements runs once per sign-in rather than every
        // frame.
        if (Social.localUser.authenticated && !UIGoogleLogOut.activeSelf)
        {
            UIGoogleLogIn.SetActive(false);
            UIGoogleLogOut.SetActive(true);
            GoogleUserID.text = Social.localUser.userName;
            UIGoogleAllLeaderboards.SetActive(true);
            UIGoogleAchievements.SetActive(true);

            CheckAchievements();
        }

        // A sign-out from any source puts the panel back into its signed-out layout.
        if (!Social.localUser.authenticated && UIGoogleLogOut.activeSelf)
        {
            UIGoogleLogIn.SetActive(true);
            UIGoogleLogOut.SetActive(false);
            UIGoogleAllLeaderboards.SetActive(false);
            UIGoogleAchievements.SetActive(false);
        }

        // The wait panel stays up until the Text passed to _GPG.LogIn holds any message.
        if (UILoadingGoogle.activeSelf && GoogleDebugText.text != string.Empty) UILoadingGoogle.SetActive(false);

        // The automatic sign-in fires at most once per menu load. The timer counts down one real
        // second, LogIn is called on the frame it crosses zero, and the timer is never reset, so a
        // failed attempt is not repeated here.
        if (App.GoogleAutoLogIn && !Social.localUser.authenticated && googleAutoLoginTimer > 0)
        {
            googleAutoLoginTimer -= Time.deltaTime / Time.timeScale;
            if (googleAutoLoginTimer <= 0)
            {
                UILoadingGoogle.SetActive(true);
                GoogleDebugText.text = string.Empty;
                _GPG.LogIn(GoogleDebugText);
            }
        }
    }

    /// <summary>
    /// Entry point for the buttons that start a scene. The first call locks input, arms the mask
    /// timer and stores the scene name. Later calls are ignored because controlEnabled stays false.
    /// </summary>
    public void LoadScene(string _scene)
    {
        if (controlEnabled)
        {
            controlEnabled = false;
            BlackMaskAppearTimer = BlackMaskAppearTimerSTART;
            UIBlackMask.SetActive(true);
            nextScene = _scene;
            _soundManager.GetComponent<SoundManager>().PlaySound("Click");
        }
    }

    /// <summary>
    /// Called from Update on each frame while the timer is positive; it raises the mask alpha by
    /// 0.04 per frame toward 1.
    /// </summary>
    void BlackMaskTween()
    {
        BlackMaskAppearTimer -= Time.deltaTime / Time.timeScale;

        if (BlackMaskImg.color.a < 1)
        {
            Color col2 = BlackMaskImg.color;
            col2.a += 0.04f;
            BlackMaskImg.color = col2;
        }

        // On the frame the timer crosses zero, the loading panel replaces the mask and loading
        // starts. Update stops calling this method after that, so the coroutine starts only once.
        if (BlackMaskAppearTimer <= 0)
        {
            UILoading.SetActive(true);
            UIBlackMask.SetActive(false);
            StartCoroutine(AsynchronousLoad(nextScene));
        }
    }

    //------ UI
    public void musicToggle()
    {
        // Flips the music flag and stops or restarts the menu track to match. The setting is
        // written to disk only when backToMainMenu saves.
        if (App.musicOn)
        {
            App.musicOn = false;
            // The SoundManager is looked up again here instead of relying on the reference cached
            // in Start.
            _soundManager = GameObject.Find("SoundManager");
            _soundManager.GetComponent<SoundManager>().StopMusic();
        }
        else
        {
            App.musicOn = true;
            _soundManager = GameObject.Find("SoundManager");
            _soundManager.GetComponent<SoundManager>().PlayMusic("StartGame");
        }
        _soundManager.GetComponent<SoundManager>().PlaySound("Click");
    }

    public void soundToggle()
    {
        // Only App.soundOn changes here; no sound that is already playing is stopped.
        if (App.soundOn)
        {
            App.soundOn = false;
        }
        else
        {
            App.soundOn = true;
        }
        _soundManager.GetComponent<SoundManager>().PlaySound("Click");
    }

    public void qualityHToggle()
    {
        // Switches to high only from "low". When quality is already high, it just sets the toggle
        // pair again, so pressing the toggle that is already on leaves exactly one toggle on.
        if (App.quality == "low")
        {
            App.quality = "high";
            UILowQToggle.isOn = false;
            UIHighQToggle.isOn = true;
            graphHigh();
        }
        else if(App.quality == "high")
        {
             UIHighQToggle.isOn = true;
             UILowQToggle.isOn = false;
        }
        _soundManager.GetComponent<SoundManager>().PlaySound("Click");
    }

    public void qualityLToggle()
    {
        // Mirrors qualityHToggle: it switches only from "high", and otherwise just sets the toggle
        // pair again.
        if (App.quality == "high")
        {
            App.quality = "low";
            UIHighQToggle.isOn = false;
            UILowQToggle.isOn = true;
            graphLow();
        }
        else if (App.quality == "low")
        {
            UIHighQToggle.isOn = false;
            UILowQToggle.isOn = true;
        }
        _soundManager.GetComponent<SoundManager>().PlaySound("Click");
    }

    public void googleOn()
    {
        // Only the setting changes. No sign-in starts until a later menu load, when the auto
        // sign-in timer in Update reads this flag.
        if (!App.GoogleAutoLogIn)
        {
            App.GoogleAutoLogIn = true;
            UIGOnToggle.isOn = true;
            UIGOffToggle.isOn = false;

        }
        _soundManager.GetComponent<SoundManager>().PlaySound("Click");
    }

    public void googleOff()
    {
        if (App.GoogleAutoLogIn)
        {
            App.GoogleAutoLogIn = false;
            UIGOnToggle.isOn = false;
            UIGOffToggle.isOn = true;
        }
        _soundManager.GetComponent<SoundManager>().PlaySound("Click");
    }

    public void buttonOptions()
    {
        // Panels are shown one at a time. Once a scene load has begun, controlEnabled is false and
        // this button does nothing.
        if (controlEnabled)
        {
            UIOptions.SetActive(true);
            UIStatistics.SetActive(false);
            UIMainMenu.SetActive(false);
            _soundManager.GetComponent<SoundManager>().PlaySound("Click");
        }
    }

    public void buttonStatistics()
    {
        if (controlEnabled)
        {
            UIStatistics.SetActive(true);
            UIOptions.SetActive(false);
            UIMainMenu.SetActive(false);
            _soundManager.GetComponent<SoundManager>().PlaySound("Click");
            // The save is reloaded first so the figures include progress that other scenes saved.
            SaveAndLoad.LoadGame();

            //---------- Updating UI Statistics ingame time and etc...
            Debug.Log(App.totalIngameTimeS);

            int IGT_hours, IGT_minutes, IGT_seconds;

            // App.totalIngameTimeS is in milliseconds. For 3,725,000 ms, hours = 1; minutes = 62,
            // reduced by 60 to 2; seconds = 3725, reduced by 62*60 to 5; the label then reads "1
            // h.: 02 m.: 05 s.".
            IGT_hours = App.totalIngameTimeS/3600000;
            IGT_minutes = App.totalIngameTimeS / 60000;
            if (IGT_minutes >= 60)
            {
                int m = IGT_minutes / 60;
                IGT_minutes -= m*60;
            }
            IGT_seconds = App.totalIngameTimeS / 1000;
            if (IGT_seconds >= 60)
            {
                int s = IGT_seconds / 60;
                IGT_seconds -= s*60;
            }

            // Hours have no upper limit, and the "0" format prints every digit.
            Txt_loc_STATS_totalingametime_S.text = IGT_hours.ToString("0") + " h.: " + IGT_minutes.ToString("00") + " m.: " + IGT_seconds.ToString("00") + " s.";
            Txt_loc_STATS_totalmoneyearned_S.text = App.totalCoinsEarnedS.ToString();
            Txt_loc_STATS_racesfinished_S.text = App.racesFinishedS.ToString();
        }
    }

    /// <summary>
    /// Every return from a sub-panel saves, so changes made in options and language selection
    /// persist.
    /// </summary>
    public void backToMainMenu()
    {
        UIMainMenu.SetActive(true);
        UIOptions.SetActive(false);
        UIStatistics.SetActive(false);
        UIChooseLanguage.SetActive(false);
        UIClearSaves.SetActive(false);
        _soundManager.GetComponent<SoundManager>().PlaySound("Click");
        SaveAndLoad.SaveGame();
    }

    /// <summary>
    /// Opens only the confirmation panel; nothing is deleted until deleteSaveData runs.
    /// </summary>
    public void deleteSaveDataButton()
    {
        UIOptions.SetActive(false);
        UIClearSaves.SetActive(true);
        _soundManager.GetComponent<SoundManager>().PlaySound("Click");
    }

    public void buttonChooseLanguage()
    {
        if (controlEnabled)
        {
            UIChooseLanguage.SetActive(true);
            UIOptions.SetActive(false);
            UIMainMenu.SetActive(false);
            _soundManager.GetComponent<SoundManager>().PlaySound("Click");
            langSelectedEff();
        }
    }

    /// <summary>
    /// Highlights the button for the current language. A value other than "English" or "Russian"
    /// leaves both highlights off.
    /// </summary>
    void langSelectedEff()
    {
        UIEnglBtnEffect.SetActive(false);
        UIRusBtnEffect.SetActive(false);
        if (App.language == "English")
        {
            UIEnglBtnEffect.SetActive(true);
        }
        if (App.language == "Russian")
        {
            UIRusBtnEffect.SetActive(true);
        }
    }

    /// <summary>
    /// Changes the language only when it is currently Russian, then refreshes the highlight and
    /// every label.
    /// </summary>
    public void englLang()
    {
        if (App.language == "Russian") App.language = "English";
        _soundManager.GetComponent<SoundManager>().PlaySound("Click");
        langSelectedEff();
        localization();
    }

    public void rusLang()
    {
        if (App.language == "English") App.language = "Russian";
        _soundManager.GetComponent<SoundManager>().PlaySound("Click");
        langSelectedEff();
        localization();
    }

    public void closeApp()
    {
        if (controlEnabled)
        {
            // Application.Quit has no effect in the Unity editor.
            Application.Quit();
        }
    }

    /// <summary>
    /// The order matters. The save is deleted, the static settings are reset to their defaults, and
    /// the game is saved again so the file on disk holds those defaults. The Options panel is then
    /// shown again.
    /// </summary>
    public void deleteSaveData()
    {
        SaveAndLoad.DeleteSaveGame();
        App.returnDefault();
        SaveAndLoad.SaveGame();

        UIOptions.SetActive(true);
        UIMainMenu.SetActive(false);
        UIClearSaves.SetActive(false);
        _soundManager.GetComponent<SoundManager>().PlaySound("Click");
    }

    public void loginGoogle()
    {
        if (controlEnabled)
        {
            _soundManager.GetComponent<SoundManager>().PlaySound("Click");
            // The wait panel is shown in both cases. When the player is already signed in, the
            // message written to GoogleDebugText makes Update hide the panel on the next frame.
            UILoadingGoogle.SetActive(true);
            if (!Social.localUser.authenticated)
            {
                GoogleDebugText.text = string.Empty;
                _GPG.LogIn(GoogleDebugText);
            }
            else GoogleDebugText.text = Localizations.getTranslation("ALREADY LOGGED IN");
        }
    }

    /// <summary>
    /// Cancel on the wait panel. It signs out and resets the Google buttons directly instead of
    /// waiting for Update to notice the change.
    /// </summary>
    public void skipGoogleLogin()
    {
        if (controlEnabled)
        {
            _soundManager.GetComponent<SoundManager>().PlaySound("Click");
            _GPG.LogOut();
            
            UILoadingGoogle.SetActive(false);
            UIGoogleLogIn.SetActive(true);
            UIGoogleLogOut.SetActive(false);
            UIGoogleAllLeaderboards.SetActive(false);
            UIGoogleAchievements.SetActive(false);
            GoogleDebugText.text = string.Empty;
        }
    }

    public void logoutGoogle()
    {
        if (controlEnabled)
        {
            _soundManager.GetComponent<SoundManager>().PlaySound("Click");
            // Signing out resets the buttons at once; when the player is not signed in, only a
            // translated message is shown.
            if (Social.localUser.authenticated)
            {
                _GPG.LogOut();
                UIGoogleLogIn.SetActive(true);
                UIGoogleLogOut.SetActive(false);
                UIGoogleAllLeaderboards.SetActive(false);
                UIGoogleAchievements.SetActive(false);
                GoogleDebugText.text = string.Empty;
            }
            else GoogleDebugText.text = Localizations.getTranslation("NOT LOGGED IN");
        }
    }

    public void showAllAchievements()
    {
        if (controlEnabled)
        {
            _soundManager.GetComponent<SoundManager>().PlaySound("Click");
            // Opens the achievements view only when the player is signed in; otherwise
            // GoogleDebugText shows a translated message.
            if (Social.localUser.authenticated)
            {
                _GPG.ShowAchievements();
            }
            else GoogleDebugText.text = Localizations.getTranslation("NOT LOGGED IN");
        }
    }

    public void showAllLeaderboards()
    {
        if (controlEnabled)
        {
            _soundManager.GetComponent<SoundManager>().PlaySound("Click");
            if (Social.localUser.authenticated)
            {
                _GPG.showAllLeaderboards();
            }
            else GoogleDebugText.text = Localizations.getTranslation("NOT LOGGED IN");
        }
    }

    /// <summary>
    /// Sends local progress to Google Play Games. Each level record goes to the leaderboard with
    /// the same index, then achievements are granted from the saved flags. Update calls this right
    /// after a sign-in.
    /// </summary>
    public void CheckAchievements()
    {
        for (int i = 0; i < leaderboardsIds.Length; i++)
        {
            // A record of zero is treated as never set and is not sent.
            if (App.localLevelRecord[i] != 0) _GPG.sendRecord2(App.localLevelRecord[i], leaderboardsIds[i]);
        }

        //" Готович к старту "
        if (App.Achiv_buyFirstCar) _GPG.AddAchievement("ACHIEVEMENT_ID_READY_TO_START");

        //" Удачное приобретение "
        int OwnedCarsCount = 0;
        // Counts the owned cars. For example, 8 true flags out of 10 reach the threshold of 8
        // needed for the purchase achievement below.
        for (int i = 0; i < App.ownedCars.Length; i++)
        {
            if (App.ownedCars[i] == true) OwnedCarsCount += 1;
        }
        if (Social.localUser.authenticated && OwnedCarsCount >= 8) _GPG.AddAchievement("ACHIEVEMENT_ID_GOOD_PURCHASE");

        //" Чемпион! "
        if (App.Achiv_champion && Social.localUser.authenticated) _GPG.AddAchievement("ACHIEVEMENT_ID_YOU_ARE_CHAMPION");
    }

    /// <summary>
    /// Handles a completed VIP purchase: unlocks every car, turns ads off, grants the achievements,
    /// saves, and shows the VIP popup. If VIP is already owned, it shows the error popup with the
    /// BUY_error2 text instead.
    /// </summary>
    public void BUY_vipSuccess()
    {
        _soundManager.GetComponent<SoundManager>().PlaySound("CoinCollected");
        if (!App.openAllMONETIZATION)
        {
            App.openAllMONETIZATION = true;
            App.ADSEnable = false;

            for (int i = 0; i < App.ownedCars.Length; i++) App.ownedCars[i] = true;


            //---- Achievements ---
            if (!App.Achiv_buyFirstCar)
            {
                App.Achiv_buyFirstCar = true;
                if (Social.localUser.authenticated) _GPG.AddAchievement("ACHIEVEMENT_ID_READY_TO_START"); // Достижение "Готович к старту" (получить первый автомобиль)
            } 

            // Granted here without a sign-in check, since every car is now owned.
            _GPG.AddAchievement("ACHIEVEMENT_ID_GOOD_PURCHASE"); //  Достижение "Удачное приобретение" (иметь в собственности 8 уникальных автомобилей)
            //-----

            SaveAndLoad.SaveGame();

            // UIBUY_WinALL is the popup container; each outcome switches on exactly one of its
            // three windows.
            UIBUY_WinALL.SetActive(true);
            UIBUY_VipWin.SetActive(true);
            UIBUY_NoAdsWin.SetActive(false);
            UIBUY_ErrorWin.SetActive(false);
            UIbuybutton_vip.SetActive(false);
            UIbuybutton_noads.SetActive(false);
        }
        else
        {
            // Overwrites the error text that localization set; BUY_Error puts the general text
            // back.
            Txt_loc_BUY_errorText.text = Localizations.getTranslation("BUY_error2");
            UIBUY_WinALL.SetActive(true);
            UIBUY_VipWin.SetActive(false);
            UIBUY_NoAdsWin.SetActive(false);
            UIBUY_ErrorWin.SetActive(true);
        }
    }

    /// <summary>
    /// The no-ads purchase adds 1000 coins, counts them toward the lifetime total and the
    /// incremental achievement, then saves. If ads are already off, it shows the error popup.
    /// </summary>
    public void BUY_noadsSuccess()
    {
        _soundManager.GetComponent<SoundManager>().PlaySound("CoinCollected");
        if (App.ADSEnable)
        {
            App.ADSEnable = false;
            App.ownedMoney += 1000;

            //------ Achievements -----
            int earnedCoins = 1000;
            App.totalCoinsEarnedS += earnedCoins;
            if (Social.localUser.authenticated) _GPG.AddAchievementInc("ACHIEVEMENT_ID_RICH", earnedCoins); // Достижение "Богатей" (увеличивается при каждом заработке монет)
            //-----

            SaveAndLoad.SaveGame();

            UIBUY_WinALL.SetActive(true);
            UIBUY_VipWin.SetActive(false);
            UIBUY_NoAdsWin.SetActive(true);
            UIBUY_ErrorWin.SetActive(false);
            UIbuybutton_noads.SetActive(false);
        }
        else
        {
            Txt_loc_BUY_errorText.text = Localizations.getTranslation("BUY_error2");
            UIBUY_WinALL.SetActive(true);
            UIBUY_VipWin.SetActive(false);
            UIBUY_NoAdsWin.SetActive(false);
            UIBUY_ErrorWin.SetActive(true);
        }
    }

    /// <summary>
    /// Popup for a general purchase failure, using the BUY_error text.
    /// </summary>
    public void BUY_Error()
    {
        Txt_loc_BUY_errorText.text = Localizations.getTranslation("BUY_error");
        UIBUY_WinALL.SetActive(true);
        UIBUY_VipWin.SetActive(false);
        UIBUY_NoAdsWin.SetActive(false);
        UIBUY_ErrorWin.SetActive(true);
    }

    /// <summary>
    /// Hides the container and all three windows, so no earlier window is still visible when the
    /// next outcome opens the popup.
    /// </summary>
    public void BUY_closeWin()
    {
        UIBUY_WinALL.SetActive(false);
        UIBUY_VipWin.SetActive(false);
        UIBUY_NoAdsWin.SetActive(false);
        UIBUY_ErrorWin.SetActive(false);
    }

    //Кнопки
    public void FACEBOOK_URL()
    {
        // Hands the link to the operating system, which opens it outside the game; the next two
        // methods do the same for their own links.
        Application.OpenURL("https://www.facebook.com/examplestudio/");
    }

    public void TWITTER_URL()
    {
        Application.OpenURL("https://twitter.com/ExampleStudio");
    }

    public void VK_URL()
    {
        Application.OpenURL("https://vk.com/examplestudio");
    }
    //-------------------------


    //Для локализации игры
    void localization()
    {
        // Sets every label from the current language. It runs at start and after each language
        // change, so any new label field must be added here to follow language switches.
        Txt_Loc_Play.text = Localizations.getTranslation("PLAY");
        Txt_Loc_Options.text = Localizations.getTranslation("OPTIONS");
        Txt_Loc_Exit.text = Localizations.getTranslation("EXIT");
        Txt_Loc_SoundOptions.text = Localizations.getTranslation("SOUND OPTIONS");
        Txt_Loc_Music.text = Localizations.getTranslation("MUSIC");
        Txt_Loc_Sound.text = Localizations.getTranslation("SOUND");
        Txt_Loc_GraphicsOptions.text = Localizations.getTranslation("GRAPHICS OPTIONS");
        Txt_Loc_Normal.text = Localizations.getTranslation("NORMAL");
        Txt_Loc_High.text = Localizations.getTranslation("HIGH");
               
        Txt_Loc_ClearSaveData.text = Localizations.getTranslation("CLEAR SAVE DATA");

        Txt_Loc_ChooseYourLanguage.text = Localizations.getTranslation("CHOOSE YOUR LANGUAGE");
        Txt_Loc_LangEnglish.text = Localizations.getTranslation("ENGLISH");
        Txt_Loc_LangRussian.text = Localizations.getTranslation("RUSSIAN");
        // Four separate Back buttons share one key.
        Txt_Loc_BtnBack.text = Localizations.getTranslation("BACK");
        Txt_Loc_BtnBack2.text = Localizations.getTranslation("BACK");
        Txt_Loc_BtnBack3.text = Localizations.getTranslation("BACK");
        Txt_Loc_BtnBack4.text = Localizations.getTranslation("BACK");

        Txt_Loc_ClearSavesAttention.text = Localizations.getTranslation("CLEAR SAVE DATA ATTENTION");
        Txt_Loc_Delete.text = Localizations.getTranslation("DELETE");

        Txt_Loc_GoogleLogIn.text = Localizations.getTranslation("LOG IN");
        Txt_Loc_GoogleLogOut.text = Localizations.getTranslation("LOG OUT");
        Txt_Loc_GoogleAuthPleaseWait.text = Localizations.getTranslation("PLEASE WAIT");
        Txt_Loc_GoogleLeaderboards.text = Localizations.getTranslation("LEADERBOARDS");
        Txt_Loc_GoogleAchievements.text = Localizations.getTranslation("ACHIEVEMENTS");

        Txt_loc_MonUnlock.text = Localizations.getTranslation("UNLOCK");
        Txt_loc_MonEverything.text = Localizations.getTranslation("EVERYTHING");
        Txt_loc_MonADSFree.text = Localizations.getTranslation("ADS FREE");
        Txt_loc_MonVersion.text = Localizations.getTranslation("VERSION");

        Txt_Loc_GooglePlayGamesOptions.text = Localizations.getTranslation("GOOGLE PLAY GAMES");
        Txt_Loc_AutoLogIn.text = Localizations.getTranslation("AUTO LOG IN");
        Txt_Loc_On.text = Localizations.getTranslation("ON");
        Txt_Loc_Off.text = Localizations.getTranslation("OFF");
        Txt_Loc_Loading.text = Localizations.getTranslation("LOADING");
        Txt_loc_Credits.text = Localizations.getTranslation("CREDITS");

        Txt_loc_BUY_vipText1.text = Localizations.getTranslation("VIPtext1");
        Txt_loc_BUY_vipText2.text = Localizations.getTranslation("VIPtext2");
        Txt_loc_BUY_vipContinueBtn.text = Localizations.getTranslation("CONTINUE");

        Txt_loc_BUY_noadsText1.text = Localizations.getTranslation("NOADStext1");
        Txt_loc_BUY_noadsText2.text = Localizations.getTranslation("NOADStext2");
        Txt_loc_BUY_noadsContinueBtn.text = Localizations.getTranslation("CONTINUE");

        // Resets the purchase error text to the general message.
        Txt_loc_BUY_errorText.text = Localizations.getTranslation("BUY_error");
        Txt_loc_BUY_errorBackBtn.text = Localizations.getTranslation("BACK");

        // The cancel button on the Google wait panel.
        Txt_Loc_GoogleCancel.text = Localizations.getTranslation("CANCEL");

        Txt_loc_STATS_STATISTICS.text = Localizations.getTranslation("STATISTICS");
        Txt_loc_STATS_totalingametime.text = Localizations.getTranslation("TOTAL INGAME TIME");
        Txt_loc_STATS_totalmoneyearned.text = Localizations.getTranslation("TOTAL COINS EARNED");
        Txt_loc_STATS_racesfinished.text = Localizations.getTranslation("RACES FINISHED");
        
    }
    //------


    // Game scenes load
    System.Collections.IEnumerator AsynchronousLoad(string scene)
    {
        // Waits one frame so the loading panel switched on by BlackMaskTween is drawn before
        // loading starts.
        yield return null;

        //Begin to load the Scene you specify
        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        //Don't let the Scene activate until you allow it to
        ao.allowSceneActivation = false;
        // While allowSceneActivation is false, Unity holds progress at 0.9 and isDone stays false.
        // The loop waits for that exact value, then allows activation, and exits once the switch
        // completes.
        while (!ao.isDone)
        {
            //Check if the load has finished
            if (ao.progress == 0.9f)
            {
                ao.allowSceneActivation = true;
            }

            yield return null;
        }
    }
    //------
}
