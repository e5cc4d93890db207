using UnityEngine;

/// <summary>
/// Reports the multiplayer wins to Play Games.
/// </summary>
public class Leaderboard : MonoBehaviour {
	public static Leaderboard instance;
	public string leaderboardId = "multiplayer_wins";

	void Awake () { instance = this; }

	public void reportScore (int score) {
		GooglePlayGames.PlayGamesPlatform.Instance.ReportScore (score, leaderboardId, OnReported);
	}

	void OnReported (bool success) {
		Debug.Log ("Leaderboard report: " + success);
	}
}
