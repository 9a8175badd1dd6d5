// The console host: does Unity's part. Builds the scenes in code, reads commands from standard input and runs the frames.
using System;
using System.Globalization;
using System.Linq;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Command interpreter for the console host and the builders of the playable scenes, which tests
/// also call.
/// </summary>
public static class Program {

	// The scenes in build order; those with no builder hold scripts that are not in this project.
	static Program () {
		// This order is the build index that Application.LoadLevel(int) looks up: Main_Menu is 0,
		// Ad 1, LevelScene 2, Level1 3, Level2 4 and Credit Scene 5; the null builders give empty
		// scenes.
		Application.AddLevel ("Main_Menu", MainMenu);
		Application.AddLevel ("Ad", null);
		Application.AddLevel ("LevelScene", null);
		Application.AddLevel ("Level1", Level);
		Application.AddLevel ("Level2", Level);
		Application.AddLevel ("Credit Scene", null);
		// Only the two playable levels are listed, so MadLevel.HasNext(Level) is true in Level1
		// and false in Level2, and a scene not in the list (index -1) searches the whole list.
		MadLevel.levels.Add (("Level1", MadLevel.Type.Level));
		MadLevel.levels.Add (("Level2", MadLevel.Type.Level));
	}

	public static void Main () {
		Application.LoadLevel ("Main_Menu");
		Show ();
		string line;
		// Runs until standard input ends; the state is printed only after a command succeeds.
		while ((line = Console.ReadLine ()) != null) {
			try {
				Run (line);
				Show ();
			}
			catch (Exception e) {
				// GetBaseException unwraps the TargetInvocationException that reflection adds
				// around an exception thrown inside a "click" handler, so the script's own message
				// is printed.
				Console.WriteLine ("cannot run '" + line + "': " + e.GetBaseException ().Message);
			}
		}
	}

	public static void Run (string line) {
		string[] words = line.Split (' ');
		// Everything after the first word, inner spaces kept: "load Credit Scene" gives "Credit
		// Scene".
		string rest = line.Substring (words[0].Length).Trim ();
		// Looked up before the switch, so outside a level car is null and "enter", "hit" and
		// "speed" fail with a NullReferenceException that Main reports.
		GameObject car = GameObject.FindGameObjectWithTag ("Player");
		switch (words[0]) {
		case "click":
			// Only public methods match and only active objects are searched, so scripts on
			// inactive prefabs are never clicked; each match is called with no arguments, so a
			// method with parameters throws on Invoke.
			MonoBehaviour[] scripts = GameObject.FindObjectsOfType<MonoBehaviour> ().Where (m => m.GetType ().GetMethod (rest) != null).ToArray ();
			if (scripts.Length == 0) throw new ArgumentException ("no active script has " + rest);
			foreach (MonoBehaviour m in scripts) m.GetType ().GetMethod (rest).Invoke (m, null);
			break;
		case "key":
			// The key counts as pressed during exactly one 0.02 s frame.
			Engine.Frame (0.02f, Enum.Parse<KeyCode> (rest));
			break;
		case "wait":
			// Seconds become 0.02 s frames, rounded: "wait 0.1" runs 5 frames and "wait 1.9" runs
			// 95.
			for (int i = (int)Math.Round (float.Parse (rest, CultureInfo.InvariantCulture) / 0.02f); i > 0; i--) Engine.Frame (0.02f);
			break;
		case "load":
			Application.LoadLevel (rest);
			break;
		case "enter":
		case "leave":
			// dynamic lets the call below bind to OnTriggerEnter or OnTriggerExit on whichever
			// script was picked; words[2] is the tag of the other object.
			dynamic part = words[1] switch {
				"car" => car.GetComponent<Exit> (),
				"front" => car.GetComponent<FrontCollision> (),
				"back" => car.GetComponent<BackCollision> (),
				_ => throw new ArgumentException ("car, front or back?")
			};
			// The first active object with that tag supplies the Collider; in a level only the two
			// stop points are given one.
			Collider other = GameObject.FindGameObjectWithTag (words[2]).GetComponent<Collider> ();
			if (words[0] == "enter") part.OnTriggerEnter (other);
			else part.OnTriggerExit (other);
			break;
		case "hit":
			// The Collision carries only the struck object, the first active one tagged with rest.
			car.GetComponent<Exit> ().OnCollisionEnter (new Collision { gameObject = GameObject.FindGameObjectWithTag (rest) });
			break;
		case "speed":
			car.GetComponent<CarControllerV2> ().Speed = float.Parse (rest, CultureInfo.InvariantCulture);
			break;
		case "pause":
		case "resume":
			// Every active object gets OnApplicationPause with true for "pause" and false for
			// "resume".
			foreach (GameObject go in GameObject.FindObjectsOfType<GameObject> ()) go.SendMessage ("OnApplicationPause", words[0] == "pause");
			break;
		case "pref":
			// Meant to run before "load", so the scene's scripts read the value when they start.
			PlayerPrefs.SetInt (words[1], int.Parse (words[2]));
			break;
		default:
			throw new ArgumentException ("unknown command");
		}
	}

