using UnityEngine;

/// <summary>
/// Keeps this object 25 units above the player's car, moving it only once the race countdown has
/// reached zero.
/// </summary>
public class ParticlesAfterCar : MonoBehaviour {
	
	private GameObject _gameScript;
	private gameScript _script;
	
	private void Start () {
		_gameScript = GameObject.Find("_gameScript");
		_script = _gameScript.GetComponent<gameScript>();
	}
	
	// Update is called once per frame
	private void Update () {
		if(_script.RaceStartTimer<=0){ //to avoid bug where explosions was happening on start in top corner of the screen
			Vector3 particlePos = _script.Car.transform.position;
			particlePos.y+=25;
			transform.position = particlePos;
		}
	}
}
