/// <summary>
/// State shared by all scenes. The game's touch and pause controls set isTouch, isTouchScreen and
/// game_Pause; the level's pickups raise CarrotCount.
/// </summary>
public class StaticVariables {

	public static int MaxLevels = 10;
	public static bool soundsEnabled = true;
	public static bool isTouch;
	public static bool isTouchScreen;
	public static bool game_Pause;
	public static int CarrotCount;

	/// <summary>
	/// Starts a level afresh: no carrots collected and not paused.
	/// </summary>
	public static void reset () {
		CarrotCount = 0;
		game_Pause = false;
	}
}
