/*
 * Keeps one persistent object that counts down the shared ad cooldown in real seconds, then clears
 * the garage-ad flag, rearms the timer and destroys itself.
 */
using UnityEngine;

public class ADStimer : MonoBehaviour {

	private static ADStimer _instance = null;
	
	void Awake(){
		if (_instance != null && _instance != this) {
			Destroy(this);
			return;
		}
		 
		_instance = this;
		 
		DontDestroyOnLoad(this);
	}


	// Update is called once per frame
	void Update () {
		if (App.adsCulldownTimer_curr > 0.0f) {
					// Dividing by timeScale cancels time scaling, so slow motion does not stretch
					// the cooldown.
					App.adsCulldownTimer_curr -= 1.0f * Time.deltaTime / Time.timeScale;
		} else {
					App.adsGarageShown = false;
					App.adsCulldownTimer_curr = App.adsCulldownTimer;
					Destroy (this.gameObject);
				}
	}
}
