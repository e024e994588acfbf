/*
 * Builds by hand the objects that each scene of the walk and of the tests needs, wired as the
 * scripts expect. Load installs Build as the host's scene callback, so loads that the scripts make
 * through Application.LoadLevel are answered here too. A name with no case, such as Empty or
 * HorseSelection, leaves an empty scene. The builders are public so that a test can make a scene
 * directly, added to whatever is already there.
 */
using UnityEngine;

/// <summary>
/// The scenes' objects, as the game's scenes would hold them: each builder creates what the scripts
/// look up, find by name or tag, or are handed in the inspector.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Loads a scene; the loads that the scripts ask for are answered the same way.
	/// </summary>
	public static void Load (string name) {
		// Set before loading, because LoadLevel clears the objects that are not kept and then
		// calls this callback.
		Host.SceneLoaded = Build;
		Application.LoadLevel (name);
	}

	static void Build (string name) {
		if (name == "MainMenuScene") {
			MainMenu ();
		} else if (name == "LevelSelection") {
			LevelSelect ();
		} else if (name.StartsWith ("Level")) {
			// Every LevelN scene gets the same 3 carrots and 60 s.
			Level (3, 60f);
		}
	}

	public static MainMenuClickListeners MainMenu () {
		Hud ();
		MainMenuClickListeners menu = new GameObject ("MainMenu").AddComponent<MainMenuClickListeners> ();
		menu.Sound = Button ("Sound", null);
		menu.Sound.AddComponent<SpriteRenderer> ();
		menu.Play = Button ("Play", null);
		menu.RateUs = Button ("RateUs", null);
		return menu;
	}

	public static LevelClickListeners LevelSelect () {
		Hud ();
		GameObject dark = new GameObject ("DarkButtons");
		GameObject bright = new GameObject ("BrightButtons");
		LevelClickListeners select = new GameObject ("LevelSelect").AddComponent<LevelClickListeners> ();
		for (int i = 1; i <= StaticVariables.MaxLevels; i++) {
			// Dark children are added in level order, so GetChild(0) is level 1's dark cover.
			new GameObject ("Dark" + i).transform.parent = dark.transform;
			// Needs a public field Level1 through LevelN on LevelClickListeners for every N up to
			// MaxLevels, or GetField returns null.
			typeof (LevelClickListeners).GetField ("Level" + i).SetValue (select, Button ("Level" + i, bright));
		}
		select.Back = Button ("Back", null);
		return select;
	}

	public static MainScript Level (int noofCarrots, float targetTime) {
		Hud ();
		MainScript level = new GameObject ("GameController").AddComponent<MainScript> ();
		level.NoofCarrots = noofCarrots;
		level.targetTime = targetTime;
		level.MainCamera = new GameObject ("MainCamera");
		level.MainCamera.AddComponent<SmoothFollowCS> ();
		level.MainCamera.AddComponent<OrbitCamera> ();
		level.SideCamera = new GameObject ("SideCamera");
		level.SideCamera.SetActive (false);
		level.Player = new GameObject ("Player");
		// The Rearing clip lasts 1.5 s, which the stub's Animation.IsPlaying measures against the
		// clock.
		level.Player.AddComponent<Animation> ().AddClip (new AnimationClip { length = 1.5f }, "Rearing");
		new GameObject ("HorseSound").AddComponent<AudioSource> ();
		foreach (string leg in new string[] { "Leg1", "Leg2" }) {
			GameObject legObj = new GameObject (leg);
			legObj.tag = leg;
			legObj.AddComponent<TrailRenderer> ().enabled = false;
		}
		level.Buttons = new GameObject ("Buttons");
		level.Bars = new GameObject ("Bars");
		level.Objective = new GameObject ("Objective");
		level.Objective.SetActive (false);
		level.TimeText = new GameObject ("TimeText").AddComponent<TextMesh> ();
		level.CarrotText = new GameObject ("CarrotText").AddComponent<TextMesh> ();
		level.PauseScreen = Dialog ("PauseScreen", true);
		level.ObjFail = Dialog ("ObjFail", false);
		level.ObjSuccess = Dialog ("ObjSuccess", false);
		return level;
	}

	static void Hud () {
		AudioScript audio = new GameObject ("HudCamera").AddComponent<AudioScript> ();
		// Both sources sit on one object, so they are assigned directly; GetComponent would only
		// ever return the first.
		audio.music = audio.gameObject.AddComponent<AudioSource> ();
		audio.click = audio.gameObject.AddComponent<AudioSource> ();
	}

	static GameObject Button (string name, GameObject parent) {
		GameObject button = new GameObject (name);
		button.AddComponent<BoxCollider> ();
		button.AddComponent<DialogButton> ();
		if (parent != null) {
			button.transform.parent = parent.transform;
		}
		return button;
	}

	// A hidden dialog; a Not now button left out stays empty.
	static GameObject Dialog (string name, bool notNow) {
		GameObject dialog = new GameObject (name);
		PauseMenuButtons buttons = dialog.AddComponent<PauseMenuButtons> ();
		buttons.MainMenuButton = Button ("MainMenu", dialog);
		if (notNow) {
			buttons.NotNowButton = Button ("NotNow", dialog);
			buttons.PauseObj = dialog;
		}
		buttons.Restart = Button ("Restart", dialog);
		// The buttons are children of the dialog, so while it is hidden they are not active in the
		// hierarchy and presses on them are ignored.
		dialog.SetActive (false);
		return dialog;
	}
}
