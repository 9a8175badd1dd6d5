using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Counter : MonoBehaviour {

	public float givenTime;
	public Text timeCount;
	public Text LevelFail;
	public Image s1,s2,s3;
	public bool running = true;
	// Use this for initialization
	void Start () {

		timeCount = GetComponent <Text>();
		timeCount.color = Color.white;
		timeCount.text = "Timer:" + givenTime;

		s1.enabled = false;
		s2.enabled = false;
		s3.enabled = false;
		
	}
	
	// Update is called once per frame
	void Update () {

		// A new coroutine starts every frame. Each one runs CountDown once, two seconds later, so
		// the countdown starts after a two-second delay.
		StartCoroutine(TimerStart());
	
	}

	void CountDown()
	{
		// Exit clears running on a crash or a cleared level, which freezes the time left.
		if(running){
			givenTime -= Time.deltaTime;
		}
		timeCount.text = "Timer:" + Mathf.Round (givenTime);

		if (givenTime <= 10) {
			timeCount.color = Color.red;
		}

		if(givenTime <= 0)
		{
			LevelFail.text = "Level Failed :( \n\t \t Try Again";
			timeCount.text = "Timer:0";
			// The level reloads two seconds after the failure message.
			StartCoroutine(LevelReload());
		}
	}

	IEnumerator TimerStart(){

		yield return new WaitForSeconds (2.0f);
		CountDown ();

	}

	IEnumerator LevelReload()
	{
		yield return new WaitForSeconds(2f);
		Application.LoadLevel(Application.loadedLevel);
	}
}
