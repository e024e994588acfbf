using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The ad network, Unity Ads, as the main menu uses it, and the game's store page.
/// </summary>
public static class AdNetwork {

	public static void loadAdNetwork () {
		if (!Advertisement.isInitialized) {
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		}
	}

	public static void LoadInterstitail () {
		loadAdNetwork ();
	}

	public static void ShowUnityAdd () {
		if (Advertisement.isReady (null)) {
			Advertisement.Show (null, null);
		}
	}

	public static string rateUsLink () {
		return "market://details?id=" + Application.bundleIdentifier;
	}
}
