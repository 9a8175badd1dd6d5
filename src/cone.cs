/*
 * Holds one flag that turns true once the car hits the cone.
 */
using UnityEngine;

public class cone : MonoBehaviour {

	public bool set;
}
