/*
 * Keeps at most one of eight screen objects active: Show turns on the one passed and turns off the
 * rest, HideScreens passes null, and Start opens the main menu.
 */
using UnityEngine;

/// <summary>
/// Shows one screen and hides the others.
/// </summary>
public class GUIManager : MonoBehaviour {
	public static GUIManager instance;

	public GameObject mainMenuGUI;
	public GameObject shopGUI;
	public GameObject tutorialGUI;
	public GameObject inGameGUI;
	public PauseGUI pauseGUI;
	public MultiPregame multiPregame;
	public TournamentPregame tournamentPregame;
	public MultiGameOver multiGameOver;

	void Awake () { instance = this; }

	void Start () {
		ShowMainMenuGUI ();
	}

	public void ShowMainMenuGUI () {
		Show (mainMenuGUI);
	}

	public void ShowShopGUI () {
		Show (shopGUI);
	}

	public void ShowTutorialGUI () {
		Show (tutorialGUI);
	}

	public void HideScreens () {
		Show (null);
	}

	public void Show (GameObject screen) {
		// All eight fields must be set before Show runs; an object outside this list is left as it
		// is.
		GameObject[] screens = { mainMenuGUI, shopGUI, tutorialGUI, inGameGUI, pauseGUI.gameObject, multiPregame.gameObject, tournamentPregame.gameObject, multiGameOver.gameObject };
		for (int i = 0; i < screens.Length; i++) {
			screens [i].SetActive (screens [i] == screen);
		}
	}
}
