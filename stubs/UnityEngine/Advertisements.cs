// Stand-in for Unity Ads (UnityEngine.Advertisements): it shows no real ad, it counts and logs the
// ads that the game asks for. An ad is ready once the network is initialised.
namespace UnityEngine.Advertisements {

	public class ShowOptions { }

	public static class Advertisement {
		public static bool isInitialized { get; set; }
		public static int shown;

		public static void Initialize (string appId, bool testMode) { isInitialized = true; }
		public static bool isReady (string zoneId) { return isInitialized; }

		public static void Show (string zoneId, ShowOptions options) {
			shown++;
			Debug.Log ("Ad shown");
		}
	}
}