	static GameObject Make (string name, string tag = "Untagged") {
		// The constructor registers the object in the loaded scene at once, active.
		return new GameObject (name) { tag = tag };
	}

	// A prefab: kept inactive, so that only its copies are found.
	static GameObject Prefab (string name, string tag = "Untagged") {
		GameObject prefab = Make (name, tag);
		// Deactivated before LoadLevel wakes the scene's active objects, so a prefab is never
		// woken; only its Instantiate copies wake and show.
		prefab.SetActive (false);
		return prefab;
	}

	static void MainMenu () {
		GameObject player = Make ("Player", "PlayerDisplay");
		player.AddComponent<Animator> ();
		CarSelect select = Prefab ("CarSelect").AddComponent<CarSelect> ();
		// Display objects share the Dump tag; tests expect exactly one active "DisplayN(Clone)" at
		// a time.
		select.cars = new[] { Prefab ("Display1", "Dump"), Prefab ("Display2", "Dump"), Prefab ("Display3", "Dump") };
		select.Player = player;
		Menu menu = Make ("Menu").AddComponent<Menu> ();
		menu.MainCanvas = Make ("MainCanvas");
		menu.SelectCanvas = Prefab ("SelectCanvas");
		menu.Settingcanvas = Prefab ("Settingcanvas");
		menu.carSelect = select.gameObject;
		menu.Player = player;
	}

	static void Level () {
		GameObject ad = Prefab ("AdMob");
		ad.AddComponent<AndroidAdMobBannerInterstitial> ();
		GameObject[] cars = new GameObject[3];
		for (int i = 0; i < cars.Length; i++) {
			// All three prefabs are tagged Player but inactive, so the "Player" lookup in Run
			// finds only the spawned clone, for example "Car3(Clone)" when the Cars pref is 2.
			cars[i] = Prefab ("Car" + (i + 1), "Player");
			cars[i].AddComponent<Exit> ().adMob = ad;
			cars[i].AddComponent<Park> ();
			cars[i].AddComponent<CarControllerV2> ();
			cars[i].AddComponent<FrontCollision> ();
			cars[i].AddComponent<BackCollision> ();
		}
		// CarSelected gets the prefab array from which it spawns a copy.
		Make ("CarSpawn").AddComponent<CarSelected> ().cars = cars;
		GameObject timer = Make ("Timer", "Timer");
		timer.AddComponent<Text> ();
		Counter counter = timer.AddComponent<Counter> ();
		// The countdown length in seconds; a cone hit takes 2 off it.
		counter.givenTime = 30;
		counter.LevelFail = Make ("LevelFail").AddComponent<Text> ();
		counter.s1 = Make ("Star1").AddComponent<Image> ();
		counter.s2 = Make ("Star2").AddComponent<Image> ();
		counter.s3 = Make ("Star3").AddComponent<Image> ();
		Make ("Camera", "MainCamera").AddComponent<CamManager> ();
		// Needs a Renderer because the parking tests read its material colour.
		Make ("ParkSpot", "ParkSpot").AddComponent<Renderer> ();
		Make ("Left", "Left");
		Make ("Right", "Right");
		Make ("BrakePedal", "BrakePedal");
		// Stop points carry Colliders because "enter" and "leave" pass the tagged object's
		// Collider to the trigger handlers.
		Make ("CarStopPt1", "CarStopPt1").AddComponent<Collider> ();
		Make ("CarStopPt2", "CarStopPt2").AddComponent<Collider> ();
		Make ("Cone", "Cone").AddComponent<cone> ();
		Make ("Obstacle", "Destroy");
	}

	// What is on show: the scene, then each active object with its components' public fields.
	static void Show () {
		Console.WriteLine ("== " + Application.loadedLevelName + " (interstitials asked: " + AdMediator.interstitialsAsked + ")");
		foreach (GameObject go in GameObject.FindObjectsOfType<GameObject> ()) {
			Console.WriteLine ("  " + go.name + " [" + go.tag + "]" + string.Concat (go.GetComponents<Component> ().Select (c =>
				" " + c.GetType ().Name + "(" + string.Join (", ", c.GetType ().GetFields ().Select (f => f.Name + "=" + Format (f.GetValue (c)))) + ")")));
		}
	}

	static string Format (object value) {
		switch (value) {
		case null:
			return "null";
		case float f:
			// At most two decimals, invariant culture: 28.456 prints "28.46" and 30 prints "30".
			return f.ToString ("0.##", CultureInfo.InvariantCulture);
		case string s:
			// Escaping newlines and tabs keeps each object on one output line.
			return "\"" + s.Replace ("\n", "\\n").Replace ("\t", "\\t") + "\"";
		case Array a:
			// Elements are formatted one by one with the same rules, so a GameObject array prints
			// as its names through GameObject.ToString.
			return "[" + string.Join (", ", a.Cast<object> ().Select (Format)) + "]";
		default:
			return value.ToString ();
		}
	}
}
