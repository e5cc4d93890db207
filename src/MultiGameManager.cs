/*
 * Runs the scoreboard of a five-slot multiplayer round: slot 0 is the local player, and slots 1 to
 * 4 are opponents replayed from recorded per-second scores. OnEnable resets ranks and texts and
 * starts two one-second coroutines that each stop after 60 ticks. One samples the local score and
 * the other applies opponent samples. AddPlayerScore changes slot 0, and Update re-ranks every
 * frame and ends the round when the connection flag drops.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MultiGameManager : MonoBehaviour 
{
	public static MultiGameManager instance;

	public Text playerIdText;
	public Text oppIdText;
	public Text playerScoreText;
	public Text oppScoreText;
	public Text playerWrittenScoreText;
	public Text oppWrittenScoreText;
	public PlusScoreText  playerPlusScoreText;
	public PlusScoreText oppPlusScoreText;

	public Text[] playerIdTexts;
	public Text[] playerScoreTexts;
	public GameObject[] playersGo;

	public int[] playerScores;
	/// <summary>
	/// Rank per slot, 1 best to 5 worst; CheckPosition only swaps entries, so it stays a
	/// permutation of 1 to 5.
	/// </summary>
	public int[] playerPositions;

	public PlusScoreText[] playersPlusScoreTexts;
	public int playerScore;
	public int oppScore;
	public int playerMissilesHit;
	public int totalDeaths;

	public int[] oppSecsScore;
	public int oppScoreIndex;

	public int[] playerSecsScore;
	public int playerScoreIndex;

	public MatchRequestDetails[] matchRequestDetailsArray;
	public OppSecScoreArray[] oppSecScoreArrays;

	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		playerPositions [0] = 1;
		playerPositions [1] = 2;
		playerPositions [2] = 3;
		playerPositions [3] = 4;
		playerPositions [4] = 5;

		playerIdText.text = SaveManager.Instance.state.multiPlayerId;
		playerIdTexts [0].text = SaveManager.Instance.state.multiPlayerId;

		// Opponent slot i takes its name from matchRequestDetailsArray[i - 1], so that array needs
		// at least four entries.
		for (int i = 1; i < 5; i++) {
			playerIdTexts [i].text = matchRequestDetailsArray [i-1].opponentname;
		}

		for (int i = 0; i < 5; i++) {
			int score = 0;
			playerScoreTexts [i].text = score.ToString();
			playersPlusScoreTexts [i].text.text = string.Empty;
		}

		playerScore = 0;
		oppScore = 0;
		playerMissilesHit = 0;
		totalDeaths = 0;

		playerScoreText.text = playerScore.ToString();
		oppScoreText.text = oppScore.ToString();

		playerWrittenScoreText.text = LocalizationManager.ScoreString;
		oppWrittenScoreText.text = LocalizationManager.ScoreString;

		oppScoreIndex = 0;
		playerScoreIndex = 0;

		//set all zero
		for (int p = 0; p < playerScores.Length; p++) 
		{
			playerScores[p] = 0;
		}

		StartCoroutine(OppScoring());
		StartCoroutine(PlayerScoring(0));
	}

	void Update()
	{
		// isConnected is set by CheckNetConn's coroutine each time that component is enabled; a
		// lost connection is acted on only during the game state.
		if (!CheckNetConn.instance.isConnected) 
		{
			if (GameManager.instance.gameState == GameManager.GameState.game) 
			{
				MultiProfile.instance.OnLostConnection();

				if (Plane.instance != null) {
					UnityEngine.Object.Destroy (Plane.instance.gameObject);
				}

				GameManager.instance.GetComponent<GUIManager> ().inGameGUI.gameObject.SetActive (false);

				GameManager.instance.GetComponent<GUIManager> ().multiPregame.gameObject.SetActive (true);

			}
		}

		CheckPosition ();
	}

	IEnumerator PlayerScoring(int score)
	{
		yield return new WaitForSeconds (1f);

		// Entry k holds the score about k + 1 seconds after OnEnable; each tick starts a fresh
		// coroutine, and the chain ends after writing index 59.
		playerSecsScore[playerScoreIndex] = playerScore;
		playerScoreIndex += 1;

		if (playerScoreIndex < 60) {
			StartCoroutine(PlayerScoring(playerScore));
		}

	}

	IEnumerator OppScoring()
	{
		yield return new WaitForSeconds (1f);

		for (int i = 1; i < playerScoreTexts.Length; i++) {
			playerScoreTexts [i].text = oppSecScoreArrays [i - 1].oppSecsScore [oppScoreIndex].ToString();
			// Pops up the change since the last tick: Show gets 15 and true for a rise from 30 to
			// 45, and -10 and false for a fall from 30 to 20; an equal sample shows no popup.
			if (playerScores [i] != oppSecScoreArrays[i - 1].oppSecsScore[oppScoreIndex]) {
				if (oppSecScoreArrays [i - 1].oppSecsScore [oppScoreIndex] > playerScores [i]) {
					playersPlusScoreTexts [i].Show ((oppSecScoreArrays [i - 1].oppSecsScore [oppScoreIndex] - playerScores [i]).ToString (), true);
				}
				if (oppSecScoreArrays [i - 1].oppSecsScore [oppScoreIndex] < playerScores [i]) {
					playersPlusScoreTexts [i].Show ("-" + (playerScores [i] - oppSecScoreArrays [i - 1].oppSecsScore [oppScoreIndex]).ToString (), false);
				}
			}

			playerScores [i] = oppSecScoreArrays [i - 1].oppSecsScore [oppScoreIndex];
		}

		oppScoreIndex += 1;
		if (oppScoreIndex < 60) {
			StartCoroutine(OppScoring());
		}

	}

	/// <summary>
	/// Negative values print their own minus sign; zero shows no popup but still refreshes the
	/// texts.
	/// </summary>
	public void AddPlayerScore(int value)
	{
		if (value > 0) {
			playerPlusScoreText.Show (value.ToString (), true);
			playersPlusScoreTexts [0].Show (value.ToString (), true);
		}
		if (value < 0) {
			playerPlusScoreText.Show (value.ToString (), false);
			playersPlusScoreTexts [0].Show (value.ToString (), false);
		}

		playerScore += value;
		// Clamped at zero: a score of 5 with value -8 shows -8 but ends at 0.
		if (playerScore < 0) {
			playerScore = 0;
		}

		playerScores [0] = playerScore;

		playerScoreTexts [0].text = playerScore.ToString ();
		playerScoreText.text = playerScore.ToString();

		playerWrittenScoreText.text = LocalizationManager.ScoreString;
	}

	public void CheckPosition()
	{
		int tempPosition = 0;
			for (int i = 0; i < 5; i++) {
				for (int j = 0; j < 5; j++) {
					// Swaps ranks when slot j sits lower yet scores more; ties never swap, so
					// equal scores keep their current order.
					if (playerPositions [j] > playerPositions [i] && playerScores [j] > playerScores [i]) {
						tempPosition = playerPositions [i];
						playerPositions [i] = playerPositions [j];
						playerPositions [j] = tempPosition;
					}
				}
			}

		for (int k = 0; k < playersGo.Length; k++) {
			// Rank 1 sits at y -55 and each lower rank 30 further down, to -175 for rank 5.
			playersGo [k].transform.localPosition = new Vector3 (0f, -25f - playerPositions [k] * 30f, 0f);
		}
	}

}
