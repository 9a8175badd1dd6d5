using UnityEngine;

public class BackCollision : MonoBehaviour {

	public Exit ex;
	
	// Use this for initialization
	void Start () {

		GameObject playerObj = GameObject.FindGameObjectWithTag ("Player");
		ex = playerObj.GetComponent<Exit>();
		
	}
	
	/// <summary>
	/// Back sensor: keeps Exit.backInPt1 and Exit.backInPt2 true while inside that stop point. Exit
	/// reads both every frame.
	/// </summary>
	public void OnTriggerEnter (Collider other){
		
		if(other.gameObject.tag =="CarStopPt2"){
			ex.backInPt2 = true;
		}
		
		if(other.gameObject.tag =="CarStopPt1"){
			ex.backInPt1 = true;
		}
	}
	
	public void OnTriggerExit (Collider other){
		
		if(other.gameObject.tag =="CarStopPt2"){
			ex.backInPt2 = false;
		}
		
		if(other.gameObject.tag =="CarStopPt1"){
			ex.backInPt1 = false;
		}
	}
}
