/*
 * Runs a level-select menu. Start marks each cup locked or unlocked from the star count, then
 * Update flies an intro camera toward a target point and fades out a black mask. When that
 * finishes, Update shows either the cup list or a one-time champion panel. Button handlers switch
 * between cup panels and show each level's lock state, star and best time. Picking a level or
 * going back to the main menu turns off input, fades the mask in, and when its timer runs out
 * starts an asynchronous scene load. State is shared through static App fields and the
 * controlEnabled flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class LevelSelect : MonoBehaviour {
public GameObject UIUpper;
public GameObject UILoading;
public GameObject UIBlackMask;
public GameObject UIAllCupSeries;
public GameObject UIAutumnCupCourses;
public GameObject UIDesertCupCourses;
public GameObject UIWinterCupCourses;
public GameObject UIChampion;
public Text UIMoneyText;
public Text UIStarsText;
/// <summary>
/// Indexed by cup position, in step with UIOpenedCups and App.needStarsForCup.
/// </summary>
public Text[] UINeedStarsText = new Text[6];
/// <summary>
/// Indexed by global level number (cup offset plus position in cup), not by position within a cup.
/// </summary>
public Text[] UILevelPrizeMoneyText = new Text[6];
public Image BlackMaskImg;
/// <summary>
/// Open and closed star images are also indexed by global level number and cross-faded by alpha in
/// LevelsOpenClose.
/// </summary>
public Image[] UILevelStarOpen = new Image[3];
public Image[] UILevelStarClosed = new Image[3];
/// <summary>
/// Seconds the fade-in lasts before the scene load begins; copied into BlackMaskAppearTimer by
/// loadLevel and backToMainMenu.
/// </summary>
public float BlackMaskAppearTimerSTART = 2.0f;
string nextScene = string.Empty;
/// <summary>
/// While positive, Update calls BlackMaskTween each frame, so zero means no exit fade is running.
/// </summary>
float BlackMaskAppearTimer = 0;
public Camera introCam;
public Transform introCamMovePoint;
public float introCamSpeed;
/// <summary>
/// While positive, Update calls MoveCam each frame.
/// </summary>
public float introCamTimer = 3.0f;
public GameObject[] UIOpenedCups = new GameObject[6];
public GameObject[] UIClosedCups = new GameObject[6];
public Text[] UICupOwnStars = new Text[3];
public GameObject[] UIAutumnOpenedLevels = new GameObject[3];
public GameObject[] UIAutumnClosedLevels = new GameObject[3];
public GameObject[] UIAutumnRecordLevels = new GameObject[3];
public GameObject[] UIDesertOpenedLevels = new GameObject[3];
public GameObject[] UIDesertClosedLevels = new GameObject[3];
public GameObject[] UIDesertRecordLevels = new GameObject[3];
public GameObject[] UIWinterOpenedLevels = new GameObject[3];
public GameObject[] UIWinterClosedLevels = new GameObject[3];
public GameObject[] UIWinterRecordLevels = new GameObject[3];

/// <summary>
/// Cleared by loadLevel and backToMainMenu so further clicks during the fade can't reset the timer
/// or change nextScene. Nothing in this class sets it back to true.
/// </summary>
bool controlEnabled = true;
GameObject _soundManager;

void Start() {

	sortCups();
	UIMoneyText.text = App.ownedMoney.ToString();
	UIStarsText.text = App.ownedStars.ToString() + "/" + App.allStars.ToString();
	// The mask starts visible so MoveCam can fade it out during the camera fly.
	UIBlackMask.SetActive(true);
	UIAllCupSeries.SetActive(false);
	UIAutumnCupCourses.SetActive(false);
	UIDesertCupCourses.SetActive(false);
	UIWinterCupCourses.SetActive(false);
	// Found by name, and every handler calls GetComponent on it, so the scene must contain an
	// object named SoundManager.
	_soundManager = GameObject.Find("SoundManager");
	_soundManager.GetComponent<SoundManager>().PlayMusic("MainMenu");
	SaveAndLoad.SaveGame();
}

void Update() {
	if (introCamTimer > 0) {
		MoveCam();
	}

	if (BlackMaskAppearTimer > 0) {
		BlackMaskTween();
	}
}

void sortCups() {
	for (int i = 0; i < UIOpenedCups.Length; i++) {
		// A cup unlocks when owned stars reach its threshold, or when openAllMONETIZATION is set.
		if (App.ownedStars >= App.needStarsForCup[i] || App.openAllMONETIZATION) {
			UIOpenedCups[i].SetActive(true);
			UIClosedCups[i].SetActive(false);

			int starCnt = 0;
			// Only cup positions 0 to 2 get a star count; other unlocked cups leave their text
			// unchanged.
			switch (i) {
				case 0:
					for (int j = 0; j < UIAutumnOpenedLevels.Length; j++) {
						if (App.gotStarForLevel[j]) starCnt++;
					}
					UICupOwnStars[i].text = starCnt + "/" + UIAutumnOpenedLevels.Length;
					break;

				case 1:
					for (int j = 0; j < UIDesertOpenedLevels.Length; j++) {
						// Global level index is the position in the cup plus the sizes of earlier
						// cups. With 3 autumn levels, desert j = 1 reads index 4.
						if (App.gotStarForLevel[j + UIAutumnOpenedLevels.Length]) starCnt++;
					}
					UICupOwnStars[i].text = starCnt + "/" + UIDesertOpenedLevels.Length;
					break;

				case 2:
					for (int j = 0; j < UIWinterOpenedLevels.Length; j++) {
						if (App.gotStarForLevel[j + UIAutumnOpenedLevels.Length + UIDesertOpenedLevels.Length]) starCnt++;
					}
					UICupOwnStars[i].text = starCnt + "/" + UIWinterOpenedLevels.Length;
					break;

				default:
					break;
			}
		} else {
			UIOpenedCups[i].SetActive(false);
			UIClosedCups[i].SetActive(true);
			UINeedStarsText[i].text = App.needStarsForCup[i].ToString();
		}
	}
}

void MoveCam() {
	// camera fly
	introCamTimer -= Time.deltaTime / Time.timeScale;
	if (introCamSpeed > 0.05) {
		// Speed drops by 0.8 per real second until it is 0.05 or less, so the camera slows as it
		// approaches.
		introCamSpeed -= 0.8f * Time.deltaTime / Time.timeScale;
	}

	if (BlackMaskImg.color.a > 0) {
		Color blackMaskImgColor = BlackMaskImg.color;
		// The fade is per frame rather than per second, so a fully opaque mask clears after 25
		// frames.
		blackMaskImgColor.a -= 0.04f;
		BlackMaskImg.color = blackMaskImgColor;
	} else {
		UIBlackMask.SetActive(false);
	}

	// Runs only once, because Update stops calling MoveCam after the timer crosses zero. This also
	// ends the camera movement and mask fade.
	if (introCamTimer <= 0) {
		// The champion panel shows once, and the saved flag stops it from showing again. The cup
		// list then stays hidden until backToCups.
		if (App.Achiv_champion && !App.Achiv_champion_cupShowed) {
			_soundManager.GetComponent<SoundManager>().PlaySound("CoinCollected");
			UIChampion.SetActive(true);
			App.Achiv_champion_cupShowed = true;
			SaveAndLoad.SaveGame();
		} else {
			UIChampion.SetActive(false);
			UIAllCupSeries.SetActive(true);
		}
	}

	// Uses scaled time, unlike the countdown, so the camera's movement follows timeScale.
	float step = introCamSpeed * Time.deltaTime;
	introCam.transform.position = Vector3.MoveTowards(introCam.transform.position, introCamMovePoint.transform.position, step);
}

void BlackMaskTween() {
	// Counts down in roughly real seconds, as in MoveCam.
	BlackMaskAppearTimer -= Time.deltaTime / Time.timeScale;
	if (BlackMaskImg.color.a < 1) {
		Color blackMaskImgColor = BlackMaskImg.color;
		blackMaskImgColor.a += 0.04f;
		BlackMaskImg.color = blackMaskImgColor;
	}

	// Update only calls this while the timer is positive, so the load coroutine starts once.
	if (BlackMaskAppearTimer <= 0) {
		UILoading.SetActive(true);
		UIUpper.SetActive(false);
		UIBlackMask.SetActive(false);
		UIAutumnCupCourses.SetActive(false);
		UIDesertCupCourses.SetActive(false);
		UIWinterCupCourses.SetActive(false);

		// nextScene is "Garage" from loadLevel or the caller's scene from backToMainMenu.
		StartCoroutine(AsynchronousLoad(nextScene));
	}
}

/// <summary>
/// An unknown cup name only plays the click sound.
/// </summary>
public void ChoseCup(string _cup) {
	if (controlEnabled) {
		_soundManager.GetComponent<SoundManager>().PlaySound("Click");
		switch (_cup) {
		case "AutumnCup":
			UIAllCupSeries.SetActive(false);
			UIAutumnCupCourses.SetActive(true);
			LevelsOpenClose(0, UIAutumnOpenedLevels, UIAutumnClosedLevels, UIAutumnRecordLevels);
			break;

		case "DesertCup":
			UIAllCupSeries.SetActive(false);
			UIDesertCupCourses.SetActive(true);
			LevelsOpenClose(UIAutumnOpenedLevels.Length, UIDesertOpenedLevels, UIDesertClosedLevels, UIDesertRecordLevels);
			break;

		case "WinterCup":
			UIAllCupSeries.SetActive(false);
			UIWinterCupCourses.SetActive(true);
			LevelsOpenClose(UIAutumnOpenedLevels.Length + UIDesertOpenedLevels.Length, UIWinterOpenedLevels, UIWinterClosedLevels, UIWinterRecordLevels);
			break;

		default:
			break;
		}
	}
}

/// <summary>
/// Stores the chosen level in App for the next scene, which is always Garage. The level name maps
/// to a 1-based selectedLevel and a 0-based prize index. An unknown name still starts the fade and
/// load but leaves both values unchanged.
/// </summary>
public void loadLevel(string _lvl) {
	if (controlEnabled) {
		controlEnabled = false;
		BlackMaskAppearTimer = BlackMaskAppearTimerSTART;
		UIBlackMask.SetActive(true);
		App.selectedLevelName = _lvl;
		nextScene = "Garage";
		_soundManager.GetComponent<SoundManager>().PlaySound("Click");
		switch (_lvl) {
		case "Autumn1":
			App.levelMoneyPrize = App.prizeMoneyForLevel[0];

			App.selectedLevel = 1;
			break;

		case "Autumn2":
			App.levelMoneyPrize = App.prizeMoneyForLevel[1];
			App.selectedLevel = 2;
			break;

		case "Autumn3":
			App.levelMoneyPrize = App.prizeMoneyForLevel[2];
			App.selectedLevel = 3;
			break;

		case "Autumn4":
			App.levelMoneyPrize = App.prizeMoneyForLevel[3];
			App.selectedLevel = 4;
			break;

		case "Autumn5":
			App.levelMoneyPrize = App.prizeMoneyForLevel[4];
			App.selectedLevel = 5;
			break;

		case "Desert1":
			App.levelMoneyPrize = App.prizeMoneyForLevel[5];
			App.selectedLevel = 6;
			break;

		case "Desert2":
			App.levelMoneyPrize = App.prizeMoneyForLevel[6];
			App.selectedLevel = 7;
			break;

		case "Desert3":
			App.levelMoneyPrize = App.prizeMoneyForLevel[7];
			App.selectedLevel = 8;
			break;

		case "Desert4":
			App.levelMoneyPrize = App.prizeMoneyForLevel[8];
			App.selectedLevel = 9;
			break;

		case "Desert5":
			App.levelMoneyPrize = App.prizeMoneyForLevel[9];
			App.selectedLevel = 10;
			break;

		case "Winter1":
			App.levelMoneyPrize = App.prizeMoneyForLevel[10];
			App.selectedLevel = 11;
			break;

		case "Winter2":
			App.levelMoneyPrize = App.prizeMoneyForLevel[11];
			App.selectedLevel = 12;
			break;

		case "Winter3":
			App.levelMoneyPrize = App.prizeMoneyForLevel[12];
			App.selectedLevel = 13;
			break;

		case "Winter4":
			App.levelMoneyPrize = App.prizeMoneyForLevel[13];
			App.selectedLevel = 14;
			break;

		case "Winter5":
			App.levelMoneyPrize = App.prizeMoneyForLevel[14];
			App.selectedLevel = 15;
			break;
		}
	}
}

/// <summary>
/// _startLevelNumber is the global index of the cup's first level. Example: desert starts at 3, so
/// i = 1 gives num 4, which opens only if completedLevel[3] is set.
/// </summary>
void LevelsOpenClose(int _startLevelNumber, GameObject[] _UIOpenedLevels, GameObject[] _UIClosedLevels, GameObject[] _UIRecordLevels) {
	for (int i = 0; i < _UIOpenedLevels.Length; i++) {
		int num = i + _startLevelNumber;

		if (i == 0 || App.openAllMONETIZATION) {
			UILevelPrizeMoneyText[num].text = App.prizeMoneyForLevel[num].ToString();
			_UIOpenedLevels[i].SetActive(true);
			_UIClosedLevels[i].SetActive(false);
		} else {
			if (App.completedLevel[num - 1]) {
				UILevelPrizeMoneyText[num].text = App.prizeMoneyForLevel[num].ToString();
				_UIOpenedLevels[i].SetActive(true);
				_UIClosedLevels[i].SetActive(false);
			} else {
				_UIOpenedLevels[i].SetActive(false);
				_UIClosedLevels[i].SetActive(true);
			}
		}

		// Exactly one of the two star images is made visible: open if the star was earned, closed
		// otherwise.
		Color colorOpen = UILevelStarOpen[num].color;
		Color colorClosed = UILevelStarClosed[num].color;
		colorOpen.a = 0;
		colorClosed.a = 1;
		if (App.gotStarForLevel[num]) {
			colorOpen.a = 1;
			colorClosed.a = 0;
		}
		UILevelStarOpen[num].color = colorOpen;
		UILevelStarClosed[num].color = colorClosed;

		// A record of zero means the level has no stored time, so the record panel is hidden.
		if (App.localLevelRecord[num] != 0) {
			_UIRecordLevels[i].SetActive(true);
			int value = App.localLevelRecord[num];
			// Records are stored as whole milliseconds. Example: 83456 gives 1 minute, 23 seconds
			// and 456 milliseconds, shown as "1:23.456".
			int min = value / 60000;
			value -= min * 60000;
			int sec = value / 1000;
			value -= sec * 1000;
			int msec = value;
			// Seconds are padded to two digits and milliseconds to three, while minutes are not
			// padded.
			_UIRecordLevels[i].GetComponentInChildren<Text>().text = min + ":" + sec.ToString("D2") + "." + msec.ToString("000");
		} else {
			_UIRecordLevels[i].SetActive(false);
		}
	}
}

IEnumerator AsynchronousLoad(string scene) {
	// Waits one frame so the loading UI turned on in BlackMaskTween can render before the load
	// begins.
	yield return null;

	AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
	// With activation held back, Unity stops progress at 0.9 and finishes the load only once
	// activation is allowed.
	ao.allowSceneActivation = false;

	while (!ao.isDone) {
		if (ao.progress == 0.9f) {
			ao.allowSceneActivation = true;
		}

		yield return null;
	}
}

/// <summary>
/// Unlike the other exits, this leaves controlEnabled set, so the menu stays usable.
/// </summary>
public void backToCups() {
	if (controlEnabled) {
		UIAllCupSeries.SetActive(true);
		UIChampion.SetActive(false);
		UIAutumnCupCourses.SetActive(false);
		UIDesertCupCourses.SetActive(false);
		UIWinterCupCourses.SetActive(false);
		_soundManager.GetComponent<SoundManager>().PlaySound("Click");
	}
}

/// <summary>
/// Uses the same fade-then-load path as loadLevel, but with the caller's scene name.
/// </summary>
public void backToMainMenu(string _scene) {
	if (controlEnabled) {
		controlEnabled = false;
		UIAllCupSeries.SetActive(false);
		UIAutumnCupCourses.SetActive(false);
		UIDesertCupCourses.SetActive(false);
		UIWinterCupCourses.SetActive(false);
		BlackMaskAppearTimer = BlackMaskAppearTimerSTART;
		UIBlackMask.SetActive(true);
		nextScene = _scene;
		_soundManager.GetComponent<SoundManager>().PlaySound("Click");
	}
}
}
