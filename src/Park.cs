/*
 * Holds three flags that turn true as the car parks.
 */
using UnityEngine;

public class Park : MonoBehaviour {

	public bool set, set2, wait;
}
