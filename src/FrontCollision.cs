using UnityEngine;

public class FrontCollision : MonoBehaviour {

	public Exit ex;
	
	// Use this for initialization
	void Start () {

		GameObject playerObj = GameObject.FindGameObjectWithTag ("Player");
		ex = playerObj.GetComponent<Exit>();
		
	}
	
	/// <summary>
	/// Front sensor: sets Exit.x while inside CarStopPt1 and Exit.x1 while inside CarStopPt2. Exit
	/// reads both every frame.
	/// </summary>
	public void OnTriggerEnter (Collider other){
		
		if(other.gameObject.tag =="CarStopPt1"){
			ex.x = true;
		}

		if(other.gameObject.tag =="CarStopPt2"){
			ex.x1 = true;
		}
	}
	
	public void OnTriggerExit (Collider other){
		
		if(other.gameObject.tag =="CarStopPt1"){
			ex.x = false;
		}
		
		
		if(other.gameObject.tag =="CarStopPt2"){
			ex.x1 = false;
		}
	}
}
