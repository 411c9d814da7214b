/*
 * Turns a barrel into a one-time pickup. The first time the player's collision trigger enters it,
 * it adds a coin and a kick to App, plays a hit sound and hides its projected shadow.
 */
using System;
using UnityEngine;

public class Barrel1 : MonoBehaviour {
	
	private GameObject barrelMesh;
	public Projector staticShadow;
	
	private Boolean broke=false;
	
	private GameObject _gameScript;
	
	private GameObject _soundManager;
		
	// Use this for initialization
	void Start () {
		barrelMesh=gameObject.transform.GetChild(0).gameObject;
		_gameScript = GameObject.Find ("_gameScript");
		
		_soundManager = GameObject.Find ("SoundManager");
		
		// On low quality the mesh neither casts nor receives real shadows and the projector shadow
		// stays on. On other settings the projector is turned off.
		if (App.quality == "low") {
			barrelMesh.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			barrelMesh.GetComponent<Renderer>().receiveShadows = false;
		} else {
			this.staticShadow.enabled = false;
		}
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if (!collider.CompareTag ("PlayerCollision")) {
			return;
		}
			// broke makes later hits do nothing, so the coin and the kick count only once.
			if(!broke)
			{
			Debug.Log("Hit");
			this.staticShadow.enabled = false;
			broke=true;
			App.collectedCoins+=1;
			_soundManager.GetComponent<SoundManager> ().PlaySound ("BarrelHit1");
			App.barrelKicked+=1;
		}
	}
	
	
	
  }
