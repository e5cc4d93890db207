/*
 * Each time the object is enabled, shows one randomly chosen promo banner and refreshes its
 * localized texts. The multiplayer and tournament banner clicks scroll the snap view to a page,
 * set ModeSelector.gameMode and start play through MainMenuGUI.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PromoBanners : MonoBehaviour {
    public GameObject[] banners;
    public Text multiText;
    public Text tournamentText;
    public Text menuMultiMsg;
    public Text menuTournamentMsg;
    public SnapScroll snapScroll;

    /// <summary>
    /// Holds the chosen banner index. The loop in OnEnable declares its own local i.
    /// </summary>
    int i;

    void OnEnable () {
        for (int i = 0; i < banners.Length; i++) {
            banners[i].SetActive(false);
        }

        StartCoroutine(SetBanner());
    }

    IEnumerator SetBanner () {
        // Waits one frame before reading SaveManager and SpecialOffer. Banner 0 is left out for
        // VIP subscribers, or while SpecialOffer is not initialized. The integer Random.Range
        // excludes its upper bound, so with 4 banners the pick is 1 to 3 instead of 0 to 3.
        yield return null;
        if (SaveManager.Instance.state.isServerVIPSub || !SpecialOffer.instance.initialized) {
            i = Random.Range(1, banners.Length);
        } else {
            i = Random.Range(0, banners.Length);
        }

        banners[i].SetActive(true);
        multiText.text = LocalizationManager.multiplayerTitleString;
        tournamentText.text = LocalizationManager.tournamentString;
        menuMultiMsg.text = LocalizationManager.menuMultiMsg;
        menuTournamentMsg.text = LocalizationManager.menuTournamentMsg;
    }

    public void OnClickMultiplayer () {
        // The page index is set before LerpToPage reads it. gameMode is written directly rather
        // than through SelectMode.
        snapScroll._currentPage = 1;
        snapScroll.LerpToPage(snapScroll._currentPage);
        ModeSelector.instance.gameMode = GameMode.multiplayer;
        MainMenuGUI.instance.OnPlayButtonClick();
    }

    public void OnClickTournament () {
        snapScroll._currentPage = 2;
        snapScroll.LerpToPage(snapScroll._currentPage);
        ModeSelector.instance.gameMode = GameMode.tournament;
        MainMenuGUI.instance.OnPlayButtonClick();
    }
}
