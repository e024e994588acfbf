/*
 * Runs the main menu. Start initialises the ad network and Unity Ads, wires the sound, play and
 * rate buttons, starts the music and shows the sound icon that matches
 * StaticVariables.soundsEnabled. Releasing play keeps this object alive through the load of
 * "HorseSelection" so that its coroutine can show an ad there, after which the object destroys
 * itself.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using System.Collections;

public class MainMenuClickListeners : MonoBehaviour {

	public GameObject Sound;
	public GameObject Play;
	public GameObject RateUs;
	private AudioScript mAudioScript;

	// Use this for initialization
	void Start () 
	{
		AdNetwork.loadAdNetwork ();
		
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);

		Sound.GetComponent<DialogButton> ().TouchDown_Click_Event += SoundClickListener;
		Play.GetComponent<DialogButton> ().TouchDown_Click_Event += PlayClickListener;
		Play.GetComponent<DialogButton> ().TouchUp_Click_Event += PlayUpClickListener;
		RateUs.GetComponent<DialogButton> ().TouchDown_Click_Event += RateUsClickListener;
		RateUs.GetComponent<DialogButton> ().TouchUp_Click_Event += RateUsUpClickListener;
		mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioScript> ();
		mAudioScript.playMusic (-1);

		// The flag is a static field, so the icon matches any toggle made earlier while the app
		// has been running.
		if(StaticVariables.soundsEnabled){
			Sound.GetComponent<SpriteRenderer>().sprite = Resources.Load("sound", typeof(Sprite)) as Sprite;
		}else{
			Sound.GetComponent<SpriteRenderer>().sprite = Resources.Load("SoundOff", typeof(Sprite)) as Sprite;

		}

		
		
	}
	void RateUsClickListener(GameObject sender) {
		
		mAudioScript.playButtonClickSound ();
		
	}


	void RateUsUpClickListener(GameObject sender) {
		Application.OpenURL (AdNetwork.rateUsLink ());
	}

	void SoundClickListener(GameObject sender) {
		// Flips the shared flag, then swaps the icon and calls playMusic with -1 or -2 according
		// to the new state.
		StaticVariables.soundsEnabled = !StaticVariables.soundsEnabled;
		if (StaticVariables.soundsEnabled) {
			Sound.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sound", typeof(Sprite)) as Sprite;
			mAudioScript.playMusic (-1);

		} else {
			Sound.GetComponent<SpriteRenderer>().sprite = Resources.Load("SoundOff", typeof(Sprite)) as Sprite;
			mAudioScript.playMusic (-2);
			
		}
		
	}

	void PlayClickListener(GameObject sender) {
		
		mAudioScript.playButtonClickSound ();
		
	}
	void PlayUpClickListener(GameObject sender) {
		// Must come before the load; otherwise the scene change would destroy this object and stop
		// the coroutine.
		DontDestroyOnLoad(gameObject);
		StartCoroutine(ShowAdWhenReady());
		Application.LoadLevel("HorseSelection");
		
	}



	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Polls once per frame until an ad is ready, with no timeout, then shows it. This object is
	/// kept across the scene load until then.
	/// </summary>
	IEnumerator ShowAdWhenReady() {
		while (!Advertisement.isReady(null)) yield return null;
		Advertisement.Show(null, null);
		// The object was kept alive only for the ad, so it removes itself once the ad has been
		// shown.
		Destroy(gameObject);
	}
}
