using UnityEngine;

/// <summary>
/// Starts a round in the selected mode and ends a multiplayer round after its 60th second.
/// GUIManager sits on the same object.
/// </summary>
public class GameManager : MonoBehaviour {
	public static GameManager instance;

	public enum GameState {
		menu,
		game
	}

	public GameState gameState;
	public MultiGameManager multiGameManager;
	public MultiGameOver multiGameOver;

	void Awake () { instance = this; }

	void Update () {
		// MultiGameManager records one second at a time; after the 60th the results are shown.
		if (gameState == GameState.game && multiGameManager.gameObject.activeInHierarchy && multiGameManager.playerScoreIndex == 60) {
			gameState = GameState.menu;
			GetComponent<GUIManager> ().inGameGUI.SetActive (false);
			multiGameOver.gameObject.SetActive (true);
		}
	}

	public void StartGame (bool hideScreens, bool showInGameGUI) {
		if (hideScreens) {
			GetComponent<GUIManager> ().HideScreens ();
		}
		// The match panel is part of the in-game GUI and runs only in multiplayer.
		multiGameManager.gameObject.SetActive (ModeSelector.instance.gameMode == GameMode.multiplayer);
		GetComponent<GUIManager> ().inGameGUI.SetActive (showInGameGUI);
		gameState = GameState.game;
	}
}
