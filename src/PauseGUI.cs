using UnityEngine;

public class PauseGUI : MonoBehaviour {
	public static PauseGUI instance;

	void Awake () {
		instance = this;
		// The kept "SoundStatus" applies at launch; with no key the volume stays as it is.
		if (PlayerPrefs.HasKey ("SoundStatus")) {
			AudioListener.volume = PlayerPrefs.GetString ("SoundStatus") == "false" ? 0f : 1f;
		}
	}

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
