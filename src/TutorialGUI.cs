using UnityEngine;

public class TutorialGUI : MonoBehaviour {
	public static TutorialGUI instance;

	public GameObject[] pages;
	public int menuType;

	void Awake () { instance = this; }

	public void ResetTutorial () {
		for (int i = 0; i < pages.Length; i++) {
			pages [i].SetActive (i == 0);
		}
	}
}
