using UnityEngine;

/// <summary>
/// The shop screen. Each trial offer's plane is put in use and played in the selected mode.
/// </summary>
public class ShopGUI : MonoBehaviour {
	public static ShopGUI instance;

	void Awake () { instance = this; }

	public void OnClickPlayTrialPlane () {
		ShopHandler.instance.SetShopItemToUse (TrialPlane.instance.todayShopItem);
		MainMenuGUI.instance.OnPlayButtonClick ();
	}

	public void OnClickPlayUSJetTrial () {
		ShopHandler.instance.SetShopItemToUse (USJetFreeTrial.instance.trialShopItem);
		MainMenuGUI.instance.OnPlayButtonClick ();
	}

	public void OnClickPlayDiwaliTrial () {
		ShopHandler.instance.SetShopItemToUse (DiwaliTrail.instance.trialShopItem);
		MainMenuGUI.instance.OnPlayButtonClick ();
	}
}
