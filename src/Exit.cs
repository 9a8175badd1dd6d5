/*
 * Runs the parking check for the player car from stop-point flags set by its own trigger and by
 * the front and back sensors, recolouring the parking spot and setting the Park flags. A correct
 * park at speed 1 or less freezes control and the timer, then Next awards stars and ExitMe records
 * the level and changes scene. A hit on a Destroy object reloads the level after three seconds,
 * and each cone hit costs two seconds.
 */
using UnityEngine;
using System.Collections;
using MadLevelManager;
using UnityEngine.UI;

public class Exit : MonoBehaviour {

	public Park parking;
	public Counter counter;
	CamManager camView;
	public int CarOptions;
	GameObject left,right,breakPedal;
	public bool SetController;
	public Vector3 breakDefPosition;
	public Vector3 leftPosition;
	public bool triggered1 = false;
	public bool triggered2 = false;
	public float speed;
	public bool corrected;
	public bool frontInPt1 = false;
	public bool backInPt2 = false;
	public bool frontInPt2 = false;
	public bool backInPt1 = false;
	public bool reachedSpot = false;
	GameObject block;
	CarControllerV2 car;
	public GameObject adMob;
	GameObject ad;

	void Awake(){ad = Instantiate(adMob) as GameObject;}
	void OnDestroy(){Destroy(ad);}
	public void ShowAd(){
		if(ad){
			ad.GetComponent<AndroidAdMobBannerInterstitial>().ShowBanner();
		}	
	}

	// Use this for initialization
	void Start () {
		
		parking = GetComponent <Park> ();
		// Mode 1 uses the steering wheel with the side buttons hidden, mode 2 shows the buttons,
		// and any other value leaves the controls alone.
		CarOptions = PlayerPrefs.GetInt ("Control");

		left = GameObject.FindGameObjectWithTag ("Left");
		right = GameObject.FindGameObjectWithTag ("Right");
		breakPedal = GameObject.FindGameObjectWithTag ("BrakePedal");

		GameObject timer = GameObject.FindGameObjectWithTag ("Timer");
		counter = timer.GetComponent<Counter> ();

		GameObject mainCamera = GameObject.FindGameObjectWithTag ("MainCamera");
		camView = mainCamera.GetComponent <CamManager> ();

		block = GameObject.FindGameObjectWithTag ("ParkSpot");
		car = GetComponent <CarControllerV2> ();
		speed = car.Speed;

		breakDefPosition = breakPedal.transform.position;
		leftPosition = new Vector3 (0.1f, 0.13f, 0f);
	}

	public void OnTriggerEnter (Collider other){
				
		// Set while the car's own collider is inside each stop point; the checks in Update need
		// both true at once.
		if(other.gameObject.tag =="CarStopPt1"){
			triggered1 = true;
		}
		
		if(other.gameObject.tag =="CarStopPt2"){
			triggered2 = true;

		}
	}

	public void OnCollisionEnter(Collision other){

		if (other.gameObject.tag == "Cone") {
			counter.givenTime -= 2;
			other.gameObject.GetComponent<cone>().set = true;
		}

		if (other.gameObject.tag == "Destroy") {

			AdMediator.showInterstitial();

			// Disabling control and clearing running freezes the car and the timer, and with
			// running false Next can no longer be started.
			car.canControl = false;
			counter.running = false;
			counter.LevelFail.text = " Car Crashed !!! ";
			StartCoroutine(CrashedExitMe());
		}
	}

	public void OnTriggerExit (Collider other)
		{
		if(other.gameObject.tag =="CarStopPt1"){
			triggered1 = false;
		}

		if(other.gameObject.tag =="CarStopPt2"){
			triggered2 = false;
		}
		}

	void OnApplicationPause(bool paused){
		
		// Shows an interstitial when the app returns from pause, not when it pauses.
		if (!paused){AdMediator.showInterstitial();}
	}
	
