/*
 * Holds one camera height value, which parking sets to 3.
 */
using UnityEngine;

public class CamManager : MonoBehaviour {

	public float camHeightDump;
}
