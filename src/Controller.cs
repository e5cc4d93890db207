using UnityEngine;

/// <summary>
/// Shows or hides the first control scheme, the hold-to-turn buttons. Settings sets isOn every
/// frame during play.
/// </summary>
public class Controller : MonoBehaviour {
	public static Controller instance;
	public GameObject controller;

	public bool isOn;

	void Awake () { instance = this; }

	void Update () {
		controller.SetActive (GameManager.instance.gameState == GameManager.GameState.game && isOn);
	}
}