	// Update is called once per frame
	public void Update () {

		if(counter.givenTime <= 0f){
		ShowAd();
		}

		switch (CarOptions) {

		case 1:
				if(left){left.SetActive(false);}
				if(right){right.SetActive(false);}
				breakPedal.transform.position = breakDefPosition;  // to change break mod
				car.useAccelerometerForSteer = false;
				car.steeringWheelControl = true;
				break;
			case 2:
				if(left){left.SetActive(true);}
				if(right){right.SetActive(true);}
				breakPedal.transform.position = breakDefPosition;
				car.useAccelerometerForSteer = false;
				car.steeringWheelControl = false;
				break;
		default:
				break;
		}

		// Correct orientation is the front sensor in stop point 1 and the back sensor in stop
		// point 2; losing either one also clears parking.set.
		if(frontInPt1 == true && backInPt2 == true){
			corrected = true;
		}

		if(frontInPt1 == false || backInPt2 == false){
			corrected = false;
			parking.set = false;
		}

		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel("LevelScene");
		}

		// The colour steps below overwrite each other in order, so the last match wins: yellow for
		// neither stop point, white for one, red or blue for both, green once also correct.
		if(triggered1 == true || triggered2 == true ){
			block.renderer.material.color = Color.white;}

		speed = car.Speed;

		if(triggered1 == true && triggered2 == true){

			// Both stop points touched but reversed, front in 2 and back in 1, gives red and set2;
			// any other both-touched case gives blue.
			if(frontInPt2 == true  && backInPt1 ==true){
				block.renderer.material.color = Color.red;
				parking.set = false;
				parking.set2 = true;
				parking.wait = false;
				}
			else{
				block.renderer.material.color = Color.blue;
				parking.set = true;
				parking.set2 = false;
				parking.wait = false;
			}
			}

		if(triggered1 == true && triggered2 == true && corrected == true)
		{
				
				reachedSpot = true;
				parking.set = false;
				parking.set2 = false;
				parking.wait = true;
				block.renderer.material.color = Color.green;
				if(speed <= 1){
					car.canControl = false;
					camView.camHeightDump = 3;
						// Clearing running first makes this branch start Next only once, and the
						// time check blocks it once the clock has run out.
						if(counter.givenTime >= 1 && counter.running){
							counter.running = false;
							StartCoroutine(Next());
						}
				}
		}

		if(triggered1 == false && triggered2 ==false)
		{
			parking.set = false;
			parking.set2 = false;
			parking.wait = false;
			block.renderer.material.color = Color.yellow;
		}
	}

	IEnumerator Next()
	{
			yield return new WaitForSeconds(5.0f);
			counter.LevelFail.text = "Level Cleared";
		ShowAd();

		// Stars depend on the time left when the car stopped. 20 or more gives three, 10 up
		// to 20 gives two, 5 to 10 gives one, and below 5 gives none.
		if(counter.givenTime >= 20.0f){
		counter.s1.enabled = true;
		counter.s2.enabled = true;
		counter.s3.enabled = true;
		StartCoroutine(ExitMe());
		
		}
		else if(counter.givenTime >= 10.0f && counter.givenTime < 20.0f){
			counter.s1.enabled = true;
			counter.s2.enabled = true;
			StartCoroutine(ExitMe());
		}
		else if(counter.givenTime >= 5.0f && counter.givenTime <= 10.0f){
			counter.s1.enabled = true;
			StartCoroutine(ExitMe());
		}
		else {
			StartCoroutine(ExitMe());
		}

	}

	IEnumerator ExitMe()
	{
		yield return new WaitForSeconds(5.0f);
		
		// Marks the current scene's level as completed in the level profile, then loads the level
		// scene if another level follows or the main menu if not.
		MadLevelManager.MadLevelProfile.SetCompleted(Application.loadedLevelName, true);

		if (MadLevel.HasNext(MadLevel.Type.Level)) {Application.LoadLevel("LevelScene");}
		
		else {Application.LoadLevel("Main_Menu");}
	}

	IEnumerator CrashedExitMe()
	{
		yield return new WaitForSeconds(3.0f);
		Application.LoadLevel(Application.loadedLevel);
	}


}
