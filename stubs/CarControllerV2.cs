// Stand-in for the vehicle package's car controller: no physics, so Speed is what the host sets.
using UnityEngine;

public class CarControllerV2 : MonoBehaviour {

	public float Speed;
	public bool canControl = true;
	public bool useAccelerometerForSteer;
	public bool steeringWheelControl;
}
