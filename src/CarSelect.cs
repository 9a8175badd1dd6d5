/*
 * Lets the player cycle through the cars array with the arrow keys or the two public select
 * methods, spawning the chosen prefab and saving its index under the "Cars" PlayerPrefs key, which
 * CarSelected reads in later scenes.
 */
using UnityEngine;

public class CarSelect : MonoBehaviour {

	public GameObject[] cars;
	int carNum = 0;
	public GameObject Player;
	Animator anim;

	void Awake () {

		anim = Player.GetComponent<Animator> ();
				sCar ();
		
	}

	public void sCar (){

		// Restores the last saved index; with no key saved GetInt returns 0, so the first car is
		// shown.
		carNum = PlayerPrefs.GetInt ("Cars");
		Instantiate (cars [carNum]);
		PlayerPrefs.SetInt ("Cars", carNum);
		anim.SetTrigger ("Die");
	}

	// Update is called once per frame
	void Update () {

		if (CFInput.GetKeyDown (KeyCode.LeftArrow)) {

			// Removes every object tagged Dump before the next car is spawned.
			foreach (GameObject dummy in GameObject.FindGameObjectsWithTag("Dump")) {
				Destroy(dummy);
			}

			// Wraps around: with three cars, going left from index 0 lands on index 2.
			if (carNum == 0)
			{
				carNum = cars.Length - 1;
			}
			else
			{
				carNum -= 1;
			}
			Instantiate(cars[carNum]);
			anim.SetTrigger("Die");

			PlayerPrefs.SetInt("Cars",carNum);

		} else if (CFInput.GetKeyDown (KeyCode.RightArrow)) {

			foreach (GameObject dummy in GameObject.FindGameObjectsWithTag("Dump")) {
				Destroy(dummy);
			}

			// Going right from the last index wraps back to 0.
			if (carNum == cars.Length - 1)
			{
				carNum = 0;
			}
			else
			{
				carNum += 1;
			}
			Instantiate(cars[carNum]);
			anim.SetTrigger("Die");

			PlayerPrefs.SetInt("Cars",carNum);
		}
	}

	public void LeftSelect(){

		foreach (GameObject dummy in GameObject.FindGameObjectsWithTag("Dump")) {
			Destroy(dummy);
		}
		
		if (carNum == 0)
		{
			carNum = cars.Length - 1;
		}
		else
		{
			carNum -= 1;
		}
		Instantiate(cars[carNum]);
		anim.SetTrigger("Die");

		PlayerPrefs.SetInt("Cars",carNum);
	}

	public void RightSelect()
	{
		foreach (GameObject dummy in GameObject.FindGameObjectsWithTag("Dump")) {
				Destroy(dummy);
		}
		
		if (carNum == cars.Length - 1)
		{
			carNum = 0;
		}
		else
		{
			carNum += 1;
		}
		Instantiate(cars[carNum]);
		anim.SetTrigger("Die");

		PlayerPrefs.SetInt("Cars",carNum);
	}
}
