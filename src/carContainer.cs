/*
 * Builds the player's car and its follow camera at the start of a scene. The car prefab is chosen
 * by _car, and only "default" loads one. A dynamic camera is spawned with startPoint's position
 * and rotation and set to follow the car. The car is then parented under this object, moved to
 * startPoint, and given the start point and joystick.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;

public class carContainer : MonoBehaviour {
	
	private GameObject Car;
	private GameObject DynCamera;
	public Transform startPoint;
	public JoyControl moveJoy;
	public string _car = "default";
	
	private void Start () {
		switch (_car)
		{
		case "default":
			Car = Instantiate(Resources.Load("Prefabs/Cars/PickUp150X", typeof(GameObject))) as GameObject;
			break;
		
		}
		
		DynCamera = Instantiate(Resources.Load("Prefabs/UI/DynamicCamera", typeof(GameObject))) as GameObject;
		AbstractTargetFollower cam = DynCamera.GetComponent<AbstractTargetFollower>();
		DynCamera.transform.eulerAngles = startPoint.transform.eulerAngles;
		DynCamera.transform.position = startPoint.position;
		
		// The camera follower tracks the car's transform from here on.
		cam.m_Target = Car.transform;
		
		
		
		Car.transform.parent = transform;
		Car.transform.position = startPoint.position;
		simpleCarController c = Car.GetComponent<simpleCarController>();
		// Passes the start point and the joystick on to the car controller.
		c.startPoint = startPoint;
		c.moveJoy = moveJoy;
	}
}
