/*
 * xUnit tests that load the host's scenes and drive them through Program.Run with the same text
 * commands the console reads, then check fields, tags, saved ints and the loaded scene name.
 * Scenes, coroutines, PlayerPrefs and the ad counter are static, so the assembly turns off
 * parallel runs and the constructor resets the saved ints and the interstitial count. LoadLevel
 * itself clears the objects and coroutines left by an earlier test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test builds its scene with the host's builders and drives it with the host's commands.
public class GameTests {

	/// <summary>
	/// The car's trigger inside both stop points, with the front in CarStopPt1 and the back in
	/// CarStopPt2: the arrangement the parking test shows turning the spot green.
	/// </summary>
	static readonly string[] Aligned = { "enter car CarStopPt1", "enter car CarStopPt2", "enter front CarStopPt1", "enter back CarStopPt2" };

	public GameTests () {
		// xUnit makes a new instance per test, so this reset runs before every test.
		PlayerPrefs.DeleteAll ();
		AdMediator.interstitialsAsked = 0;
	}

	static void Run (params string[] lines) {
		foreach (string line in lines) Program.Run (line);
	}

	static T Find<T> () where T : Object { return GameObject.FindObjectsOfType<T> ().FirstOrDefault (); }

	static void AssertShown (int car) {
		// Exactly one active Dump object, the clone for index car (1 gives "Display2(Clone)"), and
		// the Cars pref holds that same index.
		Assert.Equal ("Display" + (car + 1) + "(Clone)", Assert.Single (GameObject.FindGameObjectsWithTag ("Dump")).name);
		Assert.Equal (car, PlayerPrefs.GetInt ("Cars"));
	}

	[Fact]
	public void MainMenuOpensCarSelectionAndGoesBack () {
		Run ("load Main_Menu", "click StartMe");
		Menu menu = Find<Menu> ();
		// The menu car's tag is cleared while selection is open and comes back on BackBu or
		// Escape.
		Assert.Equal ("", menu.Player.tag);
		Assert.True (menu.SelectCanvas.activeSelf);
		Assert.Equal ("Display1(Clone)", GameObject.FindGameObjectWithTag ("Dump").name);
		Assert.Equal ("Die", menu.Player.GetComponent<Animator> ().trigger);
		Run ("click BackBu");
		Assert.Equal ("PlayerDisplay", menu.Player.tag);
		Assert.True (menu.MainCanvas.activeSelf);
		Run ("click StartMe", "key Escape");
		Assert.Equal ("PlayerDisplay", menu.Player.tag);
		Assert.False (menu.SelectCanvas.activeSelf);
		Run ("click Settings");
		Assert.True (menu.Settingcanvas.activeSelf);
		Run ("click Settings");
		Assert.False (menu.Settingcanvas.activeSelf);
		Run ("click Credits");
		Assert.Equal ("Credit Scene", Application.loadedLevelName);
		Run ("load Main_Menu", "click GameStart");
		Assert.Equal ("Ad", Application.loadedLevelName);
	}

	[Fact]
	public void CarSelectionShowsAndSavesTheNextCar () {
		Run ("load Main_Menu", "click StartMe", "click RightSelect");
		AssertShown (1);
		Run ("key RightArrow");
		AssertShown (2);
		Run ("key LeftArrow");
		AssertShown (1);
		Run ("click LeftSelect");
		AssertShown (0);
	}

	[Fact]
	public void CarSelectionWrapsAroundBothWays () {
		// Left from car 0 wraps to 2 and right from 2 wraps to 0.
		Run ("load Main_Menu", "click StartMe", "click LeftSelect");
		AssertShown (2);
		Run ("click RightSelect");
		AssertShown (0);
		Run ("key LeftArrow");
		AssertShown (2);
		Run ("key RightArrow");
		AssertShown (0);
	}

	[Fact]
	public void LevelSpawnsTheSavedCar () {
		// "wait 0.1" gives five frames for Start and the spawn.
		Run ("pref Cars 2", "load Level1", "wait 0.1");
		Assert.Equal ("Car3(Clone)", GameObject.FindGameObjectWithTag ("Player").name);
	}

	[Fact]
	public void CountdownStartsLateTurnsRedAndFailsTheLevel () {
		Run ("load Level1", "wait 1.9");
		Counter counter = Find<Counter> ();
		Assert.Equal (30, counter.givenTime);
		// 21.9 s after loading the timer is still white; by 22.1 s it is red.
		Run ("wait 20");
		Assert.Equal (Color.white, counter.timeCount.color);
		Run ("wait 0.2");
		Assert.Equal (Color.red, counter.timeCount.color);
		Run ("wait 10");
		Assert.StartsWith ("Level Failed", counter.LevelFail.text);
		Run ("wait 2");
		// Two seconds after failing, the level is reloaded: same scene name, new Counter.
		Assert.NotSame (counter, Find<Counter> ());
		Assert.Equal ("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void SpotColourAndParkFlagsFollowTheCar () {
		Run ("load Level1", "wait 0.1", "speed 5");
		Park park = Find<Park> ();
		Renderer spot = GameObject.FindGameObjectWithTag ("ParkSpot").renderer;
		Assert.Equal (Color.yellow, spot.material.color);
		Run ("enter car CarStopPt1", "enter car CarStopPt2", "wait 0.1");
		Assert.Equal (Color.blue, spot.material.color);
		Assert.True (park.set);
		// Front in CarStopPt2 and back in CarStopPt1 is the reversed car, shown in red.
		Run ("enter front CarStopPt2", "enter back CarStopPt1", "wait 0.1");
		Assert.Equal (Color.red, spot.material.color);
		Assert.True (park.set2);
		Run ("leave front CarStopPt2", "leave back CarStopPt1", "enter front CarStopPt1", "enter back CarStopPt2", "wait 0.1");
		Assert.Equal (Color.green, spot.material.color);
		Assert.True (park.wait);
	}

	[Fact]
	public void ParkedCarFinishesTheLevel () {
		Run ("load Level1", "wait 0.1", "speed 1");
		Run (Aligned);
		Run ("wait 0.1");
		Assert.False (Find<CarControllerV2> ().canControl);
		// Speed 1 finishes while speed 1.5 in FastCarHoldsTheFinish does not, so finishing depends
		// on the car's Speed.
		Assert.Equal (3, Find<CamManager> ().camHeightDump);
		Run ("wait 5");
		Counter counter = Find<Counter> ();
		Assert.Equal ("Level Cleared", counter.LevelFail.text);
		Assert.True (counter.s3.enabled);
		Assert.Equal (1, Find<AndroidAdMobBannerInterstitial> ().bannersAsked);
		Run ("wait 5");
		// Five more seconds save the completion and go to LevelScene, since a level follows
		// Level1.
		Assert.Equal (1, PlayerPrefs.GetInt ("Level1_completed"));
		Assert.Equal ("LevelScene", Application.loadedLevelName);
	}

	[Theory]
	[InlineData (20f, 3)]
	[InlineData (19.9f, 2)]
	[InlineData (10f, 2)]
	[InlineData (9.9f, 1)]
	[InlineData (5f, 1)]
	[InlineData (4.9f, 0)]
	public void StarsFollowTheTimeLeft (float timeLeft, int stars) {
		Run ("load Level1", "wait 0.1");
		Counter counter = Find<Counter> ();
		counter.givenTime = timeLeft;
		Run (Aligned);
		Run ("wait 5.1");
		Assert.Equal (stars, new[] { counter.s1, counter.s2, counter.s3 }.Count (s => s.enabled));
	}

	[Fact]
	public void FastCarHoldsTheFinish () {
		Run ("load Level1", "wait 0.1", "speed 1.5");
		Run (Aligned);
		Run ("wait 5.1");
		Assert.True (Find<CarControllerV2> ().canControl);
		Assert.Equal ("", Find<Counter> ().LevelFail.text);
	}

	[Fact]
	public void LastLevelReturnsToTheMainMenu () {
		Run ("load Level2", "wait 0.1");
		Run (Aligned);
		// Level2 has no following level, so finishing returns to Main_Menu.
		Run ("wait 10.1");
		Assert.Equal ("Main_Menu", Application.loadedLevelName);
	}

	[Fact]
	public void ConeHitTakesTwoSeconds () {
		Run ("load Level1", "wait 0.1", "hit Cone");
		// Hitting the cone takes 2 s off the initial 30.
		Assert.Equal (28, Find<Counter> ().givenTime);
		Assert.True (Find<cone> ().set);
	}

	[Fact]
	public void CrashStopsTheCarAndRestartsTheLevel () {
		Run ("load Level1", "wait 0.1", "hit Destroy");
		Counter counter = Find<Counter> ();
		Assert.Equal (1, AdMediator.interstitialsAsked);
		Assert.False (Find<CarControllerV2> ().canControl);
		Assert.False (counter.running);
		Assert.Equal (" Car Crashed !!! ", counter.LevelFail.text);
		// The crashed level restarts within 3.1 s.
		Run ("wait 3.1");
		Assert.NotSame (counter, Find<Counter> ());
	}

	[Fact]
	public void ControlSettingPicksSteeringWheelOrArrowButtons () {
		Run ("pref Control 1", "load Level1", "wait 0.1");
		CarControllerV2 car = Find<CarControllerV2> ();
		Assert.True (car.steeringWheelControl);
		// With Control 1 the arrow button objects are gone; setting CarOptions to 2 brings them
		// back within the next frames.
		Assert.Null (GameObject.FindGameObjectWithTag ("Left"));
		Find<Exit> ().CarOptions = 2;
		Run ("wait 0.1");
		Assert.False (car.steeringWheelControl);
		Assert.NotNull (GameObject.FindGameObjectWithTag ("Left"));
	}

	[Fact]
	public void EscapeInALevelGoesToLevelSelection () {
		Run ("load Level1", "wait 0.1", "key Escape");
		Assert.Equal ("LevelScene", Application.loadedLevelName);
	}

	[Fact]
	public void AdsAreAskedForWhenTimeIsUpAndOnResume () {
		Run ("load Level1", "wait 0.1");
		AndroidAdMobBannerInterstitial ad = Find<AndroidAdMobBannerInterstitial> ();
		Find<Counter> ().givenTime = 0;
		Run ("wait 0.1");
		Assert.True (ad.bannersAsked > 0);
		Run ("pause");
		// Pausing asks for nothing; resuming asks for one interstitial.
		Assert.Equal (0, AdMediator.interstitialsAsked);
		Run ("resume");
		Assert.Equal (1, AdMediator.interstitialsAsked);
		GameObject.Destroy (GameObject.FindGameObjectWithTag ("Player"));
		// The implicit bool is false once the banner component is marked destroyed, so destroying
		// the car must also destroy the ad object.
		Assert.False (ad);
	}
}
