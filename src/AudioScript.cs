using UnityEngine;

/// <summary>
/// Music and the button click, on HudCamera. Both play only while StaticVariables.soundsEnabled.
/// </summary>
public class AudioScript : MonoBehaviour {

	public AudioSource music;
	public AudioSource click;

	/// <summary>
	/// -2 stops the music; -1 plays it.
	/// </summary>
	public void playMusic (int state) {
		if (state == -2) {
			music.Stop ();
		} else if (state == -1 && StaticVariables.soundsEnabled) {
			music.Play ();
		}
	}

	public void playButtonClickSound () {
		if (StaticVariables.soundsEnabled) {
			click.Play ();
		}
	}
}
