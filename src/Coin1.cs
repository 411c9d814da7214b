/*
 * Makes a coin pickup. The first collider to enter its trigger plays the collect effect and sound,
 * adds a coin and notifies gameScript. The object removes itself once the effect has stopped.
 */
using System;
using UnityEngine;

public class Coin1 : MonoBehaviour {

	public ParticleSystem coinCollectEffect;
	private GameObject coinMesh;
	public Projector staticShadow;

	private Boolean collected=false;
	
	private GameObject _gameScript;
	
	private GameObject _soundManager;
		
	// Use this for initialization
	void Start () {
		coinMesh=gameObject.transform.GetChild(0).gameObject;
		_gameScript = GameObject.Find ("_gameScript");

		_soundManager = GameObject.Find ("SoundManager");
		
		if (App.quality == "low") {
			coinMesh.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			coinMesh.GetComponent<Renderer>().receiveShadows = false;
		} else {
			this.staticShadow.enabled = false;
		}
	}

	/// <summary>
	/// Unlike Barrel1, any collider counts here. collected keeps a second hit from paying twice.
	/// </summary>
	void OnTriggerEnter (Collider collider)
	{
		if (!this.collected) {
			coinCollectEffect.Play ();
			collected = true;
			App.collectedCoins++;
			_soundManager.GetComponent<SoundManager>().PlaySound ("CoinCollected");
			_gameScript.GetComponent<gameScript>().takeCoin();
			// Only the mesh goes at pickup, so the particle effect can finish before Update
			// destroys the whole object.
			Destroy (this.coinMesh);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (this.collected && coinCollectEffect.isStopped) {
			Destroy (this.gameObject);
		}
	}
}
