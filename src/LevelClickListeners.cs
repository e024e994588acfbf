/*
 * Drives the level-select screen. Start reads the saved count of unlocked levels from PlayerPrefs,
 * hides the first that many dark buttons, enables colliders only on the matching bright buttons,
 * then subscribes press and release handlers on the ten level buttons and the back button. Each
 * press plays the click sound. Each release re-reads the unlocked count and, only when its level
 * number is within it, stores that number under "SelectedLevel" and loads the scene of the same
 * name. The AudioScript is fetched from "HudCamera" in Start, so the handlers depend on Start
 * having run first.
 */
using UnityEngine;

public class LevelClickListeners : MonoBehaviour {
/// <summary>
/// Assigned in the inspector; each level object must carry a DialogButton, since Start calls
/// GetComponent on it without a null check.
/// </summary>
public GameObject Level1;
	public GameObject Level2;
	public GameObject Level3;
	public GameObject Level4;
	public GameObject Level5;
	public GameObject Level6;
	public GameObject Level7;
	public GameObject Level8;
	public GameObject Level9;
	public GameObject Level10;

	public GameObject Back;

	/// <summary>
	/// Set in Start from the "HudCamera" object and shared by every press handler for the click
	/// sound.
	/// </summary>
	private AudioScript mAudioScript;

	// Use this for initialization
	void Start () {

		// GetInt returns 0 when the key is missing, so a first run counts as one unlocked level
		// and writes that back, which keeps level 1 playable.
		int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
		if(unlockedLevels== 0){
			unlockedLevels = 1;
			PlayerPrefs.SetInt("UnlockedLevels",unlockedLevels);
		}

		// Children of "DarkButtons" match levels by index, so child 0 is level 1; with 3 unlocked,
		// children 0 to 2 are deactivated and the rest stay active, so the object needs at least
		// that many children.
		GameObject tempobj = GameObject.Find("DarkButtons");
		for (int i = 0; i < unlockedLevels; i++) {

			GameObject levelobj = tempobj.transform.GetChild(i).gameObject;
			if(i< unlockedLevels){
			levelobj.SetActive(false);
			}



		}




		GameObject tempobj2 = GameObject.Find("BrightButtons");

				// Walks all MaxLevels children of "BrightButtons", each of which needs a
				// BoxCollider; with 3 unlocked, indices 0 to 2 get enabled colliders and the rest
				// are disabled.
				for (int i = 0; i < StaticVariables.MaxLevels; i++) {
					
			GameObject levelobj2 = tempobj2.transform.GetChild(i).gameObject;
						if(i< unlockedLevels){
							
						levelobj2.GetComponent<BoxCollider>().enabled = true;
						}else{
							levelobj2.GetComponent<BoxCollider>().enabled = false;
						}
					
					
				}



		// Fetched before any handler is subscribed, because every press handler plays its click
		// through it.
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
		// Each button follows the same pairing: press gives audio feedback, release performs the
		// action.
		Level1.GetComponent<DialogButton> ().TouchDown_Click_Event += Level1ClickListener;
		Level1.GetComponent<DialogButton> ().TouchUp_Click_Event += Level1UpClickListener;

		Level2.GetComponent<DialogButton> ().TouchDown_Click_Event += Level2ClickListener;
		Level2.GetComponent<DialogButton> ().TouchUp_Click_Event += Level2UpClickListener;

		Level3.GetComponent<DialogButton> ().TouchDown_Click_Event += Level3ClickListener;
		Level3.GetComponent<DialogButton> ().TouchUp_Click_Event += Level3UpClickListener;

		Level4.GetComponent<DialogButton> ().TouchDown_Click_Event += Level4ClickListener;
		Level4.GetComponent<DialogButton> ().TouchUp_Click_Event += Level4UpClickListener;

		Level5.GetComponent<DialogButton> ().TouchDown_Click_Event += Level5ClickListener;
		Level5.GetComponent<DialogButton> ().TouchUp_Click_Event += Level5UpClickListener;

		Level6.GetComponent<DialogButton> ().TouchDown_Click_Event += Level6ClickListener;
		Level6.GetComponent<DialogButton> ().TouchUp_Click_Event += Level6UpClickListener;

		Level7.GetComponent<DialogButton> ().TouchDown_Click_Event += Level7ClickListener;
		Level7.GetComponent<DialogButton> ().TouchUp_Click_Event += Level7UpClickListener;

		Level8.GetComponent<DialogButton> ().TouchDown_Click_Event += Level8ClickListener;
		Level8.GetComponent<DialogButton> ().TouchUp_Click_Event += Level8UpClickListener;

		Level9.GetComponent<DialogButton> ().TouchDown_Click_Event += Level9ClickListener;
		Level9.GetComponent<DialogButton> ().TouchUp_Click_Event += Level9UpClickListener;

		Level10.GetComponent<DialogButton> ().TouchDown_Click_Event += Level10ClickListener;
		Level10.GetComponent<DialogButton> ().TouchUp_Click_Event += Level10UpClickListener;


		Back.GetComponent<DialogButton> ().TouchDown_Click_Event += BackClickListener;
		Back.GetComponent<DialogButton> ().TouchUp_Click_Event += BackUpClickListener;

		mAudioScript.playMusic (-1);
	}

