/*
 * Wires whichever pause-menu buttons are assigned, skipping null fields so the script can serve
 * screens that have fewer buttons. Presses play the click sound and releases act. Main menu shows
 * an ad, clears the pause flag and loads "MainMenuScene"; not-now hides the pause object; restart
 * reloads the current scene.
 */
using UnityEngine;

public class PauseMenuButtons : MonoBehaviour {

	public GameObject MainMenuButton;
	public GameObject NotNowButton;
	public GameObject PauseObj;
	public GameObject Restart;
	private AudioScript mAudioScript;



	// Use this for initialization
	void Start () {
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
		if(MainMenuButton!=null){
		MainMenuButton.GetComponent<DialogButton> ().TouchDown_Click_Event += MainMenuClickListener;
		MainMenuButton.GetComponent<DialogButton> ().TouchUp_Click_Event += MainMenuUpClickListener;
		}
		if(NotNowButton!=null){
		NotNowButton.GetComponent<DialogButton> ().TouchDown_Click_Event += NotNowClickListener;
		NotNowButton.GetComponent<DialogButton> ().TouchUp_Click_Event += NotNowUpClickListener;
		}
		if(Restart!=null){
		Restart.GetComponent<DialogButton> ().TouchDown_Click_Event += RestartClickListener;
		Restart.GetComponent<DialogButton> ().TouchUp_Click_Event += RestartUpClickListener;
		}
		
	}


	void MainMenuClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound ();
	}
	void MainMenuUpClickListener(GameObject sender) {
		AdNetwork.ShowUnityAdd ();
		// The static pause flag would otherwise stay set in the next scene.
		StaticVariables.game_Pause = false;
		Application.LoadLevel ("MainMenuScene");
		
	}

	void NotNowClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound ();
	}
	void NotNowUpClickListener(GameObject sender) {
		PauseObj.SetActive (false);

	}

	void RestartClickListener(GameObject sender) {
		// Restart requests its ad on press, one step before the reload on release.
		AdNetwork.ShowUnityAdd();
		mAudioScript.playButtonClickSound ();
	}
	void RestartUpClickListener(GameObject sender) {
		// Reloads by the index of the current scene, so the level restarts from its initial state.
		Application.LoadLevel (Application.loadedLevel);

		
	}
}
