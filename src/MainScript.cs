/*
 * Runs one level's frame loop. The timer counts down only while no pause, objective, success or
 * fail screen is shown and the horse is not rearing, and the control buttons and bars are hidden
 * in those states. Once the carrot count in StaticVariables reaches NoofCarrots, the next level is
 * unlocked in PlayerPrefs and the win sequence is scheduled. If time runs out first, the fail
 * screen is shown a single time. The win sequence switches to the side camera, plays the rearing
 * animation once and shows the success screen when the clip ends.
 */
using UnityEngine;
using System.Collections;

public class MainScript : MonoBehaviour {

	public int NoofCarrots;
	public GameObject Buttons;
	public GameObject Bars;
	public GameObject MainCamera;
	public GameObject Player;
	public GameObject SideCamera;
	public GameObject PauseScreen;
	public GameObject ObjFail;
	public GameObject ObjSuccess;
	public GameObject Objective;
	public float targetTime;
	public TextMesh TimeText;
	public TextMesh CarrotText;
	private AudioScript mAudioScript;
	private bool oneLevelFailed = false;
	private bool isonewin = true;
	private bool oneTimeAd=true;

	// Use this for initialization
	void Start () {
		AdNetwork.LoadInterstitail ();

		StaticVariables.reset ();
		
	}


	
	// Update is called once per frame
	void Update () {


		// SmoothFollowCS is used while isTouch is set and OrbitCamera when not touching on a
		// touch-screen device; when neither holds, the cameras are left as they are.
		if (StaticVariables.isTouch) {
			MainCamera.GetComponent<SmoothFollowCS>().enabled = true;
			MainCamera.GetComponent<OrbitCamera>().enabled = false;
		} else if (!StaticVariables.isTouch && StaticVariables.isTouchScreen) {
			MainCamera.GetComponent<SmoothFollowCS>().enabled = false;
			MainCamera.GetComponent<OrbitCamera>().enabled = true;
		}

		if (ObjSuccess.activeInHierarchy || PauseScreen.activeInHierarchy || ObjFail.activeInHierarchy || Objective.activeInHierarchy || Player.animation.IsPlaying ("Rearing")) {
			Buttons.SetActive(false);		Bars.SetActive(false);

		} else if (!ObjSuccess.activeInHierarchy || !PauseScreen.activeInHierarchy || !ObjFail.activeInHierarchy || !Objective.activeInHierarchy
		           || Player.animation.IsPlaying ("Rearing")) {
			Buttons.SetActive(true);				Bars.SetActive(true);
		}

		CarrotText.text = StaticVariables.CarrotCount.ToString(); 
		if (!PauseScreen.activeInHierarchy && !Objective.activeInHierarchy && !ObjSuccess.activeInHierarchy && !ObjFail.activeInHierarchy && !Player.animation.IsPlaying ("Rearing")) {
			// targetTime starts from the inspector value in seconds and keeps falling below zero
			// until a screen or the rearing animation stops it.
			targetTime -= Time.deltaTime;
			
		}
		TimeText.text = ToHourseMinutesSeconds(targetTime);
		
		// This branch runs on every frame once the target is met, so WinAnimPlay is invoked again
		// each frame, and isonewin limits the rearing and horse sound to one play.
		if (NoofCarrots <= StaticVariables.CarrotCount) {
			int nextlevel = PlayerPrefs.GetInt ("SelectedLevel") + 1;
			int currentlevel=PlayerPrefs.GetInt ("UnlockedLevels");
						// Unlocking only moves upward and stays within MaxLevels: winning level 3
						// with 5 unlocked leaves 5, winning it with 3 unlocked stores 4, and
						// winning the last level changes nothing.
						if (nextlevel<=StaticVariables.MaxLevels && currentlevel<nextlevel) {
							PlayerPrefs.SetInt ("UnlockedLevels", nextlevel);
						}

		if(oneTimeAd)
			{
			oneTimeAd = false;
			}
			Invoke("WinAnimPlay",2.0f);
			
		} else if (NoofCarrots > StaticVariables.CarrotCount && targetTime <= 0.0f && !oneLevelFailed) {
			
			// Set before the screen is shown so later frames skip this branch.
			oneLevelFailed = true;
			
			ObjFail.SetActive(true);

		}

		
	}


	void WinAnimPlay()
	{
		SideCamera.SetActive (true);
		MainCamera.SetActive (false);

		GameObject.FindWithTag ("Leg1").GetComponent<TrailRenderer> ().enabled=true;
		GameObject.FindWithTag ("Leg2").GetComponent<TrailRenderer> ().enabled=true;
		if(isonewin)
		{
			isonewin = false;			
			Player.animation.Play ("Rearing");
			GameObject.Find("HorseSound").audio.Play();
		}
		
		StartCoroutine (SuccessScreen ());
	}
	IEnumerator SuccessScreen()
	{
				// Waits for the full length of the rearing clip before showing the success screen.
				yield return new WaitForSeconds (Player.animation ["Rearing"].length);

				ObjSuccess.SetActive(true);
		}
	/// <summary>
	/// Formats as minutes and seconds; for 125.7, minutes is 2 and the remainder 5.7 truncates to
	/// 5, giving "02:05".
	/// </summary>
	private string ToHourseMinutesSeconds(float seconds){
		float fraction = seconds % 60;
		int minutes =  ((int) seconds)/60;
		return ToDualDigit (minutes) + ":" + ToDualDigit ((int)fraction);
	}

	private string ToMinutesSeconds(float seconds){
		
		float fraction = seconds % 60;
		int minutes =  ((int) seconds) /60 ;
		if (!ToDualDigit ((int)fraction).Equals ("00")) {
						return  ToDualDigit(minutes) + "Min, " + ToDualDigit ((int)fraction) + "Sec";
				} else {
						return  ToDualDigit(minutes) + "Minutes";
				}
		
	}
	/// <summary>
	/// Pads single digits with a leading zero: 7 becomes "07" and 12 stays "12".
	/// </summary>
	private string ToDualDigit(int value){
		if (value < 10) {
			return "0" + value;
		} else {
			return string.Empty + value;
		}
	}
}
