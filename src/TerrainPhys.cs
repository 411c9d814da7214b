/*
 * A trigger zone that changes the car's handling while the player's collision collider is inside
 * it. On entry it finds the car's controller once, by the "Car" tag, and passes in its friction,
 * speed factors and surface type. On exit it calls changeRoadOut.
 */
using UnityEngine;

public class TerrainPhys : MonoBehaviour {
	
	simpleCarController _CarController;
	public float minusForwardFrictionFactor = 1;
	public float minusSidewaysFrictionFactor = 0.5f;
	public float minusMaxSpeedFactor = 5;
	public string type = "mud";
	
	private void OnTriggerEnter(Collider collider){
		if(!collider.CompareTag ("PlayerCollision")){ return; }
	
		if(_CarController == null){ 
			_CarController = GameObject.FindGameObjectWithTag("Car").GetComponent<simpleCarController>();
		}
		_CarController.changeRoadIn(minusForwardFrictionFactor, minusSidewaysFrictionFactor, minusMaxSpeedFactor, type);
	}
	
	/// <summary>
	/// Relies on the controller cached by an earlier OnTriggerEnter.
	/// </summary>
	private void OnTriggerExit(Collider collider){
		if(!collider.CompareTag ("PlayerCollision")){ return; }
		_CarController.changeRoadOut();
	}
}
