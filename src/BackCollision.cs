using UnityEngine;

public class BackCollision : MonoBehaviour {

	public Exit ex;
	
	// Use this for initialization
	void Start () {

		GameObject playerObj = GameObject.FindGameObjectWithTag ("Player");
		ex = playerObj.GetComponent<Exit>();
		
	}
	
	/// <summary>
	/// Back sensor: sets Exit.y while inside CarStopPt2 and Exit.y1 while inside CarStopPt1. Exit
	/// reads both every frame.
	/// </summary>
	public void OnTriggerEnter (Collider other){
		
		if(other.gameObject.tag =="CarStopPt2"){
			ex.y = true;
		}
		
		if(other.gameObject.tag =="CarStopPt1"){
			ex.y1 = true;
		}
	}
	
	public void OnTriggerExit (Collider other){
		
		if(other.gameObject.tag =="CarStopPt2"){
			ex.y = false;
		}
		
		if(other.gameObject.tag =="CarStopPt1"){
			ex.y1 = false;
		}
	}
}
