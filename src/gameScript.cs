/*
 * Runs one race scene from intro to exit. Start hides most of the UI and spawns the chosen car and
 * its follow camera, then Update moves through a fixed sequence of phases. An intro camera flies
 * toward a point, then a 3-2-1 countdown unlocks the car. The checkpoint timer runs until
 * finishRace stops the car and scores the run, and a finish camera plays before the result panels
 * appear. Retry and exit buttons fade a black mask in, load a scene asynchronously and may show an
 * ad, while results, stars, records, money and achievements go into the static App state and are
 * saved through SaveAndLoad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using System.Collections.Generic;
using UnityStandardAssets.Cameras;

public class gameScript : MonoBehaviour {
	/// <summary>
	/// Spawned by CarInstantiator from a Resources prefab and replaced on every Reset.
	/// </summary>
	[HideInInspector]
	public GameObject Car;

	public Text UIRaceCountdown;
	public Text UIMoneyPrize;
	public Text UIStarTimeBonusPrize;
	public Text UICoinsPrize;
	public Text UITotalMoneyPrize;
	public Text UIFinishedStarTime;
	public Text UIFinishedTime;
	public Text UILevelName;
	public Text UILevelStarTime;
	public Text UICoinsCollected;
	public Text UILeaderboardDebugText;
	public Image RedCountdownImg;
	public Image GreenCountdownImg;
	public GameObject UIPAUSE_container;
	public GameObject UIALL_container;
	public GameObject UIRACECONTROL_container;
	public GameObject UIINTRO_container;
	public GameObject UIGIVESTAR_container;
	public GameObject UIENDRace_container;
	public GameObject UINEWRECORD_container;
	public GameObject UILEVELLEADERBOARD_container;
	public GameObject UILoading;
	public GameObject UIBlackMask;
	public Image BlackMaskImg;
	/// <summary>
	/// Seconds the black mask fades in after a retry or exit before the next scene starts loading.
	/// </summary>
	public float BlackMaskAppearTimerSTART = 2f;
	/// <summary>
	/// Counts down in BlackMaskTween; Update calls the tween only while this is above zero, so the
	/// load starts on a single frame.
	/// </summary>
	private float BlackMaskAppearTimer;
	/// <summary>
	/// Scene to load once the mask has faded in; set by the retry and exit buttons.
	/// </summary>
	private string nextScene = string.Empty;

	private simpleCarController _carScript;
	private CheckpointSystem _checkPointSystem;
	private GameObject DynCamera;
	private Camera mainCam;
	public Camera introCam;
	public Transform introCamMovePoint;
	public Transform introCamRotatePoint;
	public float introCamSpeed;
	/// <summary>
	/// Passed to the car's changeRaceType when the car is spawned.
	/// </summary>
	[Tooltip("Race, Trial")]
	public string raceType = "Race";

	//level information
	public string levelName;
	/// <summary>
	/// Star target time in minutes and seconds; beating it in calculateAndShowRaceResults earns the
	/// star and bonus money.
	/// </summary>
	public float levelStarTimeM;
	public float levelStarTimeS;

	/// <summary>
	/// Last countdown second whose toot has played, so each of 3, 2 and 1 sounds once even though
	/// RaceCountdown runs every frame.
	/// </summary>
	private int soundSecondTooted;
	
	public Camera finishCam;
	public Transform finishCamMovePoint;
	public float finishCamSpeed;
	/// <summary>
	/// Seconds of finish-camera footage; the result panels appear once fewer than 5 remain, so with
	/// the default 8 they show after 3 seconds.
	/// </summary>
	public float timerBeforeEndUI = 8f;
	private float timerBeforeEndUI_count = 0;

	private GameObject _soundManager;
	public Transform[] ambientSounds = new Transform[0];

	public ParticleSystem[] finishFires = new ParticleSystem[4];

	public Transform startPoint;

	private GPG _GPG;

	/// <summary>
	/// Length of the intro camera fly-in; PauseMiddle zeroes it to skip to the countdown, and Reset
	/// leaves it at zero, so a reset race starts straight at the countdown.
	/// </summary>
	public float RaceStartTimer = 2f;
	/// <summary>
	/// Countdown length that Reset copies back into CountdownTimer.
	/// </summary>
	private float CountdownTimerStart = 3f;
	private float CountdownTimer = 3f;
	private bool raceStarted = false;

	private Vector3 finishCamInitialPos = Vector3.zero;
	private Vector3 finishCamInitialRot;
	/// <summary>
	/// Cleared when the countdown reaches zero and set again on finish or reset; it gates the brake
	/// buttons and the pause menu.
	/// </summary>
	private bool lockControl = true;
	[HideInInspector]
	public bool lockControlUI = false;
	private bool gamePause;
	private bool raceFinished = false;
	/// <summary>
	/// True only when this run earned the level's star for the first time; it chooses the star
	/// panel over the plain results panel.
	/// </summary>
	private bool raceFinishedGotStar = false;
	private bool playerStarUISound = false;

	//race results
	[HideInInspector]
	public float finishedTimeM;
	[HideInInspector]
	public float finishedTimeS;
	[HideInInspector]
	public float finishedTimeMS;

	// Use this for initialization
	void Start () {
		// The scene starts fully black; RaceCountdown fades the mask out at 0.04 alpha per frame,
		// about 25 frames.
		UIBlackMask.SetActive (true);
		Color _color = BlackMaskImg.color;
		_color.a = 1;
		BlackMaskImg.color = _color;

		introCam.enabled = true;
		finishCam.enabled = false;
		// Saved so Reset can put the finish camera back where it began.
		finishCamInitialPos = finishCam.transform.position;
		finishCamInitialRot = finishCam.transform.eulerAngles;

		UIALL_container.SetActive (true);
		UIENDRace_container.SetActive (false);
		UIGIVESTAR_container.SetActive (false);
		UIRACECONTROL_container.SetActive (false);
		UIPAUSE_container.SetActive (false);
		UIINTRO_container.SetActive (true);

		UINEWRECORD_container.SetActive (false);
		UILEVELLEADERBOARD_container.SetActive (false);

		UILevelName.text = Localizations.getTranslation(levelName);
		UILevelStarTime.text = levelStarTimeM.ToString("00")+":"+levelStarTimeS.ToString("00");
		UICoinsCollected.text = App.collectedCoins.ToString();

		// Update, Reset and the exit buttons all read this component's timer, so it must be
		// fetched here.
		_checkPointSystem = GetComponent<CheckpointSystem> ();

		CarInstantiator ();

		//get sound handler
		_soundManager = GameObject.Find ("SoundManager");
		if (!App.soundOn)
		{
			for (int i = 0; i < ambientSounds.Length; i++) {
				AudioSource _audio = ambientSounds [i].GetComponent<AudioSource> ();
				_audio.Pause ();
			}
		}

		_GPG = GetComponent<GPG> ();

		UILeaderboardDebugText.text = string.Empty;
	}

	// Update is called once per frame
	void Update () {
		if (!raceStarted) {
			RaceCountdown ();
		}

		//Timer update
		if(raceStarted && Time.timeScale > 0 && raceFinished == false){
			_checkPointSystem.UpdateTimer();
		}

		//race end coutdown
		if (timerBeforeEndUI_count > 0) {
			RaceEndCountdown ();
		}

		if (BlackMaskAppearTimer > 0) {
			BlackMaskTween ();
		}
	}

	void RaceCountdown()
	{
		// This runs each frame until raceStarted, so the fade-out goes on alongside the intro
		// fly-in.
		if (BlackMaskImg.color.a > 0) {
			Color _color = BlackMaskImg.color;
			_color.a -= 0.04f;
			BlackMaskImg.color = _color;
		} else {
			UIBlackMask.SetActive (false);
		}

		if (RaceStartTimer > 0) {
			// Dividing by timeScale turns the scaled frame time back into real time, so the intro
			// and countdown keep their length under slow motion.
			RaceStartTimer -= Time.deltaTime / Time.timeScale;
			float step = introCamSpeed * Time.deltaTime;
			Vector3 targetDir = introCamRotatePoint.transform.position - introCam.transform.position;
			introCam.transform.position = Vector3.MoveTowards (introCam.transform.position, introCamMovePoint.transform.position, step);
			// Turning is limited to step/50 radians per frame so the camera eases toward the look
			// point instead of snapping.
			Vector3 newDir = Vector3.RotateTowards(introCam.transform.forward, targetDir, step/50, 0.0f);
			introCam.transform.rotation = Quaternion.LookRotation(newDir);
		} else {
			CountdownTimer -= Time.deltaTime / Time.timeScale;
			// First countdown frame only: swaps the intro camera and panels for the race camera
			// and controls.
			if (introCam.enabled) {
				UIINTRO_container.SetActive (false);
				UIALL_container.SetActive (true);
				UIRACECONTROL_container.SetActive (true);
				mainCam.enabled = true;
				introCam.enabled = false;
			}
			if (!RedCountdownImg.enabled) {
				RedCountdownImg.enabled = true;
			}
			if (!UIRaceCountdown.enabled) {
				UIRaceCountdown.enabled = true;
			}
			if (CountdownTimer > 0) {
				// CeilToInt shows 3 for any value in (2, 3], so 2.4 reads as 3 and 0.2 as 1.
				UIRaceCountdown.text = Mathf.CeilToInt (CountdownTimer).ToString ();
				if (soundSecondTooted != Mathf.CeilToInt (CountdownTimer))
				{
					if (Mathf.CeilToInt (CountdownTimer) == 3 
						|| Mathf.CeilToInt (CountdownTimer) == 2 
						|| Mathf.CeilToInt (CountdownTimer) == 1) {
						soundSecondTooted = Mathf.CeilToInt (CountdownTimer);
						_soundManager.GetComponent<SoundManager> ().PlaySound ("StartRaceToot");
					}
				}
			}
			if (CountdownTimer < 0) {
				RedCountdownImg.enabled = false;
				// The honk plays once because it is guarded by the green light still being off.
				if (!GreenCountdownImg.enabled) {
					GreenCountdownImg.enabled = true;
					_soundManager.GetComponent<SoundManager> ().PlaySound ("StartRaceHonk");
				}
				UIRaceCountdown.text = "GO!";
			}
			// GO! stays on screen for one more second; past -1 the countdown ends and Update stops
			// calling this method.
			if (CountdownTimer < -1f) {
				UIRaceCountdown.enabled = false;
				GreenCountdownImg.enabled = false;
				raceStarted = true;
			}
			// From zero until raceStarted this block runs every frame for about one second; it
			// makes the car physical and driveable and asks SoundManager for the race theme each
			// time.
			if (CountdownTimer <= 0) {
				lockControl = false;
				_carScript.lockControl = false;
				Car.GetComponent<Rigidbody> ().isKinematic = false;
				_soundManager.GetComponent<SoundManager> ().PlayMusic ("RaceTheme1");
			}
		}
	}

	void RaceEndCountdown(){
		// Counts down in real time; with the default 8 seconds the panels appear once 3 have
		// passed.
		timerBeforeEndUI_count -= Time.deltaTime / Time.timeScale;

		// Set every frame so the finish view holds for the whole countdown.
		finishCam.enabled = true;
		mainCam.enabled = false;

		if (timerBeforeEndUI_count <= 5) {
			if (raceFinishedGotStar) {
				// playerStarUISound stops the star panel and coin sound from firing again on later
				// frames.
				if (!playerStarUISound) {
					UIGIVESTAR_container.SetActive (true);
					_soundManager.GetComponent<SoundManager> ().PlaySound ("CoinCollected");
					playerStarUISound = true;
				}
			}
			else {
				UIENDRace_container.SetActive (true);
			}
		}

		//camera tween
		float step = finishCamSpeed * Time.deltaTime;
		// The camera glides to the move point while turning to keep the stopped car in view.
		Vector3 targetDir = Car.transform.position - finishCam.transform.position;
		finishCam.transform.position = Vector3.MoveTowards (finishCam.transform.position, finishCamMovePoint.transform.position, step);
		Vector3 newDir = Vector3.RotateTowards(finishCam.transform.forward, targetDir, step/50, 0.0f);
		finishCam.transform.rotation = Quaternion.LookRotation(newDir);
	}

	/// <summary>
	/// Fades the black mask in at 0.04 alpha per frame while the timer counts down, then starts
	/// loading nextScene.
	/// </summary>
	void BlackMaskTween(){
		BlackMaskAppearTimer -= Time.deltaTime / Time.timeScale;

		if (BlackMaskImg.color.a < 1) {
			Color _color = BlackMaskImg.color;
			_color.a += 0.04f;
			BlackMaskImg.color = _color;
		}

		if (BlackMaskAppearTimer <= 0) {
			UILoading.SetActive (true);
			UIBlackMask.SetActive (false);
			// Loading begins in the same frame that the mask is hidden and the loading panel
			// shown.
			StartCoroutine (AsynchronousLoad (nextScene));
			// racesToAdsCounter is lowered by the after-race retry and the exit button; at zero or
			// below it is refilled from racesToAdsEx and an ad is shown if one is ready.
			if (App.ADSEnable && App.racesToAdsCounter <= 0) {
				App.racesToAdsCounter = App.racesToAdsEx;
				if (Advertisement.IsReady ()) {
					Advertisement.Show ();
				}
			}
		}
	}

	/// <summary>
	/// Spawns the selected car at startPoint, frozen and locked, and points the follow camera at
	/// it; the camera is built only on the first call and reused afterwards, and on later calls the
	/// old car is destroyed first.
	/// </summary>
	private void CarInstantiator()
	{
		//Destroy car if exist
		if (Car != null) {
			Destroy (Car);
		}

		//Instantiate CAR
		Car = Instantiate (Resources.Load ("Prefabs/Cars/" + App.selectedCarName, typeof(GameObject)))as GameObject;
		
		if (DynCamera == null) {
			//Instantiate CAMERA
			DynCamera = Instantiate (Resources.Load ("Prefabs/UI/DynamicCamera", typeof(GameObject)))as GameObject;
			mainCam = DynCamera.GetComponentInChildren<Camera> ();
			mainCam.enabled = false;
			DynCamera.transform.parent = transform;
			DynCamera.transform.eulerAngles = new Vector3 (0, startPoint.transform.eulerAngles.y, 0);
			DynCamera.transform.position = startPoint.position;
		}

		// Retargeting is needed on every call because the car object is new each time.
		AbstractTargetFollower _camscript = DynCamera.GetComponent<AbstractTargetFollower> ();
		_camscript.m_Target = Car.transform;

		Car.transform.parent = transform;
		Car.transform.eulerAngles = new Vector3 (0, startPoint.transform.eulerAngles.y, 0);
		Car.transform.position = startPoint.position;
		
		_carScript = Car.GetComponent<simpleCarController>();
		_carScript.startPoint = startPoint;
		_carScript.lockControl = true;
		_carScript.changeRaceType (raceType);
		// Kinematic keeps the car still until the countdown reaches zero.
		Car.GetComponent<Rigidbody> ().isKinematic = true;
	}

	/// <summary>
	/// Restarts the race in place without reloading the scene: a fresh car, the checkpoint system
	/// and timers are reset, and the finish camera and fireworks are put back; RaceStartTimer stays
	/// at zero, so the countdown starts at once with the race camera already on.
	/// </summary>
	public void Reset(){
		_soundManager.GetComponent<SoundManager> ().PlaySound ("Click");
		UIENDRace_container.SetActive (false);
		UIALL_container.SetActive (true);
		UIRACECONTROL_container.SetActive (true);

		CarInstantiator ();

		DynCamera.transform.position = startPoint.position;
		DynCamera.transform.eulerAngles = new Vector3 (0, startPoint.transform.eulerAngles.y, 0);

		_carScript = Car.GetComponent<simpleCarController>();
		_carScript.Reset ();
		_checkPointSystem.Reset ();

		raceStarted = false;
		lockControl = true;
		_carScript.lockControl = true;

		finishCam.enabled = false;
		finishCam.transform.position = finishCamInitialPos;
		finishCam.transform.rotation = Quaternion.Euler(finishCamInitialRot);
		mainCam.enabled = true;
		
		CountdownTimer = CountdownTimerStart;
		timerBeforeEndUI_count = 0f;
		
		for (int i = 0; i < finishFires.Length; i++) {
			if (finishFires[i].isPlaying){
				finishFires[i].Stop();
			}
		}
	}

	/// <summary>
	/// Pauses only the ambient audio sources; MenuButtonOn pauses the car separately.
	/// </summary>
	void PauseOn(){
		for (int i = 0; i < ambientSounds.Length; i++) {
			AudioSource _audio = ambientSounds [i].GetComponent<AudioSource> ();
			_audio.Pause ();
		}
	}

	void PauseOff(){
		for (int i = 0; i < ambientSounds.Length; i++) {
			AudioSource _audio = ambientSounds [i].GetComponent<AudioSource> ();
			_audio.Play ();
		}
	}

	public void takeCoin()
	{
		UICoinsCollected.text = App.collectedCoins.ToString ();
	}

	/// <summary>
	/// Skips the rest of the intro fly-in; the countdown begins on the next frame.
	/// </summary>
	public void PauseMiddle(){
		if (RaceStartTimer > 0) {
			RaceStartTimer = 0;
		}
	}

	/// <summary>
	/// Toggles pause; it is ignored before the countdown finishes and after the finish, since
	/// lockControl is set or raceStarted is false then.
	/// </summary>
	public void MenuButtonOn(){
		if (!lockControl && raceStarted) {
			_soundManager.GetComponent<SoundManager> ().PlaySound ("Click");
			if (!gamePause) {
				gamePause = true;
				UIPAUSE_container.SetActive (true);
				UIRACECONTROL_container.SetActive (false);
				PauseOn();
				_carScript.carPauseOn ();
			} else {
				gamePause = false;
				UIPAUSE_container.SetActive (false);
				UIRACECONTROL_container.SetActive (true);
				PauseOff();
				_carScript.carPauseOff ();
			}
		}
	}

	public void ResumeButtonDown(){
		_soundManager.GetComponent<SoundManager> ().PlaySound ("Click");
		MenuButtonOn ();
	}

	/// <summary>
	/// Restart mid-race: this run never reaches calculateAndShowRaceResults, so the elapsed time is
	/// added here in milliseconds before fading out and reloading the level; for example 1 minute
	/// 2.5 seconds adds 60000 + 2500 = 62500.
	/// </summary>
	public void RetryButtonDown(){
		if(!lockControlUI && raceStarted){
			App.totalIngameTimeS += Mathf.FloorToInt (_checkPointSystem.raceTimer_s * 1000) + Mathf.FloorToInt (_checkPointSystem.raceTimer_m * 60000);
			App.collectedCoins = 0;
			_soundManager.GetComponent<SoundManager> ().PlaySound ("Click");
			_soundManager.GetComponent<SoundManager> ().StopMusic ();
			BlackMaskAppearTimer = BlackMaskAppearTimerSTART;
			lockControlUI = true;
			UIBlackMask.SetActive (true);
			nextScene = App.selectedLevelName;

			Analytics.CustomEvent ("Restart_During_Race");
		}
	}

	/// <summary>
	/// Unlike the mid-race retry, this lowers the ad counter and adds no time, since the finished
	/// run was already recorded.
	/// </summary>
	public void RetryButtonDownAfterRace(){
		if(!lockControlUI){
			App.collectedCoins = 0;
			_soundManager.GetComponent<SoundManager> ().PlaySound ("Click");
			_soundManager.GetComponent<SoundManager> ().StopMusic ();
			BlackMaskAppearTimer = BlackMaskAppearTimerSTART;
			lockControlUI = true;
			UIBlackMask.SetActive (true);
			nextScene = App.selectedLevelName;

			Analytics.CustomEvent ("Restart_After_Race");
			App.racesToAdsCounter--;
		}
	}

	public void ExitButtonDown(string _scene){
		if(!lockControlUI){
			lockControlUI = true;
			// Time is added only if the race did not finish, because a finished race already added
			// its time in calculateAndShowRaceResults.
			if (raceFinished == false) App.totalIngameTimeS += Mathf.FloorToInt (_checkPointSystem.raceTimer_s * 1000) + Mathf.FloorToInt (_checkPointSystem.raceTimer_m * 60000);
			App.collectedCoins = 0;
			App.levelMoneyPrize = 0;
			_soundManager.GetComponent<SoundManager> ().PlaySound ("Click");
			BlackMaskAppearTimer = BlackMaskAppearTimerSTART;
			UIBlackMask.SetActive (true);
			nextScene = _scene;
			App.racesToAdsCounter--;
			SaveAndLoad.SaveGame ();
		}
	}

	/// <summary>
	/// Same as ExitButtonDown but leaves the ad counter untouched.
	/// </summary>
	public void ExitMainMenuButtonDown(string _scene){
		if(!lockControlUI){
			lockControlUI = true;
			if (raceFinished == false) App.totalIngameTimeS += Mathf.FloorToInt (_checkPointSystem.raceTimer_s * 1000) + Mathf.FloorToInt (_checkPointSystem.raceTimer_m * 60000);
			App.collectedCoins = 0;
			App.levelMoneyPrize = 0;
			_soundManager.GetComponent<SoundManager> ().PlaySound ("Click");
			BlackMaskAppearTimer = BlackMaskAppearTimerSTART;
			UIBlackMask.SetActive (true);
			nextScene = _scene;
			SaveAndLoad.SaveGame ();
		}
	}

	public void LeftButtonOn()
	{
		_carScript.LeftOn ();
	}

	public void RightButtonOn()
	{
		_carScript.RightOn ();
	}

	public void SterringButtonOff()
	{
		_carScript.SteeringOff ();
	}

	public void GasButtonOn(){
		_carScript.GasOn ();
	}
	
	public void GasButtonOff()
	{
		_carScript.GasOff ();
	}

	/// <summary>
	/// Only the brake buttons check lockControl here; steering and gas are forwarded as they are.
	/// </summary>
	public void BreakButtonOn()
	{
		if (!lockControl) {
			_carScript.BreakOn ();
		}
	}

	public void BreakButtonOff()
	{
		if (!lockControl) {
			_carScript.BreakOff ();
		}
	}

	public void showFinishResults(){
		_soundManager.GetComponent<SoundManager> ().PlaySound ("Click");
		UIGIVESTAR_container.SetActive (false);
		UIENDRace_container.SetActive (true);
	}

	/// <summary>
	/// The value is the finish time in milliseconds, passed to GPG together with the debug text.
	/// </summary>
	public void sendScoreGoogle(int _v){
		_GPG.sendRecord (_v, UILeaderboardDebugText);
	}

	/// <summary>
	/// Stops the car by zeroing throttle and braking hard and starts the finish-camera countdown;
	/// the finished time fields must be stored before scoring because calculateAndShowRaceResults
	/// reads them.
	/// </summary>
	public void finishRace(float _raceTimeM, float _raceTimeS, float _raceTimeMS){
		raceFinished = true;
		lockControl = true;
		_carScript.lockControl = true;
		_carScript.dir.z = 0f;
		_carScript.braking = true;
		_carScript.brakeTorque = 20000f;
		timerBeforeEndUI_count = timerBeforeEndUI;

		finishedTimeM = _raceTimeM;
		finishedTimeS = _raceTimeS;
		finishedTimeMS = _raceTimeMS;

		UIALL_container.SetActive (false);
		UIRACECONTROL_container.SetActive (false);

		for (int i = 0; i < finishFires.Length; i++) {
			if (!finishFires[i].isPlaying){
				finishFires[i].Play();
			}
		}
		_soundManager.GetComponent<SoundManager> ().PlaySound ("FireworkShot");

		calculateAndShowRaceResults (_raceTimeM, _raceTimeS, _raceTimeMS);
		SaveAndLoad.SaveGame ();
	}

	/// <summary>
	/// Awards completion, star, money and record for the level at index App.selectedLevel - 1; for
	/// example a star time of 1:30 is 90 s, a finish of 1:30.900 counts as 90 because milliseconds
	/// are dropped, so the bonus applies, and a prize of 100 with multiplier 0.5 plus 12 coins
	/// totals 50 + 100 + 12 = 162.
	/// </summary>
	void calculateAndShowRaceResults(float _raceTimeM, float _raceTimeS, float _raceTimeMS){
		int _moneyEarned = 0; //with bonus

		//Mark level as done earlier
		int _levelIndex = App.selectedLevel - 1;
		// completedLevels counts each level only once.
		if (!App.completedLevel [_levelIndex]) {
			App.completedLevels++;
			App.completedLevel [_levelIndex] = true;
		}

		float _timeStar = levelStarTimeS + levelStarTimeM * 60;
		float _timeFinished = _raceTimeS + _raceTimeM * 60;

		UIStarTimeBonusPrize.text = "0";

		// Stars are granted only on the first qualifying run; later runs under the star time still
		// get the bonus money.
		if(!App.gotStarForLevel[_levelIndex] && _timeFinished <= _timeStar){
			App.ownedStars += App.starsForLevel[_levelIndex];
			//count earned stars for level
			App.gotStarForLevel [_levelIndex] = true;
			raceFinishedGotStar = true;

			//calculate bonus money
			_moneyEarned += Mathf.FloorToInt(App.levelMoneyPrize * App.starTimeBonusMultiplier);
			UIStarTimeBonusPrize.text = Mathf.FloorToInt(App.levelMoneyPrize * App.starTimeBonusMultiplier).ToString();
		}
		else if(_timeFinished <= _timeStar){
			//you get money for beating star time
			_moneyEarned += Mathf.FloorToInt(App.levelMoneyPrize * App.starTimeBonusMultiplier);
			UIStarTimeBonusPrize.text = Mathf.FloorToInt(App.levelMoneyPrize * App.starTimeBonusMultiplier).ToString();
		}

		_moneyEarned += App.levelMoneyPrize + App.collectedCoins;

		UIMoneyPrize.text = App.levelMoneyPrize.ToString ();
		UICoinsPrize.text = App.collectedCoins.ToString ();
		UITotalMoneyPrize.text = _moneyEarned.ToString ();

		UIFinishedStarTime.text = levelStarTimeM.ToString("00")+":"+levelStarTimeS.ToString("00") + "." + "000";
		UIFinishedTime.text = _raceTimeM.ToString("00")+":"+ Mathf.FloorToInt(_raceTimeS).ToString("D2")+"."+_raceTimeMS.ToString("000");

		//get time in milisecods
		int _miliS = int.Parse(finishedTimeMS.ToString("000"));
		int _ss = int.Parse(Mathf.FloorToInt(finishedTimeS).ToString("D2"));
		int _mm = int.Parse(finishedTimeM.ToString("00"));
		int _miliTime = _miliS + _ss * 1000 + _mm * 60000;

		UILeaderboardDebugText.text = string.Empty;
		if (Social.localUser.authenticated)
		{
			UILEVELLEADERBOARD_container.SetActive (true);
			sendScoreGoogle (_miliTime);
		}

		// Zero marks a level with no record yet; otherwise only a lower time replaces it.
		if (App.localLevelRecord [_levelIndex] == 0 ||
			App.localLevelRecord [_levelIndex] > _miliTime) {
			App.localLevelRecord [_levelIndex] = _miliTime;
			UINEWRECORD_container.SetActive(true);
		}

		//save local stats (track your total in-game time)
		App.totalIngameTimeS += _miliTime;
		App.racesFinishedS++;

		//save local money stats
		App.ownedMoney += _moneyEarned;
		App.totalCoinsEarnedS += _moneyEarned;
		// Coins are cleared after being added to the money so they are not counted again.
		App.collectedCoins = 0;

		if (Social.localUser.authenticated)
		{
			_GPG.AddAchievementInc ("ACHIEVEMENT_ID_MASTER_OF_RACES", _moneyEarned);
		}

		checkAchievements ();

		Analytics.CustomEvent("Level_complete", new Dictionary<string, object>
        {
            { "Level", levelName },
            { "Car", App.selectedCarName },
        });
	}

	/// <summary>
	/// For each cup not yet claimed, counts completed or starred levels in its range of five and
	/// sets the flag when all five qualify; a champion flag is set at 15 owned stars, and the
	/// service is told only when the user is signed in.
	/// </summary>
	void checkAchievements(){
		//Achiv_completeAutumnCup
		if(!App.Achiv_completeAutumnCup){
			int _levelCounter = 0;
			// Each cup counts a fixed range of five level indices: 0-4, 5-9 and 10-14.
			for(int i = 0; i < 5; i++){
				if(App.completedLevel[i]){
					_levelCounter++;
				}
			}

			if(_levelCounter == 5){
				App.Achiv_completeAutumnCup = true;
				if (Social.localUser.authenticated)
				{
					_GPG.AddAchievement ("ACHIEVEMENT_ID_COMPLETED_AUTUMN_CUP");
				}
			}
		}

		//Achiv_completeStarAutumnCup
		if(!App.Achiv_completeStarAutumnCup){
			int _levelCounter = 0;
			for(int i = 0; i < 5; i++){
				if(App.gotStarForLevel[i]){
					_levelCounter++;
				}
			}
			
			if(_levelCounter == 5){
				App.Achiv_completeStarAutumnCup = true;
				if (Social.localUser.authenticated)
				{
					_GPG.AddAchievement ("ACHIEVEMENT_ID_ALL_AUTUMN_CUP_STARS");
				}
			}
		}

		//Achiv_completeDesertCup
		if(!App.Achiv_completeDesertCup){
			int _levelCounter = 0;
			for(int i = 5; i < 10; i++){
				if(App.completedLevel[i]){
					_levelCounter++;
				}
			}
			
			if(_levelCounter == 5){
				App.Achiv_completeDesertCup = true;
				if (Social.localUser.authenticated)
				{
					_GPG.AddAchievement ("ACHIEVEMENT_ID_COMPLETED_DESERT_CUP");
				}
			}
		}

		//Achiv_completeStarDesertCup
		if(!App.Achiv_completeStarDesertCup){
			int _levelCounter = 0;
			for(int i = 5; i < 10; i++){
				if(App.gotStarForLevel[i]){
					_levelCounter++;
				}
			}
			
			if(_levelCounter == 5){
				App.Achiv_completeStarDesertCup = true;
				if (Social.localUser.authenticated)
				{
					_GPG.AddAchievement ("ACHIEVEMENT_ID_ALL_DESERT_CUP_STARS");
				}
			}
		}

		//Achiv_completeWinterCup
		if(!App.Achiv_completeWinterCup){
			int _levelCounter = 0;
			for(int i = 10; i < 15; i++){
				if(App.completedLevel[i]){
					_levelCounter++;
				}
			}
			
			if(_levelCounter == 5){
				App.Achiv_completeWinterCup = true;
				if (Social.localUser.authenticated)
				{
					_GPG.AddAchievement ("ACHIEVEMENT_ID_COMPLETED_ARCTIC_CUP");
				}
			}
		}

		//Achiv_completeStarWinterCup
		if(!App.Achiv_completeStarWinterCup){
			int _levelCounter = 0;
			for(int i = 10; i < 15; i++){
				if(App.gotStarForLevel[i]){
					_levelCounter++;
				}
			}
			
			if(_levelCounter == 5){
				App.Achiv_completeStarWinterCup = true;
				if (Social.localUser.authenticated)
				{
					_GPG.AddAchievement ("ACHIEVEMENT_ID_ALL_ARCTIC_CUP_STARS");
				}
			}
		}

		//Achiv_champion
		if(!App.Achiv_champion){
			if(App.ownedStars >= 15){
				App.Achiv_champion = true;
				Analytics.CustomEvent ("Became_A_Champion");
				if (Social.localUser.authenticated)
				{
					_GPG.AddAchievement ("ACHIEVEMENT_ID_YOU_ARE_CHAMPION");
				}
			}
		}
	}

	public void facebookShareBtn(){
		if(FB.IsInitialized){
			// If the SDK is not ready it is initialized with this method as the callback, so the
			// share runs again afterwards.
			string _title = Localizations.getTranslation("I Set New Record In Hill Riders Off-road!");
			string _text = "Can you beat " + finishedTimeM.ToString("00") + ":" + Mathf.FloorToInt (finishedTimeS).ToString("D2") + "." + finishedTimeMS.ToString("000") + " On " + Localizations.getTranslation(levelName) + " Race Track?";

			// The integer Range excludes its upper bound, so this picks 1 to 6 and every case sets
			// a picture.
			int _randomPic = Random.Range(1,7);
			System.Uri link = new System.Uri("https://play.google.com/store/apps/details?id=com.example.racinggame");
			System.Uri picture = new System.Uri("https://images.example/share1.jpg");
			switch(_randomPic){
			case 1:
				picture = new System.Uri("https://images.example/share1.jpg");
				break;
			case 2:
				picture = new System.Uri("https://images.example/share2.jpg");
				break;
			case 3:
				picture = new System.Uri("https://images.example/share3.jpg");
				break;
			case 4:
				picture = new System.Uri("https://images.example/share4.jpg");
				break;
			case 5:
				picture = new System.Uri("https://images.example/share5.jpg");
				break;
			case 6:
				picture = new System.Uri("https://images.example/share6.jpg");
				break;
			}

			FB.ShareLink (link, _title, _text, picture); 
		}else{
			FB.Init (facebookShareBtn);
		}
	}

	IEnumerator AsynchronousLoad (string scene)
	{
		// The first yield lets the loading panel draw before loading starts; with activation off,
		// Unity holds progress at 0.9 until allowSceneActivation is set, so the check below
		// switches the scene in once loading is done.
		yield return null;
		AsyncOperation ao = SceneManager.LoadSceneAsync (scene);
		ao.allowSceneActivation = false;

		while (!ao.isDone)
		{
			// Loading completed
			if (ao.progress == 0.9f)
			{
				ao.allowSceneActivation = true;
			}
			yield return null;
		}
	}
}
