/*
 * Records whether the player's collision trigger is inside this checkpoint. CheckpointSystem reads
 * and clears isTriggered and isLaped, and assigns index at start.
 */
using System;
using UnityEngine;

public class CheckPoint : MonoBehaviour {

	public Boolean isStart = false;
	public Boolean isFinish = false;
	public Boolean isTriggered = false;
	public Boolean isLaped = false;
	public int index = 0;

	void OnTriggerEnter (Collider collider)
	{
		if (!collider.CompareTag ("PlayerCollision")) {
			return;
		}

		if (!this.isTriggered) {
			this.isTriggered = true;
		}
	}

	void OnTriggerExit (Collider collider)
	{
		if (!collider.CompareTag ("PlayerCollision")) {
			return;
		}

		if (this.isTriggered) {
			this.isTriggered = false;
		}
	}
	
}
