using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop's power-up counts, kept in PlayerPrefs fcount, scount, acount and bcount.
/// </summary>
public class BuyPowerUps : MonoBehaviour {
	public static BuyPowerUps instance;

	public Text fCountText;
	public Text sCountText;
	public Text aCountText;
	public Text bCountText;

	void Awake () { instance = this; }

	public void SetPowerUpItems () {
		fCountText.text = PlayerPrefs.GetInt ("fcount").ToString ();
		sCountText.text = PlayerPrefs.GetInt ("scount").ToString ();
		aCountText.text = PlayerPrefs.GetInt ("acount").ToString ();
		bCountText.text = PlayerPrefs.GetInt ("bcount").ToString ();
	}
}
