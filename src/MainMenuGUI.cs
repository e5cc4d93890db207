using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu: coins, the play button and the way into the coin shop.
/// </summary>
public class MainMenuGUI : MonoBehaviour {
	public static MainMenuGUI instance;

	public Text specialPointsText;
	public GameObject vipBonusPopup;
	/// <summary>
	/// The screen the coin shop was opened from: "main", "multi" or "tournament".
	/// </summary>
	public string shopFrom;

	void Awake () { instance = this; }

	void OnEnable () {
		specialPointsText.text = ScoreHandler.instance.specialPoints.ToString ();
	}

	/// <summary>
	/// Multiplayer and tournament open their pregame screens; the other modes start a round.
	/// </summary>
	public void OnPlayButtonClick () {
		if (!ModeSelector.instance.canPlay) {
			return;
		}
		SoundsManager.instance.PlayMenuButtonSound ();
		if (ModeSelector.instance.gameMode == GameMode.multiplayer) {
			GUIManager.instance.Show (GUIManager.instance.multiPregame.gameObject);
		} else if (ModeSelector.instance.gameMode == GameMode.tournament) {
			GUIManager.instance.Show (GUIManager.instance.tournamentPregame.gameObject);
		} else {
			GameManager.instance.StartGame (true, true);
		}
	}

	public void ShowVipBonusCoins () {
		vipBonusPopup.SetActive (true);
		specialPointsText.text = ScoreHandler.instance.specialPoints.ToString ();
	}

	public void OnCoinsShopButtonClick (string from) {
		shopFrom = from;
		GUIManager.instance.ShowShopGUI ();
	}

	public void OnShopBackButtonClick () {
		SoundsManager.instance.PlayMenuButtonSound ();
		if (shopFrom == "multi") {
			GUIManager.instance.Show (GUIManager.instance.multiPregame.gameObject);
		} else if (shopFrom == "tournament") {
			GUIManager.instance.Show (GUIManager.instance.tournamentPregame.gameObject);
		} else {
			GUIManager.instance.ShowMainMenuGUI ();
		}
	}
}
