/*
 * Handles the main menu buttons: StartMe switches to car selection and spawns the saved car,
 * BackBu returns to the main canvas, and the rest toggle settings or load scenes.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	public GameObject Settingcanvas, MainCanvas, SelectCanvas;
	public GameObject carSelect;
	public GameObject Player;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		// GetKey is true on every frame the key is held, so BackBu repeats until it is released.
		if(Input.GetKey(KeyCode.Escape)){
			BackBu();
		}
	}

	public void StartMe(){

		foreach (GameObject dummy in GameObject.FindGameObjectsWithTag("Dump")) {
			Destroy(dummy);
		}
		Player.tag = string.Empty;
		carSelect.SetActive (true);
		carSelect.GetComponent<CarSelect> ().sCar ();
		MainCanvas.SetActive (false);
		SelectCanvas.SetActive (true);
	}

	public void Settings(){

		if (Settingcanvas.activeSelf) {
			Settingcanvas.SetActive(false);
		}
		else{Settingcanvas.SetActive(true);}
	}

	public void Credits(){

		Application.LoadLevel("Credit Scene");
	}

	public void BackBu(){
	
		Player.tag = "PlayerDisplay";
		carSelect.SetActive (false);
		MainCanvas.SetActive (true);
		SelectCanvas.SetActive (false);
		// Removes only the first object found with the Dump tag.
		Destroy(GameObject.FindGameObjectWithTag ("Dump"));
	}

	public void GameStart(){
	
		Application.LoadLevel ("Ad");
		
	}
}
