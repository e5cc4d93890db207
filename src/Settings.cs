/*
 * Drives the options panel: it loads the saved controller choice and sound flag into button
 * sprites, localizes labels and shows the overlay state from the save. controllerIndex, 0 or 1, is
 * kept in PlayerPrefs under "controllerIndex". During play, Update pushes it every frame into the
 * isOn flags of Controller and Controller2Manager, which switch the active input. The overlay flag
 * lives in SaveManager's state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Settings : MonoBehaviour {
	public static Settings instance;

	public int controllerIndex;
	public GameObject settingsGUI;
	public Image soundButtonimage;
	public Sprite[] soundSprite;
	public Image controlButtonimage;
	public Sprite[] controlSprite;

	public GameObject overlayObj;
	public Image overlayImg;
	public Color[] overlayImgColors;
	public Text overlayStatusText;

	[Header ("StaticText")]
	public Text optionText;
	public Text soundText,controlText;
	public Text tutorialText,rateusText,overlayText;

	void Awake () {
		instance = this;
	}

	IEnumerator Start () {
		// Defaults to 0 when nothing is stored.
		controllerIndex = PlayerPrefs.GetInt ("controllerIndex", 0);
		settingsGUI.SetActive(false);

		if (PlayerPrefs.HasKey ("SoundStatus")) {
			// Sound on is stored as the string "true" and shown with sprite 1.
			if (PlayerPrefs.GetString ("SoundStatus") == "true") {
				soundButtonimage.sprite = soundSprite [1];
			} else {
				soundButtonimage.sprite = soundSprite [0];
			}
		}

		if (PlayerPrefs.HasKey ("controllerIndex")) {

			if (PlayerPrefs.GetInt ("controllerIndex") == 0) {
				controlButtonimage.sprite = controlSprite [0];
			} else {
				controlButtonimage.sprite = controlSprite [1];
			}
		}

		// Labels are filled 0.1 s later, while the overlay state below is applied after one frame.
		StartCoroutine (LocalizeText ());
		yield return null;

		if(SaveManager.Instance.state.overlay){
			overlayObj.SetActive (true);
			overlayImg.color = overlayImgColors[1];
			overlayStatusText.text = LocalizationManager.onString;
		}else{
			overlayObj.SetActive (false);
			overlayImg.color = overlayImgColors[0];
			overlayStatusText.text = LocalizationManager.offString;
		}
	}
	IEnumerator LocalizeText () {
		yield return new WaitForSeconds (0.1f);

		optionText.text = LocalizationManager.optionsString;
		soundText.text = LocalizationManager.soundString;
		controlText.text = LocalizationManager.controlString;
		tutorialText.text = LocalizationManager.tutorialString;
		rateusText.text = LocalizationManager.rateusString;
		overlayText.text = LocalizationManager.overlayString;

	}

	void Update () {
		if (GameManager.instance.gameState != GameManager.GameState.game) {
			return;
		}

		// Index 1 enables the second controller and turns the first off; any other value selects
		// the first.
		if (controllerIndex == 1) {
			Controller.instance.isOn = false;
			Controller2Manager.instance.isOn = true;
		} else {
			Controller.instance.isOn = true;
			Controller2Manager.instance.isOn = false;
		}
	}

	public void Controller2Active(){
		PlayerPrefs.SetInt ("controllerIndex", 1);
	}

	public void Controller1Active(){
		PlayerPrefs.SetInt ("controllerIndex", 0);
	}

	public void Controls () {
		SoundsManager.instance.PlayMenuButtonSound ();
		// Toggles between the two schemes and saves the choice; during play it takes effect
		// through Update.
		if (controllerIndex == 0) {
			controllerIndex = 1;
			Controller2Active ();
			controlButtonimage.sprite = controlSprite [1];
		} else {
			controllerIndex = 0;
			Controller1Active ();
			controlButtonimage.sprite = controlSprite [0];
		}
			
	}

	public void Sound () {
		PauseGUI.instance.OnSoundButtonClick();
	}

	public void CheckSound () {
		// Zero volume is taken as sound off.
		if (AudioListener.volume == 0f) {
			soundButtonimage.sprite = soundSprite [0];
		} else {
			soundButtonimage.sprite = soundSprite [1];
		}
	}

	public void Tutorial() {
		SoundsManager.instance.PlayMenuButtonSound ();
		GUIManager.instance.ShowTutorialGUI();
		TutorialGUI.instance.ResetTutorial();
		TutorialGUI.instance.menuType = 0;
	}

	public void OnClickOverlay () {
		SaveManager.Instance.state.overlay = !SaveManager.Instance.state.overlay;
		// UpdateState reloads state, so the checks below read the value just saved.
		SaveManager.Instance.UpdateState();
		if(SaveManager.Instance.state.overlay){
			overlayObj.SetActive (true);
			overlayImg.color = overlayImgColors[1];
			overlayStatusText.text = LocalizationManager.onString;
		}else{
			overlayObj.SetActive (false);
			overlayImg.color = overlayImgColors[0];
			overlayStatusText.text = LocalizationManager.offString;
		}
	}

	public void Home () {
		SoundsManager.instance.PlayMenuButtonSound ();
		settingsGUI.SetActive(false);
	}
}
