/*
 * Initializes Unity Ads in test mode on Awake and shows a video for a placement on request. A
 * fully watched ad triggers the reward handler of GoogleMobileAdsDemoScript.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour {
	public static  UnityAds instance;
	[SerializeField]
	string gameID = "YOUR_UNITY_ADS_GAME_ID";

	void Awake( ) {
		instance = this;
		Advertisement.Initialize (gameID, true);
	}

	public void ShowAd (string zone = "") {
		// An empty zone becomes null, which asks for the default placement.
		if (string.Equals(zone, string.Empty)) {
			zone = null;
		}

		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackhandler;

		// If no ad is ready, nothing is shown and the callback never runs.
		if (Advertisement.IsReady (zone)) {
			Advertisement.Show (zone, options);
		}

	}


	void AdCallbackhandler (ShowResult result){
		switch (result) {
		case ShowResult.Finished:
			// Skipped and failed ads give no reward.
			GoogleMobileAdsDemoScript.instance.HandleRewardBasedVideoRewarded ();
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			
			break;
		}
	}
	IEnumerator WaitForAd() {
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;

		yield return null;

		while (Advertisement.isShowing) {
			yield return null;
		}

		Time.timeScale = currentTimeScale;
	}
}
