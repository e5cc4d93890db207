/*
 * Runs a holiday trial-plane offer on the menu. Start hides the trial panel and offer plane, waits
 * briefly, and fills the static labels from LocalizationManager. On a fixed set of dates it opens
 * the panel with the use button hidden, unless the trial shop item is already in use. From the
 * panel, watching a reward ad leads to OnAdCompleted, which reveals the use button, and
 * OnClickUsePlane hands the trial over to ShopGUI and hides the menu.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DiwaliTrail : MonoBehaviour {
    public static DiwaliTrail instance;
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

    public float trialTimeInSecs = 86400f;
    private bool init;

    void Awake () {
		instance = this;
	}

	/// <summary>
	/// Runs as a coroutine. The 0.1 s wait means LocalizationManager and ShopHandler.instance are
	/// first read after at least one frame has passed since Start began.
	/// </summary>
	IEnumerator Start () {
        init = false;
        trialPanel.SetActive(false);
        trialPlaneGo.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        init = true;

        fourthOfJulyText.text = LocalizationManager.happyDiwali;
        offerEndsText.text = LocalizationManager.offerEndsOn;
        tryThisPlaneFor24HrsText.text = LocalizationManager.tryThisPlane;
        offerEndsInText.text = LocalizationManager.offerEndsOn;
        startFreeTrialText.text = LocalizationManager.StartFreeTrialString;
        afterShortVideoText.text = LocalizationManager.afterShortVideoString;
        selectThisPlaneText.text = LocalizationManager.selectThisPlaneString;

        // Compares today's local date, as text from ToShortDateString under the current culture,
        // with fixed date strings. A match opens the panel automatically.
        if (DateTime.Now.ToShortDateString() == "11/5/2018" ||
        DateTime.Now.ToShortDateString() == "11/6/2018" ||
        DateTime.Now.ToShortDateString() == "11/7/2018" ||
        DateTime.Now.ToShortDateString() == "11/8/2018" ||
        DateTime.Now.ToShortDateString() == "11/9/2018" ||
        DateTime.Now.ToShortDateString() == "11/10/2018" ||
        DateTime.Now.ToShortDateString() == "11/11/2018" ||
        DateTime.Now.ToShortDateString() == "11/12/2018" ||
        DateTime.Now.ToShortDateString() == "11/13/2018" ||
        DateTime.Now.ToShortDateString() == "11/14/2018" ||
        DateTime.Now.ToShortDateString() == "11/15/2018") {
            // The panel is not pushed when the trial item is already the active shop item.
            // Otherwise the use button stays hidden until an ad has been watched.
            if (ShopHandler.instance.shopItemToUse != trialShopItem) {
                useButton.SetActive(false);
                OnClickTrialPlane();
            }
        }

        // A single-date check with the same effect as the block above.
        if (DateTime.Now.ToShortDateString() == "10/31/2018" ) {
            if (ShopHandler.instance.shopItemToUse != trialShopItem) {
                useButton.SetActive(false);
                OnClickTrialPlane();
            }
        }
	}

	/// <summary>
	/// Writes the selected shop item to the log on every frame.
	/// </summary>
	void Update () {
        Debug.Log("Selected: " + ShopHandler.instance.selectedItem);
	}

    public void OnClickTrialPlane () {
        SoundsManager.instance.PlayMenuButtonSound();
        trialPanel.SetActive(true);
    }

    public void OnClickCancle () {
        SoundsManager.instance.PlayMenuButtonSound();
        trialPanel.SetActive(false);
    }

    public void OnClickWatchAd () {
        SoundsManager.instance.PlayMenuButtonSound();

        // The value 3 marks this offer in the saved rewardAdId. TrialPlane uses 1 and
        // USJetFreeTrial uses 2 for the same field.
        SaveManager.Instance.state.rewardAdId = 3;
        SaveManager.Instance.UpdateState();

        GoogleMobileAdsDemoScript.instance.ShowRewardVideo();
    }

    /// <summary>
    /// Only reveals the use button. It also resets rewardAdId to 0 and saves, so the saved state no
    /// longer points at this offer.
    /// </summary>
    public void OnAdCompleted () {
        useButton.SetActive(true);

        SaveManager.Instance.state.rewardAdId = 0;
        SaveManager.Instance.UpdateState();
    }

    /// <summary>
    /// Unlike TrialPlane, this hides menuUI without consulting ModeSelector.canPlay.
    /// </summary>
    public void OnClickUsePlane () {
        SoundsManager.instance.PlayMenuButtonSound();
        ShopGUI.instance.OnClickPlayDiwaliTrial();
        trialPanel.SetActive(false);
        menuUI.SetActive(false);
    }
}
