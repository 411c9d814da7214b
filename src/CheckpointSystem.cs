/*
 * Times a race and counts laps from the trigger flags of its CheckPoint objects, which must be
 * passed in index order. UpdateTimer is public and does not run by itself. Each call consumes
 * triggers, starts a new lap when needed and advances the clocks. After the last lap, NewLap hands
 * the time to gameScript.finishRace. Reset restores counters and flags for a restart.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(gameScript))]
public class CheckpointSystem : MonoBehaviour {

	public enum LapDirection {Forward, Backwards}
	public LapDirection lapDir;

	private int checkPointNum = 0;
	private int lapNum = 1;
	public int lapTotal = 3;

	private float raceTimer_ms = 0.000f;
	[HideInInspector]
	public float raceTimer_s = 0.0f;
	[HideInInspector]
	public float raceTimer_m = 0.0f;

	private float prevLapTime_ms = 0.000f;
	private float prevLapTime_s = 0.0f;
	private float prevLapTime_m = 0.0f;

	public Text UITimer;
	public Text UIBestTime;
	public Text UILapNum;

	public CheckPoint[] CheckPoints;

	private gameScript _gameScript;
	
	private GameObject _soundManager;
	
	void Start()
	{
		_gameScript = this.GetComponent<gameScript>();
		this.UIBestTime.text = this._gameScript.levelStarTimeM.ToString ("00") + ":" + this._gameScript.levelStarTimeS.ToString ("00") + ".000";
		this.UITimer.text = "00:00.000";
		this.UILapNum.text = lapNum + "/" + lapTotal;
		// Element 0 keeps index 0. With 4 checkpoints, elements 1, 2 and 3 get indexes 1, 2, 3
		// going forward or 3, 2, 1 going backwards.
		int idx = 1;
		if (lapDir == LapDirection.Forward) {
			idx = 1;
		} else {
			idx = (CheckPoints.Length - 1);
		}
		
		for (int i=1; i < CheckPoints.Length; i++) {
			CheckPoints [i].index = idx;
			if (lapDir == LapDirection.Forward) {
				idx++;
			} else {
				idx--;
			}
		}
		
		_soundManager = GameObject.Find ("SoundManager");
	}

	public void UpdateTimer()
	{ 
		
		for (int i = 0; i < CheckPoints.Length; i++) {
			// checkPointNum goes from 0 to 1 at element 0, then up once for each index in order,
			// so it equals Length only after every checkpoint is passed. A finish point ends the
			// lap whenever triggered. The new lap expects index 1 next.
			if ((CheckPoints [i].isStart && CheckPoints [i].isTriggered && checkPointNum == CheckPoints.Length) 
				|| (CheckPoints [i].isFinish && CheckPoints [i].isTriggered)) 
			{
				CheckPoints [i].isTriggered = false;
				checkPointNum = 1;
				this.NewLap ();
			}
			// A checkpoint counts only when its index is the one expected next and it has not
			// counted this lap. An out-of-order hit stays triggered until the player leaves.
			if (CheckPoints [i].isTriggered && !CheckPoints [i].isLaped && CheckPoints [i].index == checkPointNum) 
			{
				CheckPoints [i].isTriggered = false;
				CheckPoints [i].isLaped = true;
				checkPointNum++;
			}
		}
		
		// Milliseconds and seconds build up separately from the same unscaled delta. Milliseconds
		// wrap at 1000, seconds at 60 into minutes, and minutes at 60.
		raceTimer_ms += Time.deltaTime * 1000 / Time.timeScale;
		if (raceTimer_ms >= 1000) {
			raceTimer_ms = 0.000f;
		}
		
		raceTimer_s += Time.deltaTime / Time.timeScale;
		if (raceTimer_s >= 60) {
			raceTimer_s = 0;
			raceTimer_m++;
			if (raceTimer_m >= 60) {
				raceTimer_m = 0;
			}
		}
		
		// The previous-lap clock advances the same way and is zeroed only by Reset.
		prevLapTime_ms += Time.deltaTime * 1000 / Time.timeScale;
		if (prevLapTime_ms >= 1000) {
			prevLapTime_ms = 0.000f;
		}
		
		prevLapTime_s += Time.deltaTime / Time.timeScale;
		if (prevLapTime_s >= 60) {
			prevLapTime_s = 0;
			prevLapTime_m++;
			if (prevLapTime_m >= 60) {
				prevLapTime_m = 0;
			}
		}
		
		// Example: 1 minute, 5.7 s and 700.4 ms display as 01:05.700.
		UITimer.text = raceTimer_m.ToString("00") + ":" + (Mathf.FloorToInt(raceTimer_s)).ToString("D2") + "." + raceTimer_ms.ToString("000");
		
	}

	/// <summary>
	/// lapNum is the lap now being driven. With lapTotal 3, the race ends when lapNum reaches 4.
	/// Otherwise the isLaped flags are cleared so each checkpoint can count again.
	/// </summary>
	private void NewLap()
	{
		
		lapNum++;
		if (lapNum > lapTotal) {
			this._gameScript.finishRace(raceTimer_m,raceTimer_s,raceTimer_ms);
		} else {
				_soundManager.GetComponent<SoundManager> ().PlaySound ("StartRaceToot");
				this.UILapNum.text = (lapNum + "/" + lapTotal);
				for (int i = 0; i < CheckPoints.Length; i++) {
					CheckPoints [i].isLaped = false;
				}
			}
	}

	public void Reset()
	{
		
		checkPointNum = 0;
		for (int i = 0; i < CheckPoints.Length; i++) {
			CheckPoints [i].isLaped = false;
		}
		lapNum = 1;
		
		UITimer.text = "00:00.000";
		UILapNum.text = lapNum + "/" + lapTotal;
		
		raceTimer_ms = 0.000f;
		raceTimer_s = 0.0f;
		raceTimer_m = 0.0f;
		
		prevLapTime_ms = 0.000f;
		prevLapTime_s = 0.0f;
		prevLapTime_m = 0.0f;
	}

}
