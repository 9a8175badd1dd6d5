using UnityEngine;

public class FrontCollision : MonoBehaviour {

	public Exit ex;
	
	// Use this for initialization
	void Start () {

		GameObject playerObj = GameObject.FindGameObjectWithTag ("Player");
		ex = playerObj.GetComponent<Exit>();
		
	}
	
	/// <summary>
	/// Front sensor: keeps Exit.frontInPt1 and Exit.frontInPt2 true while inside that stop point. Exit
	/// reads both every frame.
	/// </summary>
	public void OnTriggerEnter (Collider other){
		
		if(other.gameObject.tag =="CarStopPt1"){
			ex.frontInPt1 = true;
		}

		if(other.gameObject.tag =="CarStopPt2"){
			ex.frontInPt2 = true;
		}
	}
	
	public void OnTriggerExit (Collider other){
		
		if(other.gameObject.tag =="CarStopPt1"){
			ex.frontInPt1 = false;
		}
		
		
		if(other.gameObject.tag =="CarStopPt2"){
			ex.frontInPt2 = false;
		}
	}
}
