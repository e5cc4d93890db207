/*
 * Runs a rotating free-trial offer: one plane from trailShopItems is today's plane, shown in two
 * preview images, and a reward ad starts a timed trial of it. Start and OnEnable restore or seed
 * the saved trial start, game start, rotation deadline and chosen plane name. Update then counts
 * down either the active trial or the time to the next rotation. CorrectTimer rotates the plane
 * when that countdown leaves its range. Update ends an expired trial outside gameplay by reverting
 * to defaultItem. The isTrial and planeTried flags in SaveManager's state carry the offer across
 * sessions.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TrialPlane : MonoBehaviour {
    public static TrialPlane instance;
    public ShopItem defaultItem;
    public ShopItem[] trailShopItems;
    public ShopItem todayShopItem;

    public GameObject menuUI;
    public Text MenuTimerText;
    public GameObject trialPanel;
    public Image[] previewShopItemImg;
    public GameObject[] heliBlades;
    public GameObject[] droneBlades;
    public GameObject[] ufoLights;
    public Text panelTimerText;
    public GameObject useButton;
    public GameObject trialPlaneGo;

    [Header("StaticText")]
    public Text freeTrialText;
    public Text tryThisPlaneText;
    public Text tryThisPlaneForText;
    public Text mins10Text;
    public Text offerEndsInText;
    public Text afterShortVideoAdText;
    public Text startFreeTrialText;
    public Text selectThisPlaneText;

    private float secsLeft;
    /// <summary>
    /// Full remaining seconds. secsLeft is cut down to the remainder below one hour for formatting,
    /// so CorrectTimer reads this value instead.
    /// </summary>
    private float sLeft;
    private bool notificationSet;

    /// <summary>
    /// Trial length of 600 s, counted from the saved trytime.
    /// </summary>
    public float trialTimeInSecs = 600f;
    /// <summary>
    /// Rotation period for today's plane. Also used to seed the deadline and to step it forward or
    /// back.
    /// </summary>
    public float trialTimeForNewPlanes = 86400f;
    private bool init;

    void Awake () {
        instance = this;
    }

    IEnumerator Start () {
        init = false;
        notificationSet = false;
        trialPanel.SetActive(false);
        trialPlaneGo.SetActive(false);

        // Update does nothing while init is false. That covers this 1 s wait before
        // SaveManager.Instance is first read.
        yield return new WaitForSeconds(1f);

        // A zero trytime counts as never set. It is seeded with the current ticks, and isTrial is
        // cleared.
        if (SaveManager.Instance.state.trytime == 0) {
            SaveManager.Instance.state.isTrial = false;
            SaveManager.Instance.state.trytime = (ulong)DateTime.Now.Ticks;
        }
        // timeForNewTrialPlane is a deadline in seconds measured from gameStartTime, not a
        // remaining time. CorrectTimer steps it by one period whenever the countdown leaves its
        // range.
        if (SaveManager.Instance.state.timeForNewTrialPlane <= 0f) {
            SaveManager.Instance.state.timeForNewTrialPlane = trialTimeForNewPlanes;
        }
        if (SaveManager.Instance.state.gameStartTime == 0) {
            SaveManager.Instance.state.gameStartTime = (ulong)DateTime.Now.Ticks;
        }
        // An empty saved name is seeded from the inspector's todayShopItem. A saved name that
        // matches no entry in trailShopItems leaves the inspector value in place.
        if (SaveManager.Instance.state.todayShopItem == string.Empty) {
            SaveManager.Instance.state.todayShopItem = todayShopItem.gameObject.name;
        } else {
            for (int i = 0; i < trailShopItems.Length; i++) {
                if (SaveManager.Instance.state.todayShopItem == trailShopItems[i].gameObject.name) {
                    todayShopItem = trailShopItems[i];
                }
            }
        }
        // Both previews take the plane's SpriteRenderer sprite, so every candidate item needs a
        // SpriteRenderer.
        previewShopItemImg[0].sprite = todayShopItem.GetComponent<SpriteRenderer>().sprite;
        previewShopItemImg[1].sprite = todayShopItem.GetComponent<SpriteRenderer>().sprite;
        ExtendedPlaneObjects();
        SaveManager.Instance.UpdateState();

        freeTrialText.text = LocalizationManager.MenuFreeTrialTextString;
        tryThisPlaneText.text = LocalizationManager.TryThisPlaneTextString;
        tryThisPlaneForText.text = LocalizationManager.tryThisPlaneFor;
        mins10Text.text = LocalizationManager.mins10String;
        offerEndsInText.text = LocalizationManager.offerEndsInString;
        afterShortVideoAdText.text = LocalizationManager.afterShortVideoString;
        startFreeTrialText.text = LocalizationManager.StartFreeTrialString;
        selectThisPlaneText.text = LocalizationManager.selectThisPlaneString;

        init = true;
    }

    /// <summary>
    /// Repeats Start's setup on every enable. On the first enable this runs before Start, which
    /// then clears init again for its 1 s wait. The previews are set before the null check, so they
    /// show the current plane even when saved state is not ready yet.
    /// </summary>
    void OnEnable () {
        previewShopItemImg[0].sprite = todayShopItem.GetComponent<SpriteRenderer>().sprite;
        previewShopItemImg[1].sprite = todayShopItem.GetComponent<SpriteRenderer>().sprite;
        ExtendedPlaneObjects();

        init = false;
        notificationSet = false;
        trialPanel.SetActive(false);
        trialPlaneGo.SetActive(false);

        if (SaveManager.Instance == null) {
            return;
        }

        if (SaveManager.Instance.state.trytime == 0) {
            SaveManager.Instance.state.isTrial = false;
            SaveManager.Instance.state.trytime = (ulong)DateTime.Now.Ticks;
        }
        if (SaveManager.Instance.state.timeForNewTrialPlane <= 0f) {
            SaveManager.Instance.state.timeForNewTrialPlane = trialTimeForNewPlanes;
        }
        if (SaveManager.Instance.state.gameStartTime == 0) {
            SaveManager.Instance.state.gameStartTime = (ulong)DateTime.Now.Ticks;
        }
        if (SaveManager.Instance.state.todayShopItem == string.Empty) {
            SaveManager.Instance.state.todayShopItem = todayShopItem.gameObject.name;
        } else {
            for (int i = 0; i < trailShopItems.Length; i++) {
                if (SaveManager.Instance.state.todayShopItem == trailShopItems[i].gameObject.name) {
                    todayShopItem = trailShopItems[i];
                }
            }
        }
        previewShopItemImg[0].sprite = todayShopItem.GetComponent<SpriteRenderer>().sprite;
        previewShopItemImg[1].sprite = todayShopItem.GetComponent<SpriteRenderer>().sprite;
        ExtendedPlaneObjects();
        SaveManager.Instance.UpdateState();

        freeTrialText.text = LocalizationManager.MenuFreeTrialTextString;
        tryThisPlaneText.text = LocalizationManager.TryThisPlaneTextString;
        tryThisPlaneForText.text = LocalizationManager.tryThisPlaneFor;
        mins10Text.text = LocalizationManager.mins10String;
        offerEndsInText.text = LocalizationManager.offerEndsInString;
        afterShortVideoAdText.text = LocalizationManager.afterShortVideoString;
        startFreeTrialText.text = LocalizationManager.StartFreeTrialString;
        selectThisPlaneText.text = LocalizationManager.selectThisPlaneString;

        init = true;
    }

    /// <summary>
    /// Plane-specific extras are matched by exact GameObject name. Each group shows only for its
    /// own name and is hidden otherwise, so at most one group is visible.
    /// </summary>
    void ExtendedPlaneObjects () {
        if (todayShopItem.gameObject.name == "AH-64") {
            for (int i = 0; i < heliBlades.Length; i++) {
                heliBlades[i].SetActive(true);
            }
        } else {
            for (int i = 0; i < heliBlades.Length; i++) {
                heliBlades[i].SetActive(false);
            }
        }
        if (todayShopItem.gameObject.name == "UFO") {
            for (int i = 0; i < ufoLights.Length; i++) {
                ufoLights[i].SetActive(true);
            }
        } else {
            for (int i = 0; i < ufoLights.Length; i++) {
                ufoLights[i].SetActive(false);
            }
        }
        if (todayShopItem.gameObject.name == "Drone") {
            for (int i = 0; i < droneBlades.Length; i++) {
                droneBlades[i].SetActive(true);
            }
        } else {
            for (int i = 0; i < droneBlades.Length; i++) {
                droneBlades[i].SetActive(false);
            }
        }
    }

    void Update () {
        if (!init) {
            return;
        }

        if (SaveManager.Instance.state.isTrial) {
            // DateTime ticks are 100 ns, so dividing by 10,000,000 gives whole seconds, and
            // integer division drops the fraction. Example: 250 s into a 600 s trial leaves 350 s.
            // That gives h 0, m 5 and s 50, so the panel uses the minutes branch and the menu
            // shows 00:05:50.
            ulong gt = (ulong)DateTime.Now.Ticks - SaveManager.Instance.state.trytime;
            secsLeft = trialTimeInSecs - (float)(gt / 10000000);
            sLeft = trialTimeInSecs - (float)(gt / 10000000);

            // Hours are split off first. After this, secsLeft holds only the leftover below an
            // hour, and m and s come from that leftover.
            int h = (int)(secsLeft / 3600f);
            secsLeft -= h * 3600;
            int m = (int)(secsLeft / 60f);
            int s = (int)(secsLeft % 60f);

            // Leading units that are zero are dropped from the panel text, while the menu timer
            // always shows all three fields.
            if (h > 0) {
                panelTimerText.text = h.ToString("00") + LocalizationManager.hourString + " " + m.ToString("00") + LocalizationManager.minString + " " + s.ToString("00") + LocalizationManager.secString;
            } else if (m > 0) {
                panelTimerText.text = m.ToString("00") + LocalizationManager.minString + " " + s.ToString("00") + LocalizationManager.secString;
            } else {
                panelTimerText.text = s.ToString("00") + LocalizationManager.secString;
            }

            MenuTimerText.text = h.ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00");

            useButton.SetActive(true);
        } else {
            // Outside a trial, the same formatting shows the time to the next rotation: the
            // deadline minus seconds since gameStartTime. Example: a deadline of 86400 with 86000
            // s elapsed leaves 400 s, shown as 00:06:40.
            ulong gt = (ulong)DateTime.Now.Ticks - SaveManager.Instance.state.gameStartTime;
            secsLeft = SaveManager.Instance.state.timeForNewTrialPlane - (float)(gt / 10000000);
            sLeft = SaveManager.Instance.state.timeForNewTrialPlane - (float)(gt / 10000000);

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

            useButton.SetActive(false);
        }

        // Runs before the checks below, so a rotation in this frame has already reset planeTried.
        // Those checks still use this frame's secsLeft.
        CorrectTimer();

        // An expired trial ends only outside gameplay, so a player in a game keeps the plane until
        // back in the menu. The active plane reverts to defaultItem, and every special-plane
        // selection flag is cleared before saving.
        if (SaveManager.Instance.state.isTrial && secsLeft <= 0f && GameManager.instance.gameState != GameManager.GameState.game) {
            SaveManager.Instance.state.isTrial = false;

            ShopHandler.instance.SetShopItemToUse(defaultItem);

            SaveManager.Instance.state.vipPlaneSelected = 0;
            SaveManager.Instance.state.flarePlaneSelected = false;
            SaveManager.Instance.state.shieldPlaneSelected = false;
            SaveManager.Instance.state.boosterPlaneSelected = false;
            SaveManager.Instance.state.shooterPlaneSelected = false;
            SaveManager.Instance.state.shockwavePlaneSelected = false;
            SaveManager.Instance.UpdateState();
        }

        // The offer's visibility is managed only when the server VIP flag is off. The plane and
        // panel hide when no trial runs and either the plane was already tried or the rotation
        // countdown is at or below zero, or at or above a full period.
        if (!SaveManager.Instance.state.isServerVIPSub) {
            if ((!SaveManager.Instance.state.isTrial && SaveManager.Instance.state.planeTried) ||
             (!SaveManager.Instance.state.isTrial && secsLeft <= 0) ||
             (!SaveManager.Instance.state.isTrial && secsLeft >= trialTimeForNewPlanes)) {
                trialPlaneGo.SetActive(false);
                trialPanel.SetActive(false);
            } else {
                trialPlaneGo.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Keeps the rotation deadline within one period of now. A lapsed deadline moves forward by
    /// trialTimeForNewPlanes, and one a full period or more ahead moves back by one. Both branches
    /// reset planeTried, pick a random plane from trailShopItems (the current plane may be picked
    /// again), save, and refresh the previews. Only one step is taken per call, so a gap of several
    /// periods closes over several frames.
    /// </summary>
    void CorrectTimer () {
        if (!SaveManager.Instance.state.isTrial && sLeft <= 0) {
            panelTimerText.text = string.Empty;
            MenuTimerText.text = string.Empty;

            SaveManager.Instance.state.timeForNewTrialPlane += trialTimeForNewPlanes;
            SaveManager.Instance.state.planeTried = false;
            SaveManager.Instance.UpdateState();

            todayShopItem = trailShopItems[UnityEngine.Random.Range(0, trailShopItems.Length)];
            SaveManager.Instance.state.todayShopItem = todayShopItem.gameObject.name;
            SaveManager.Instance.UpdateState();

            previewShopItemImg[0].sprite = todayShopItem.GetComponent<SpriteRenderer>().sprite;
            previewShopItemImg[1].sprite = todayShopItem.GetComponent<SpriteRenderer>().sprite;
            ExtendedPlaneObjects();
        }
        if (!SaveManager.Instance.state.isTrial && sLeft >= trialTimeForNewPlanes) {
            panelTimerText.text = string.Empty;
            MenuTimerText.text = string.Empty;

            SaveManager.Instance.state.timeForNewTrialPlane -= trialTimeForNewPlanes;
            SaveManager.Instance.state.planeTried = false;
            SaveManager.Instance.UpdateState();

            todayShopItem = trailShopItems[UnityEngine.Random.Range(0, trailShopItems.Length)];
            SaveManager.Instance.state.todayShopItem = todayShopItem.gameObject.name;
            SaveManager.Instance.UpdateState();
            previewShopItemImg[0].sprite = todayShopItem.GetComponent<SpriteRenderer>().sprite;
            previewShopItemImg[1].sprite = todayShopItem.GetComponent<SpriteRenderer>().sprite;
            ExtendedPlaneObjects();
        }
    }

    public void SetLocalNotification () {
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

        // The value 1 marks this offer as the target of the reward video in the saved state.
        SaveManager.Instance.state.rewardAdId = 1;
        SaveManager.Instance.UpdateState();

        GoogleMobileAdsDemoScript.instance.ShowRewardVideo();
    }

    public void OnAdCompleted () {
        // Ignored once planeTried is set, so each rotation grants at most one trial. Otherwise it
        // starts the 600 s trial from now and marks the plane as tried; rewardAdId is cleared only
        // on this path.
        if (SaveManager.Instance.state.planeTried) {
            return;
        }

        SaveManager.Instance.state.rewardAdId = 0;
        SaveManager.Instance.state.isTrial = true;
        SaveManager.Instance.state.trytime = (ulong)DateTime.Now.Ticks;
        SaveManager.Instance.state.planeTried = true;
        SaveManager.Instance.UpdateState();
    }

    public void OnClickUsePlane () {
        SoundsManager.instance.PlayMenuButtonSound();
        ShopGUI.instance.OnClickPlayTrialPlane();
        trialPanel.SetActive(false);

        // menuUI is hidden only when ModeSelector allows the current mode. For a locked mode the
        // menu stays up.
        if (ModeSelector.instance.canPlay) {
            menuUI.SetActive(false);    
        }
    }
}
