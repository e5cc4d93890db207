/*
 * When enabled, shows one of two promotion images picked at random (integer Random.Range excludes
 * 2, so id is 0 or 1), unless ads are off in PlayerPrefs or the player is a VIP subscriber. A
 * click opens the link that matches the chosen image.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameAd : MonoBehaviour {

	public static GameAd instance;

	public string galaxyRunUrl;
	public string propelmanUrl;
	public Image adImage;
	public Sprite[] adSprites;

	string url;
	public int id = 1;

	void Awake () {
		instance = this;
	}

	void OnEnable () {
		if (PlayerPrefs.GetString ("AdsDisabled") == "true" || SaveManager.Instance.state.isVIPSub) {
			adImage.gameObject.SetActive (false);
			return;
		}

		adImage.gameObject.SetActive (true);

		id = UnityEngine.Random.Range (0, 2);

		adImage.sprite = adSprites [id];

		if (id == 0) {
			url = galaxyRunUrl;
		} else if (id == 1) {
			url = propelmanUrl;
		}
	}

	public void OnClickGameAd () {
		Application.OpenURL (url);
	}
}
