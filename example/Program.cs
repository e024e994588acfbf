/*
 * Plays one session of the game end to end on the stub engine and prints what a player would see
 * at each step. Every load, whether made here or by a button script, goes through the scene
 * builder that Scenes.Load installs. After each load, one frame lets the new scripts run Start
 * before anything is pressed. Buttons are found by name, so each click reaches whichever object of
 * that name is active at that moment.
 */
using System;
using UnityEngine;

/// <summary>
/// Does Unity's part for a walk through the game: loads the scenes, runs frames of 0.1 s, presses
/// buttons, and prints what the player would see.
/// </summary>
class Program {

	static void Main () {
		Scenes.Load ("MainMenuScene");
		Frames (1);
		Show ("Menu");
		Click ("Sound");
		Show ("Sound off");
		Click ("Sound");
		Show ("Sound on");
		Click ("RateUs");
		Console.WriteLine ("Rate us opens " + Host.openedURL);
		// Play loads HorseSelection, which Scenes builds empty, so the walk loads level selection
		// itself.
		Click ("Play");

		Scenes.Load ("LevelSelection");
		Frames (1);
		Click ("Level2");
		Console.WriteLine ("Level 2 is locked: still in " + Application.loadedLevelName);
		Click ("Level1");
		Frames (1);
		MainScript level = GameObject.Find ("GameController").GetComponent<MainScript> ();
		// Level1 is built with 3 carrots, and each carrot is followed by 10 frames, or 1 s, so the
		// printed clock falls by about a second per line.
		while (StaticVariables.CarrotCount < level.NoofCarrots) {
			StaticVariables.CarrotCount++;
			Frames (10);
			Console.WriteLine ("Carrots " + level.CarrotText.text + ", time " + level.TimeText.text);
		}
		while (!level.ObjSuccess.activeSelf) {
			Frames (1);
		}
		Frames (1);
		Console.WriteLine ("Won: side camera " + level.SideCamera.activeSelf + ", success screen shown, UnlockedLevels " + PlayerPrefs.GetInt ("UnlockedLevels"));

		// Only the success dialog is active now, so Find reaches its Restart; the reload builds a
		// new GameController, which is looked up again below.
		Click ("Restart");
		Frames (1);
		level = GameObject.Find ("GameController").GetComponent<MainScript> ();
		Console.WriteLine ("Restarted " + Application.loadedLevelName + ": carrots " + StaticVariables.CarrotCount + ", time " + level.TimeText.text);
		Pause (level);
		Console.WriteLine ("Paused: time " + level.TimeText.text + ", buttons shown " + level.Buttons.activeSelf);
		Click ("NotNow");
		Frames (10);
		Console.WriteLine ("Not now: time " + level.TimeText.text + ", buttons shown " + level.Buttons.activeSelf);
		Pause (level);
		Click ("MainMenu");
		Console.WriteLine ("Back in the menu: game_Pause " + StaticVariables.game_Pause);
	}

	// What the game's pause control does.
	static void Pause (MainScript level) {
		level.PauseScreen.SetActive (true);
		StaticVariables.game_Pause = true;
		Frames (10);
	}

	static void Show (string title) {
		AudioScript audio = GameObject.Find ("HudCamera").GetComponent<AudioScript> ();
		Console.WriteLine (title + ": music playing " + audio.music.isPlaying + ", icon " + GameObject.Find ("Sound").GetComponent<SpriteRenderer> ().sprite.name);
	}

	static void Click (string name) {
		GameObject button = GameObject.Find (name);
		Host.Press (button);
		Host.Release (button);
	}

	static void Frames (int count) {
		for (int i = 0; i < count; i++) {
			Host.Frame (0.1f);
		}
	}
}
