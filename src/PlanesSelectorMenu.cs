/*
 * Switches the plane selection screen between the regular planes tab and the VIP tab. It shows the
 * play button and hides the lock overlays only when the saved VIP subscription flag is set. Each
 * tab handler toggles its own objects, draws its tab button in full white while dimming the other
 * to mid-grey, and then calls CheckStatus.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PlanesSelectorMenu : MonoBehaviour {
    public static PlanesSelectorMenu instance;
    public GameObject[] planes;
    public GameObject planesVip;
    public GameObject playButton;
    public GameObject[] lockGo;
    public GameObject playBtnO;
    public GameObject[] lockGoO;
    public SnapScroll snapScroll;
    public Image[] buttonTabs;

    void Awake () {
        instance = this;	
	}

    IEnumerator Start () {
        // Waits 0.5 s before reading SaveManager, then opens the regular tab.
        yield return new WaitForSeconds(0.5f);
        CheckStatus();
        OnClickPlanes();
    }

    void OnEnable () {
        // Covers enables that happen before SaveManager exists. In that case the delayed Start
        // does the first refresh.
        if (SaveManager.Instance == null) {
            return;
        }

        CheckStatus();
        OnClickPlanes();
    }

    public void OnClickPlanes () {
        for (int i = 0; i < planes.Length; i++) {
            planes[i].SetActive(true);
        }

        buttonTabs[0].color = new Color(1f, 1f, 1f);
        buttonTabs[1].color = new Color(0.5f, 0.5f, 0.5f);
        planesVip.SetActive(false);
        // Choosing the regular tab resets the saved VIP plane selection to 0 and saves it.
        SaveManager.Instance.state.vipPlaneSelected = 0;
        SaveManager.Instance.UpdateState();
        CheckStatus();
    }

    public void OnClickPlanesVip () {
        for (int i = 0; i < planes.Length; i++) {
            planes[i].SetActive(false);
        }

        buttonTabs[1].color = new Color(1f, 1f, 1f);
        buttonTabs[0].color = new Color(0.5f, 0.5f, 0.5f);
        planesVip.SetActive(true);
        // Re-selects the VIP plane on the scroll's current page, so the selection matches the page
        // in view.
        VIPPlaneSelector.instance.OnSelectPlane(snapScroll._currentPage);
        CheckStatus();
    }

    public void CheckStatus () {
        Debug.Log("SaveManager.Instance.state.isVIPSub: " + SaveManager.Instance.state.isVIPSub);

        // The play button and every entry in lockGo follow isVIPSub together.
        if (SaveManager.Instance.state.isVIPSub) {
            playButton.SetActive(true);
            for (int i = 0; i < lockGo.Length; i++) {
                lockGo[i].SetActive(false);
            }
        } else {
            playButton.SetActive(false);
            for (int i = 0; i < lockGo.Length; i++) {
                lockGo[i].SetActive(true);
            }
        }
    }
}
