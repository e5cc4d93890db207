using UnityEngine;

public class TutorialGUI : MonoBehaviour {
	public static TutorialGUI instance;

	public GameObject[] pages;
	public int currentPage;
	public int menuType;

	void Awake () { instance = this; }

	public void ResetTutorial () {
		currentPage = 0;
		for (int i = 0; i < pages.Length; i++) {
			pages [i].SetActive (i == 0);
		}
	}
}
