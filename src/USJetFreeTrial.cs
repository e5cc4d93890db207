/*
 * Runs a one-off trial offer for a single plane, with a window of trialTimeInSecs. Start records
 * the window's start ticks the first time the saved start is zero and the offer is not yet over.
 * Update counts down from that start and shows the offer plane while the window is open. Once time
 * is up and no game is in progress, it marks the offer permanently over and reverts to
 * defaultItem. A watched reward ad only sets isUSJetTrial, which reveals the use button; the
 * window does not restart from the ad.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class USJetFreeTrial : MonoBehaviour {
    public static USJetFreeTrial instance;
    public ShopItem defaultItem;
    public ShopItem trialShopItem;

    public GameObject menuUI;
    public Text MenuTimerText;
    public GameObject trialPanel;
    public Text panelTimerText;
    public GameObject useButton;
    public GameObject trialPlaneGo;

    [Header("StaticText")]
    public Text offerEndsText;
    public Text tryNowForText;
    public Text freeText;
    public Text fourthOfJulyText;
    public Text tryThisPlaneFor24HrsText;
    public Text offerEndsInText;
    public Text startFreeTrialText;
    public Text afterShortVideoText;
    public Text selectThisPlaneText;

    private float secsLeft;

    /// <summary>
    /// 86400 s, or 24 hours, counted from gameStartTimeUSJet.
    /// </summary>
    public float trialTimeInSecs = 86400f;
    private bool init;

    void Awake () {
		instance = this;
	}
	
	IEnumerator Start () {
        init = false;
        trialPanel.SetActive(false);
        trialPlaneGo.SetActive(false);

        yield return new WaitForSeconds(1f);

        // A finished offer is never restarted, even if its saved start is zero. An existing start
        // is never overwritten.
        if (SaveManager.Instance.state.gameStartTimeUSJet == 0 &&
         !SaveManager.Instance.state.USJetTrialOver) {
            SaveManager.Instance.state.gameStartTimeUSJet = (ulong)DateTime.Now.Ticks;
            SaveManager.Instance.state.USJetTrialOver = false;
            SaveManager.Instance.UpdateState();
        }

        init = true;
	}

    void Update () {
        if (!init) {
            return;
        }

        if (!SaveManager.Instance.state.USJetTrialOver) {
            trialPlaneGo.SetActive(true);
            // Same tick arithmetic as TrialPlane. Example: 3700 s after the start leaves 82700 s,
            // which gives h 22, m 58 and s 20, so the menu shows 22:58:20.
            ulong gt = (ulong)DateTime.Now.Ticks - SaveManager.Instance.state.gameStartTimeUSJet;
            secsLeft = trialTimeInSecs - (float)(gt / 10000000);

            int h = (int)(secsLeft / 3600f);
            secsLeft -= h * 3600;
            int m = (int)(secsLeft / 60f);
            int s = (int)(secsLeft % 60f);

            if (h > 0) {
                panelTimerText.text = h.ToString("00") + LocalizationManager.hourString + " " + m.ToString("00") + LocalizationManager.minString + " " + s.ToString("00") + LocalizationManager.secString;
            } else if (m > 0) {
                panelTimerText.text = m.ToString("00") + LocalizationManager.minString + " " + s.ToString("00") + LocalizationManager.secString;
            } else {
                panelTimerText.text = s.ToString("00") + LocalizationManager.secString;
            }

            MenuTimerText.text = h.ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00");
        } else {
            trialPlaneGo.SetActive(false);
        }

        // Follows isUSJetTrial. Only OnAdCompleted sets it, and only the expiry block below clears
        // it.
        if (SaveManager.Instance.state.isUSJetTrial) {
            useButton.SetActive(true);
        } else {
            useButton.SetActive(false);
        }

        // Compared strictly below zero. Expiry waits until no game is running, then clears the
        // trial flag, marks the offer over and reverts the active plane before saving.
        if (!SaveManager.Instance.state.USJetTrialOver && secsLeft < 0f && GameManager.instance.gameState != GameManager.GameState.game) {
            SaveManager.Instance.state.isUSJetTrial = false;
            SaveManager.Instance.state.USJetTrialOver = true;

            ShopHandler.instance.SetShopItemToUse(defaultItem);

            SaveManager.Instance.UpdateState();
        }

        // Labels are reassigned on every frame, so a change in LocalizationManager's strings shows
        // on the next frame.
        offerEndsText.text = LocalizationManager.offerEndsString;
        tryNowForText.text = LocalizationManager.tryNowForString;
        freeText.text = LocalizationManager.freeString;
        fourthOfJulyText.text = LocalizationManager.fourthOfJulyString;
        tryThisPlaneFor24HrsText.text = LocalizationManager.tryThisPlaneFor24HrsString;
        offerEndsInText.text = LocalizationManager.ValidFor;
        startFreeTrialText.text = LocalizationManager.StartFreeTrialString;
        afterShortVideoText.text = LocalizationManager.afterShortVideoString;
        selectThisPlaneText.text = LocalizationManager.selectThisPlaneString;
    }

    public void OnClickUSJetTrialPlane () {
        SoundsManager.instance.PlayMenuButtonSound();
        trialPanel.SetActive(true);
    }

    public void OnClickCancle () {
        SoundsManager.instance.PlayMenuButtonSound();
        trialPanel.SetActive(false);
    }

    public void OnClickWatchAd () {
        SoundsManager.instance.PlayMenuButtonSound();

        // The value 2 marks this offer as the target of the reward video in the saved state.
        SaveManager.Instance.state.rewardAdId = 2;
        SaveManager.Instance.UpdateState();

        GoogleMobileAdsDemoScript.instance.ShowRewardVideo();
    }

    public void OnAdCompleted () {
        // Returns early when the flag is already set. rewardAdId is cleared only when the flag is
        // newly set.
        if (SaveManager.Instance.state.isUSJetTrial) {
            return;
        }

        SaveManager.Instance.state.rewardAdId = 0;
        SaveManager.Instance.state.isUSJetTrial = true;
        SaveManager.Instance.UpdateState();
    }

    /// <summary>
    /// Unlike TrialPlane, this hides menuUI without consulting ModeSelector.canPlay.
    /// </summary>
    public void OnClickUsePlane () {
        SoundsManager.instance.PlayMenuButtonSound();
        ShopGUI.instance.OnClickPlayUSJetTrial();
        trialPanel.SetActive(false);
        menuUI.SetActive(false);
    }
}
