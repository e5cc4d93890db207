using UnityEngine;

public class PauseGUI : MonoBehaviour {
	public static PauseGUI instance;

	void Awake () { instance = this; }

	/// <summary>
	/// Mutes or unmutes, keeps the choice as "SoundStatus" and updates the settings button.
	/// </summary>
	public void OnSoundButtonClick () {
		if (AudioListener.volume == 0f) {
			AudioListener.volume = 1f;
			PlayerPrefs.SetString ("SoundStatus", "true");
		} else {
			AudioListener.volume = 0f;
			PlayerPrefs.SetString ("SoundStatus", "false");
		}
		Settings.instance.CheckSound ();
	}
}
