/*
 * Runs a five-day daily reward cycle. On start it compares the saved claim time with now, reopens
 * the claim once a day has passed, and drops the streak back to day one after two days without a
 * claim, then shows the reward panel. Claiming pays coins scaled by the day, or a locked plane on
 * day five, and saves the new claim time and day. Day and claim state live in SaveManager's saved
 * state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DailyRewards : MonoBehaviour {

	/// <summary>
	/// Seconds in one day; both the reopen test and the streak-reset test are measured in multiples
	/// of it.
	/// </summary>
	public float rewardTime = 86400f;

	public GameObject dailyRewardGo;
	public GameObject onRewardGo;
	public AudioSource rewardAudio;
	public Image[] rewardImgs;
	public Image[] statusImgs;
	public Sprite[] statusSprites;
	public Color[] rewardClaimColors;
	public PulsateGameObj[] pulsateGameObjs;

	public GameObject[] day5Rewards;
	public Image planeImg;
	public ShopItem[] shopItems;
	public Sprite[] planeSprites;

	public Image rewardImg;
	public Sprite coinSprite;
	public Text rewardText;
	[Header ("StaticTexts")]
	public Text[] dayTexts;
	public Text claimText,dailyRewardsText;

	float secsLeft;
	int planeIndex;

	IEnumerator Start () {

		dailyRewardGo.SetActive (false);

		// The panel is hidden before this one-frame wait, so it stays hidden unless the checks
		// below decide to show it.
		yield return null;

		for (int i = 0; i < dayTexts.Length; i++) {
			dayTexts [i].text = LocalizationManager.dayString;
		}

		claimText.text = LocalizationManager.claimString;
		dailyRewardsText.text = LocalizationManager.dailyRewardsString;
			
		// A zero time means no claim time was ever stored; it is set to now, so the first wait
		// starts from this launch.
		if (SaveManager.Instance.state.dailyRewardTime == 0) {
			SaveManager.Instance.state.dailyRewardTime = (ulong)DateTime.Now.Ticks;

		}
		ulong diff = (ulong)DateTime.Now.Ticks - SaveManager.Instance.state.dailyRewardTime;

		// Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds. Example: a claim 30
		// hours ago gives 86400 - 108000 = -21600 seconds left, which reopens the claim.
		secsLeft = rewardTime - (float)(diff / 10000000);

		if (secsLeft < 0 && SaveManager.Instance.state.rewardClaimed) {
			SaveManager.Instance.state.rewardClaimed = false;
			SaveManager.Instance.UpdateState ();

		}

		// This runs after the reopen above, so a claim 50 hours ago (secsLeft -93600, below
		// -86400) both clears the claimed flag and restarts the streak at day one.
		if (secsLeft < -rewardTime && !SaveManager.Instance.state.rewardClaimed) {
			SaveManager.Instance.state.rewardNo = 1;
			SaveManager.Instance.UpdateState ();
		}

		for (int i = 0; i < pulsateGameObjs.Length; i++) {
			pulsateGameObjs [i].enabled = false;
		}

		if(!SaveManager.Instance.state.rewardClaimed){
			onRewardGo.SetActive(false);

			ShowRewardGo ();
		}
	}

	void ShowRewardGo () {

		// VIP subscribers never see the panel.
		if(SaveManager.Instance.state.isVIPSub || SaveManager.Instance.state.isServerVIPSub){
			return;
		}
		dailyRewardGo.SetActive (true);

		// Days up to and including the current one get the claimed look; with rewardNo 3, slots 0
		// to 2 use colour 1 and the rest use colour 0.
		for (int i = 0; i < rewardImgs.Length; i++) {
			if (i < SaveManager.Instance.state.rewardNo) {
				rewardImgs [i].color = rewardClaimColors [1];
			} else {
				rewardImgs [i].color = rewardClaimColors [0];
			}
		}

		for (int i = 0; i < statusImgs.Length; i++) {
			if (i < SaveManager.Instance.state.rewardNo) {
				statusImgs [i].sprite = statusSprites [1];
			} else {
				statusImgs [i].sprite = statusSprites [0];
			}
		}

		// rewardNo is 1-based, so it must be at least 1 here; on day 3 slot 2 pulses.
		pulsateGameObjs [SaveManager.Instance.state.rewardNo-1].enabled = true;

		day5Rewards [0].SetActive (false);
		day5Rewards [1].SetActive (false);
		planeIndex = 0;
		// Day five offers the first locked shop item; planeIndex stays 0 when none is locked, and
		// 0 then means the coin reward.
		for (int i = 0; i < shopItems.Length; i++) {
			if(!shopItems[i].unlocked){
				day5Rewards [1].SetActive (true);
				planeImg.sprite = planeSprites [i];
				planeIndex = i;
				break;
			}
		}

		if (planeIndex == 0) {
			day5Rewards [0].SetActive (true);
		}
	}

	public void OnClickClaim () {
		// Days 1 to 4 pay rewardNo times 100 coins, so day 3 adds 300 to the stored special
		// points.
		if (SaveManager.Instance.state.rewardNo < 5) {
			rewardImg.sprite = coinSprite;
			rewardText.text = (SaveManager.Instance.state.rewardNo * 100) + " " + LocalizationManager.coinsRewardedString;
			int currentCoins = PlayerPrefs.GetInt ("SPECIALPOINTS");
			currentCoins += SaveManager.Instance.state.rewardNo * 100;
			PlayerPrefs.SetInt ("SPECIALPOINTS", currentCoins);

			MainMenuGUI.instance.specialPointsText.text = ScoreHandler.instance.specialPoints.ToString ();
		} else if (SaveManager.Instance.state.rewardNo == 5) {
			// planeIndex comes from the last ShowRewardGo call; when it is 0, day five pays 5
			// times 100 = 500 coins instead.
			if (planeIndex != 0) {
				rewardImg.sprite = planeSprites [planeIndex];
				rewardText.text = LocalizationManager.planeRewardedString;
				ShopHandler.instance.UnlockShopItemDailyReward (shopItems [planeIndex]);

			} else {
				rewardImg.sprite = coinSprite;
				rewardText.text = (SaveManager.Instance.state.rewardNo * 100) + " " + LocalizationManager.coinsRewardedString;
				int currentCoins = PlayerPrefs.GetInt ("SPECIALPOINTS");
				currentCoins += SaveManager.Instance.state.rewardNo * 100;
				PlayerPrefs.SetInt ("SPECIALPOINTS", currentCoins);
			}
		}

		StartCoroutine (OnClaim ());
	}

	IEnumerator OnClaim () {
		onRewardGo.SetActive (true);
		rewardAudio.Play ();
		// Progress is saved at once, before the 2 s reward display, so leaving during it keeps the
		// claim.
		SaveManager.Instance.state.rewardNo++;
		SaveManager.Instance.state.rewardClaimed = true;

		SaveManager.Instance.state.dailyRewardTime = (ulong)DateTime.Now.Ticks;

		// After day five the day counter wraps back to one.
		if (SaveManager.Instance.state.rewardNo > 5) {
			ResetReward ();
		}
		SaveManager.Instance.UpdateState ();

		yield return new WaitForSeconds (2f);
		dailyRewardGo.SetActive (false);
	}

	void ResetReward () {
		SaveManager.Instance.state.rewardNo = 1;
		SaveManager.Instance.UpdateState ();
	}
}
