using UnityEngine;

public class SoundsManager : MonoBehaviour {
	public static SoundsManager instance;

	public AudioSource menuButtonSound;
	public AudioSource perfectLandingSound;

	void Awake () { instance = this; }

	public void PlayMenuButtonSound () {
		menuButtonSound.Play ();
	}

	public void PlayPerfectLandingSound () {
		perfectLandingSound.Play ();
	}
}
