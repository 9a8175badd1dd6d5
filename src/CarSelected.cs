/*
 * Spawns the car whose index was saved under "Cars" at this object's position and rotation.
 */
using UnityEngine;

public class CarSelected : MonoBehaviour {

	public GameObject[] cars;
	int carNum = 0;
	// Use this for initialization
	void Start () {

		carNum = PlayerPrefs.GetInt ("Cars");
		Instantiate (cars [carNum], transform.position, transform.rotation);
	
	}
	
}