	void AddClickListerToButton(GameObject button){



		int currentlevel = PlayerPrefs.GetInt("UnlockedLevels");

	}




/// <summary>
/// Besides the click, level 1's press writes 1 under "currentLevel", a key no other handler in this
/// class reads or writes.
/// </summary>
void Level1ClickListener(GameObject sender) {

		PlayerPrefs.SetInt("currentLevel", 1);
		mAudioScript.playButtonClickSound ();
		
		
	}
	/// <summary>
	/// The guard re-reads PlayerPrefs at release time instead of relying on the collider state, so
	/// a locked level returns without loading anything.
	/// </summary>
	void Level1UpClickListener(GameObject sender) {
		int currentlevel = PlayerPrefs.GetInt("UnlockedLevels");
		if(currentlevel < 1){
			return;
		}
		// Stored before the scene change so the level scene can read which level is being played
		// and which one to unlock next.
		PlayerPrefs.SetInt("SelectedLevel", 1);
		// The scene name must match "Level1" through "Level10" as listed in the build settings.
		Application.LoadLevel("Level1");
		
	}

	void Level2ClickListener(GameObject sender) {
		
		mAudioScript.playButtonClickSound ();
		
		
	}
	void Level2UpClickListener(GameObject sender) {
		int currentlevel = PlayerPrefs.GetInt("UnlockedLevels");
		if(currentlevel < 2){
			return;
		}
		PlayerPrefs.SetInt("SelectedLevel", 2);
		Application.LoadLevel("Level2");
		
	}

	void Level3ClickListener(GameObject sender) {
		
		mAudioScript.playButtonClickSound ();
		
		
	}
	void Level3UpClickListener(GameObject sender) {
		int currentlevel = PlayerPrefs.GetInt("UnlockedLevels");
		if(currentlevel < 3){
			return;
		}
		PlayerPrefs.SetInt("SelectedLevel", 3);
		Application.LoadLevel("Level3");
		
	}

	void Level4ClickListener(GameObject sender) {
		
		mAudioScript.playButtonClickSound ();
		
		
	}
	void Level4UpClickListener(GameObject sender) {
		int currentlevel = PlayerPrefs.GetInt("UnlockedLevels");
		// With 3 levels unlocked, 3 < 4 holds here and the release returns without loading.
		if(currentlevel < 4){
			return;
		}
		PlayerPrefs.SetInt("SelectedLevel", 4);
		Application.LoadLevel("Level4");
		
	}

	void Level5ClickListener(GameObject sender) {
		
		mAudioScript.playButtonClickSound ();
		
		
	}
	void Level5UpClickListener(GameObject sender) {
		int currentlevel = PlayerPrefs.GetInt("UnlockedLevels");
		if(currentlevel < 5){
			return;
		}
		PlayerPrefs.SetInt("SelectedLevel", 5);
		Application.LoadLevel("Level5");
		
	}

	void Level6ClickListener(GameObject sender) {
		
		mAudioScript.playButtonClickSound ();
		
		
	}
	void Level6UpClickListener(GameObject sender) {

		int currentlevel = PlayerPrefs.GetInt("UnlockedLevels");
		if(currentlevel < 6){
			return;
		}
		PlayerPrefs.SetInt("SelectedLevel", 6);
		Application.LoadLevel("Level6");
		
	}

	void Level7ClickListener(GameObject sender) {
		
		mAudioScript.playButtonClickSound ();
		
		
	}
	void Level7UpClickListener(GameObject sender) {

		int currentlevel = PlayerPrefs.GetInt("UnlockedLevels");
		if(currentlevel < 7){
			return;
		}
		PlayerPrefs.SetInt("SelectedLevel", 7);
		Application.LoadLevel("Level7");
		
	}

	void Level8ClickListener(GameObject sender) {
		
		mAudioScript.playButtonClickSound ();
		
		
	}
	void Level8UpClickListener(GameObject sender) {

		int currentlevel = PlayerPrefs.GetInt("UnlockedLevels");
		if(currentlevel < 8){
			return;
		}
		PlayerPrefs.SetInt("SelectedLevel", 8);
		Application.LoadLevel("Level8");
		
	}

	void Level9ClickListener(GameObject sender) {
		
		mAudioScript.playButtonClickSound ();
		
		
	}
	void Level9UpClickListener(GameObject sender) {

		int currentlevel = PlayerPrefs.GetInt("UnlockedLevels");
		if(currentlevel < 9){
			return;
		}
		PlayerPrefs.SetInt("SelectedLevel", 9);
		Application.LoadLevel("Level9");
		
	}

	void Level10ClickListener(GameObject sender) {
		
		mAudioScript.playButtonClickSound ();
		
		
	}
	void Level10UpClickListener(GameObject sender) {

		int currentlevel = PlayerPrefs.GetInt("UnlockedLevels");
		if(currentlevel < 10){
			return;
		}
		PlayerPrefs.SetInt("SelectedLevel", 10);
		// The highest level this screen can open, provided the stored count has reached 10.
		Application.LoadLevel("Level10");
		
	}

	void BackClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound ();
	}
	void BackUpClickListener(GameObject sender) {
		// Leaves saved progress untouched and returns to the mode selection scene.
		Application.LoadLevel("ModeSelection");
	}
}
