using UnityEngine;

/// <summary>
/// Drives the car's four wheels from the race buttons or the steering stick: dir.x steers from -1
/// to 1 and dir.z is the throttle. Wheels 0 and 1 are the front, steering ones, 2 and 3 the rear.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class simpleCarController : MonoBehaviour {

	public Transform startPoint;
	public bool lockControl = false;
	public Vector3 dir = Vector3.zero;
	public bool braking = false;
	public float brakeTorque = 1500f;
	public float handBrake = 3000f;
	public float motorTorque = 400f;
	public float maxSteerAngle = 30f;
	public float maxSpeed = 120f; //km/h
	public WheelCollider[] wheelsCollider = new WheelCollider[4];
	public JoyControl moveJoy;

	[HideInInspector]
	public bool isPaused = false;
	[HideInInspector]
	public float rbVel; //forward speed, m/s
	[HideInInspector]
	public float currSpeed; //km/h
	[HideInInspector]
	public bool isGrounded;
	[HideInInspector]
	public string TerrType = "road";

	private string raceType = "Race";
	private Rigidbody rb;
	private Vector3 pausedVelocity;
	private float forwardFrictionTaken;
	private float sidewaysFrictionTaken;
	private float maxSpeedTaken;

	void Awake () {
		rb = GetComponent<Rigidbody>();
	}

	void FixedUpdate () {
		if (App.UseTouchInput && moveJoy != null) {
			dir.x = moveJoy.InputDirection.x;
		}

		bool drive = !lockControl && !isPaused;
		for (int i = 0; i < wheelsCollider.Length; i++) {
			// No drive at top speed, so maxSpeed caps the car.
			wheelsCollider[i].motorTorque = drive && currSpeed < maxSpeed ? dir.z * motorTorque : 0f;
			if (i < 2) {
				wheelsCollider[i].steerAngle = drive ? dir.x * maxSteerAngle : 0f;
			}
			// Braking holds the rear wheels with the hand brake; simpleCarAudio skids on that.
			if (braking) {
				wheelsCollider[i].brakeTorque = i < 2 ? brakeTorque : handBrake;
			} else {
				wheelsCollider[i].brakeTorque = 0f;
			}
		}

		rbVel = Vector3.Dot(rb.velocity, transform.forward);
		currSpeed = rb.velocity.magnitude * 3.6f;
		isGrounded = false;
		for (int i = 0; i < wheelsCollider.Length; i++) {
			if (wheelsCollider[i].isGrounded) isGrounded = true;
		}
	}

	public void GasOn () { dir.z = 1f; }
	public void GasOff () { dir.z = 0f; }
	public void LeftOn () { dir.x = -1f; }
	public void RightOn () { dir.x = 1f; }
	public void SteeringOff () { dir.x = 0f; }
	public void BreakOn () { braking = true; }
	public void BreakOff () { braking = false; }

	/// <summary>
	/// Entering rough ground: the wheels lose the given forward and sideways grip and the car the
	/// given top speed until changeRoadOut gives them back.
	/// </summary>
	public void changeRoadIn (float _forward, float _sideways, float _maxSpeedMinus, string _type) {
		changeRoadOut();
		forwardFrictionTaken = _forward;
		sidewaysFrictionTaken = _sideways;
		maxSpeedTaken = _maxSpeedMinus;
		changeFriction(-_forward, -_sideways);
		maxSpeed -= _maxSpeedMinus;
		TerrType = _type;
	}

	public void changeRoadOut () {
		changeFriction(forwardFrictionTaken, sidewaysFrictionTaken);
		maxSpeed += maxSpeedTaken;
		forwardFrictionTaken = 0f;
		sidewaysFrictionTaken = 0f;
		maxSpeedTaken = 0f;
		TerrType = "road";
	}

	void changeFriction (float _forward, float _sideways) {
		for (int i = 0; i < wheelsCollider.Length; i++) {
			WheelFrictionCurve f = wheelsCollider[i].forwardFriction;
			f.stiffness += _forward;
			wheelsCollider[i].forwardFriction = f;
			WheelFrictionCurve s = wheelsCollider[i].sidewaysFriction;
			s.stiffness += _sideways;
			wheelsCollider[i].sidewaysFriction = s;
		}
	}

	public void changeRaceType (string _type) {
		raceType = _type;
	}

	public void carPauseOn () {
		isPaused = true;
		pausedVelocity = rb.velocity;
		rb.velocity = Vector3.zero;
		rb.isKinematic = true;
	}

	public void carPauseOff () {
		isPaused = false;
		rb.isKinematic = false;
		rb.velocity = pausedVelocity;
	}

	/// <summary>
	/// Puts the car back on startPoint, facing along its yaw, at rest and with no input.
	/// </summary>
	public void Reset () {
		transform.position = startPoint.position;
		transform.eulerAngles = new Vector3(0, startPoint.eulerAngles.y, 0);
		rb.velocity = Vector3.zero;
		dir = Vector3.zero;
		braking = false;
	}
}
