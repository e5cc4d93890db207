using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded videos, interstitials and the banner. A rewarded video's reward goes to the offer
/// that asked for it: rewardAdId 1 TrialPlane, 2 USJetFreeTrial, 3 DiwaliTrail.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public static GoogleMobileAdsDemoScript instance;

	void Awake () { instance = this; }

	public void ShowRewardVideo () {
		UnityAds.instance.ShowAd ("rewardedVideo");
	}

	public void HandleRewardBasedVideoRewarded () {
		if (SaveManager.Instance.state.rewardAdId == 1) {
			TrialPlane.instance.OnAdCompleted ();
		} else if (SaveManager.Instance.state.rewardAdId == 2) {
			USJetFreeTrial.instance.OnAdCompleted ();
		} else if (SaveManager.Instance.state.rewardAdId == 3) {
			DiwaliTrail.instance.OnAdCompleted ();
		}
	}

	public void GameOverI () {
		Advertisement.Show ("video", new ShowOptions ());
	}

	public void DestroyBanner () {
		Advertisement.Banner.Hide ();
	}
}
