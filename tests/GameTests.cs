/*
 * Checks each behaviour of the game's scripts against the example's scenes. Time moves only
 * through 0.1 s frames, and input comes only through Host presses and releases. The constructor
 * resets the statics that the scripts read and loads Empty, which unloads every object not kept
 * and leaves Build installed as the load callback. Parallel runs are turned off because
 * PlayerPrefs, StaticVariables, Advertisement and Host are static and shared between tests.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// A test for each job of the game, run on the example's scenes with frames of 0.1 s, then the rules
/// that the jobs rest on. Each starts from clean PlayerPrefs, StaticVariables and ads, in an empty
/// scene.
/// </summary>
public class GameTests {

	public GameTests () {
		PlayerPrefs.DeleteAll ();
		StaticVariables.soundsEnabled = true;
		StaticVariables.isTouch = false;
		StaticVariables.isTouchScreen = false;
		StaticVariables.game_Pause = false;
		StaticVariables.CarrotCount = 0;
		Advertisement.isInitialized = false;
		Advertisement.shown = 0;
		Host.openedURL = null;
		Scenes.Load ("Empty");
	}

	static void Frames (int count) {
		for (int i = 0; i < count; i++) {
			Host.Frame (0.1f);
		}
	}

	static AudioScript Hud () {
		return GameObject.Find ("HudCamera").GetComponent<AudioScript> ();
	}

	// Press, which must play the click, then release.
	static void Click (GameObject button) {
		Host.Press (button);
		// This needs sounds on and a HudCamera in the scene, or the helper fails on the press.
		Assert.True (Hud ().click.isPlaying);
		Host.Release (button);
	}

	static PauseMenuButtons Paused (MainScript level) {
		// The first frame runs the level's Start. The second starts the pause screen's
		// PauseMenuButtons, since the stub only starts scripts that are active in the hierarchy.
		Frames (1);
		level.PauseScreen.SetActive (true);
		StaticVariables.game_Pause = true;
		Frames (1);
		return level.PauseScreen.GetComponent<PauseMenuButtons> ();
	}

	// A level of one carrot, collected after its first frame.
	static MainScript WonLevel (float targetTime) {
		MainScript level = Scenes.Level (1, targetTime);
		Frames (1);
		StaticVariables.CarrotCount = 1;
		Frames (1);
		return level;
	}

	[Theory]
	[InlineData (true, "Sound")]
	[InlineData (false, "SoundOff")]
	public void MenuStartSetsUpAdsMusicAndSoundIcon (bool sounds, string icon) {
		StaticVariables.soundsEnabled = sounds;
		Scenes.Load ("MainMenuScene");
		Frames (1);
		Assert.True (Advertisement.isInitialized);
		Assert.Equal (sounds, Hud ().music.isPlaying);
		Assert.Equal (icon, GameObject.Find ("Sound").GetComponent<SpriteRenderer> ().sprite.name);
	}

	[Fact]
	public void SoundPressTogglesIconAndMusic () {
		GameObject sound = Scenes.MainMenu ().Sound;
		Frames (1);
		Host.Press (sound);
		Assert.False (StaticVariables.soundsEnabled);
		Assert.Equal ("SoundOff", sound.GetComponent<SpriteRenderer> ().sprite.name);
		Assert.False (Hud ().music.isPlaying);
		Host.Press (sound);
		Assert.True (StaticVariables.soundsEnabled);
		Assert.Equal ("Sound", sound.GetComponent<SpriteRenderer> ().sprite.name);
		Assert.True (Hud ().music.isPlaying);
	}

	[Fact]
	public void RateUsOpensStorePage () {
		GameObject rateUs = Scenes.MainMenu ().RateUs;
		Frames (1);
		Click (rateUs);
		Assert.Equal ("market://details?id=" + Application.bundleIdentifier, Host.openedURL);
	}

	// An ad not ready yet at the release is shown once it is, in the next scene.
	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void PlayShowsAdAndLoadsHorseSelection (bool ready) {
		GameObject play = Scenes.MainMenu ().Play;
		Frames (1);
		Advertisement.isInitialized = ready;
		Click (play);
		Assert.Equal (ready ? 1 : 0, Advertisement.shown);
		Assert.Equal ("HorseSelection", Application.loadedLevelName);
		Advertisement.isInitialized = true;
		// HorseSelection has no case in Build, so only objects kept through DontDestroyOnLoad
		// still get frames here.
		Frames (2);
		Assert.Equal (1, Advertisement.shown);
	}

	[Theory]
	[InlineData (0, 1)]
	[InlineData (3, 3)]
	public void LevelSelectStartShowsUnlockedLevels (int stored, int unlocked) {
		PlayerPrefs.SetInt ("UnlockedLevels", stored);
		Scenes.Load ("LevelSelection");
		Frames (1);
		Assert.Equal (unlocked, PlayerPrefs.GetInt ("UnlockedLevels"));
		Transform dark = GameObject.Find ("DarkButtons").transform;
		Transform bright = GameObject.Find ("BrightButtons").transform;
		for (int i = 0; i < StaticVariables.MaxLevels; i++) {
			// i counts from 0, so level i+1 is unlocked when i < unlocked. A stored 0 becomes 1,
			// which leaves only level 1 bright and uncovered.
			Assert.Equal (i >= unlocked, dark.GetChild (i).gameObject.activeSelf);
			Assert.Equal (i < unlocked, bright.GetChild (i).gameObject.GetComponent<BoxCollider> ().enabled);
		}
		Assert.True (Hud ().music.isPlaying);
	}

	[Theory]
	[InlineData (1)]
	[InlineData (10)]
	public void UnlockedLevelIsSelectedAndLoaded (int number) {
		PlayerPrefs.SetInt ("UnlockedLevels", 10);
		PlayerPrefs.SetInt ("SelectedLevel", 3);
		Scenes.Load ("LevelSelection");
		Frames (1);
		Click (GameObject.Find ("Level" + number));
		Assert.Equal (number == 1 ? 1 : 0, PlayerPrefs.GetInt ("currentLevel"));
		Assert.Equal (number, PlayerPrefs.GetInt ("SelectedLevel"));
		Assert.Equal ("Level" + number, Application.loadedLevelName);
	}

	[Fact]
	public void BackLoadsModeSelection () {
		GameObject back = Scenes.LevelSelect ().Back;
		Frames (1);
		Click (back);
		Assert.Equal ("ModeSelection", Application.loadedLevelName);
	}

	[Fact]
	public void LevelStartLoadsInterstitialAndResets () {
		// These are leftovers from an earlier level that the level's Start must clear.
		StaticVariables.CarrotCount = 5;
		StaticVariables.game_Pause = true;
		Scenes.Load ("Level1");
		Frames (1);
		Assert.True (Advertisement.isInitialized);
		Assert.Equal (0, StaticVariables.CarrotCount);
		Assert.False (StaticVariables.game_Pause);
	}

	[Fact]
	public void HudShowsCarrotsAndCountdown () {
		MainScript level = Scenes.Level (3, 125.3f);
		Frames (1);
		StaticVariables.CarrotCount = 2;
		Frames (5);
		Assert.Equal ("2", level.CarrotText.text);
		// Six frames take 0.6 s off 125.3, leaving 124.7 s, which is expected as whole minutes and
		// seconds, 02:04.
		Assert.Equal ("02:04", level.TimeText.text);
		Assert.True (level.Buttons.activeSelf && level.Bars.activeSelf);
	}

	[Fact]
	public void CameraFollowsWhileTouchingAndOrbitsOnTouchScreenOtherwise () {
		MainScript level = Scenes.Level (3, 60f);
		SmoothFollowCS follow = level.MainCamera.GetComponent<SmoothFollowCS> ();
		OrbitCamera orbit = level.MainCamera.GetComponent<OrbitCamera> ();
		Frames (1);
		Assert.True (follow.enabled && orbit.enabled);
		// A touch screen without a touch leaves only orbit on, and a touch as well leaves only
		// follow on; with neither flag set, both stay enabled.
		StaticVariables.isTouchScreen = true;
		Frames (1);
		Assert.True (!follow.enabled && orbit.enabled);
		StaticVariables.isTouch = true;
		Frames (1);
		Assert.True (follow.enabled && !orbit.enabled);
	}

	[Fact]
	public void WinUnlocksNextLevelThenRearsOnceAndShowsSuccess () {
		PlayerPrefs.SetInt ("SelectedLevel", 1);
		PlayerPrefs.SetInt ("UnlockedLevels", 1);
		MainScript level = WonLevel (60f);
		Assert.Equal (2, PlayerPrefs.GetInt ("UnlockedLevels"));
		// WonLevel ends at 0.2 s. At 2.0 s the side camera is still off, and by 2.3 s it is on.
		Frames (18);
		Assert.False (level.SideCamera.activeSelf);
		Frames (3);
		Assert.True (level.SideCamera.activeSelf && !level.MainCamera.activeSelf);
		Assert.True (GameObject.Find ("Leg1").GetComponent<TrailRenderer> ().enabled);
		Assert.True (GameObject.Find ("Leg2").GetComponent<TrailRenderer> ().enabled);
		Assert.True (level.Player.animation.IsPlaying ("Rearing"));
		Assert.True (GameObject.Find ("HorseSound").audio.isPlaying);
		Assert.False (level.ObjSuccess.activeSelf);
		// The extra 1.6 s outlasts the 1.5 s Rearing clip that Scenes.Level adds, so rearing has
		// ended and success is shown.
		Frames (16);
		Assert.True (level.ObjSuccess.activeSelf);
		Assert.False (level.Player.animation.IsPlaying ("Rearing"));
	}

	[Fact]
	public void FailShowsOnceWhenTimeRunsOut () {
		MainScript level = Scenes.Level (2, 0.5f);
		// With a 0.5 s limit, fail is still hidden after 0.4 s and shown after 0.6 s; hiding it by
		// hand afterwards must not bring it back.
		Frames (4);
		Assert.False (level.ObjFail.activeSelf);
		Frames (2);
		Assert.True (level.ObjFail.activeSelf);
		level.ObjFail.SetActive (false);
		Frames (2);
		Assert.False (level.ObjFail.activeSelf);
	}

	[Fact]
	public void MainMenuButtonShowsAdUnpausesAndLoadsMenu () {
		PauseMenuButtons pause = Paused (Scenes.Level (3, 60f));
		Click (pause.MainMenuButton);
		Assert.Equal (1, Advertisement.shown);
		Assert.False (StaticVariables.game_Pause);
		Assert.Equal ("MainMenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void NotNowHidesPauseAndClockRunsAgain () {
		MainScript level = Scenes.Level (3, 60f);
		Click (Paused (level).NotNowButton);
		Assert.False (level.PauseScreen.activeSelf);
		Frames (10);
		// Of the twelve frames, one is spent paused; 60 less 1.1 s is 58.9 s, which gives 00:58.
		Assert.Equal ("00:58", level.TimeText.text);
	}

	[Fact]
	public void RestartShowsAdAndReloadsLevelAfresh () {
		Scenes.Load ("Level1");
		MainScript level = GameObject.Find ("GameController").GetComponent<MainScript> ();
		PauseMenuButtons pause = Paused (level);
		StaticVariables.CarrotCount = 2;
		// The ad must show on the press, while the reload happens only on the release.
		Host.Press (pause.Restart);
		Assert.Equal (1, Advertisement.shown);
		Host.Release (pause.Restart);
		Assert.Equal ("Level1", Application.loadedLevelName);
		Assert.NotSame (level, GameObject.Find ("GameController").GetComponent<MainScript> ());
		Frames (1);
		Assert.Equal (0, StaticVariables.CarrotCount);
	}

	[Theory]
	[InlineData (10, 10)]
	[InlineData (1, 4)]
	public void UnlockNeverPassesTenNorLowers (int selected, int unlocked) {
		PlayerPrefs.SetInt ("SelectedLevel", selected);
		PlayerPrefs.SetInt ("UnlockedLevels", unlocked);
		// Level 10 won with 10 unlocked stays at 10, and level 1 won with 4 unlocked keeps 4
		// rather than dropping to 2.
		WonLevel (60f);
		Assert.Equal (unlocked, PlayerPrefs.GetInt ("UnlockedLevels"));
	}

	[Fact]
	public void GoalReachedAsTimeRunsOutStillWins () {
		PlayerPrefs.SetInt ("SelectedLevel", 1);
		// The 0.15 s limit runs out between the frame before the carrot is set and the frame after
		// it, so time is up and the goal is met at the same frame, and the win must take
		// precedence.
		MainScript level = WonLevel (0.15f);
		Assert.Equal (2, PlayerPrefs.GetInt ("UnlockedLevels"));
		Frames (21);
		Assert.False (level.ObjFail.activeSelf);
		Assert.True (level.SideCamera.activeSelf);
	}

	[Fact]
	public void LockedLevelReleaseDoesNothingEvenWithColliderEnabled () {
		LevelClickListeners select = Scenes.LevelSelect ();
		Frames (1);
		// Turning the collider on by hand gets the press past the stub's collider check, so only
		// the level's own lock can stop the load.
		select.Level2.GetComponent<BoxCollider> ().enabled = true;
		Host.Press (select.Level2);
		Host.Release (select.Level2);
		Assert.Equal ("Empty", Application.loadedLevelName);
		Assert.Equal (0, PlayerPrefs.GetInt ("SelectedLevel"));
	}

	[Fact]
	public void DialogWithEmptyButtonStartsAndItsButtonsWork () {
		MainScript level = Scenes.Level (3, 60f);
		Frames (1);
		// ObjFail was built without a Not now button, so its NotNowButton and PauseObj stay empty;
		// the frame after it is shown starts its script.
		level.ObjFail.SetActive (true);
		Frames (1);
		Host.Press (level.ObjFail.GetComponent<PauseMenuButtons> ().Restart);
		Assert.Equal (1, Advertisement.shown);
	}

	[Theory]
	[InlineData (0)]
	[InlineData (1)]
	[InlineData (2)]
	[InlineData (3)]
	[InlineData (4)]
	public void OverlayOrRearingStopsClockAndHidesControls (int overlay) {
		MainScript level = Scenes.Level (3, 60f);
		Frames (1);
		GameObject[] overlays = { level.PauseScreen, level.Objective, level.ObjSuccess, level.ObjFail };
		// Cases 0 to 3 each show one overlay, and case 4 plays Rearing instead.
		if (overlay < overlays.Length) {
			overlays [overlay].SetActive (true);
		} else {
			level.Player.animation.Play ("Rearing");
		}
		Frames (10);
		// After the first frame the clock reads 59.9 s. Still reading 00:59 ten frames later shows
		// the clock stopped, since 58.9 would give 00:58.
		Assert.Equal ("00:59", level.TimeText.text);
		Assert.False (level.Buttons.activeSelf || level.Bars.activeSelf);
	}
}
