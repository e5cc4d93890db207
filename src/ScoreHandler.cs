using UnityEngine;

public class ScoreHandler : MonoBehaviour {
	public static ScoreHandler instance;

	/// <summary>
	/// The coins, read from "SPECIALPOINTS" each time so a value just written shows at once.
	/// </summary>
	public int specialPoints {
		get { return PlayerPrefs.GetInt ("SPECIALPOINTS"); }
	}

	void Awake () { instance = this; }
}
