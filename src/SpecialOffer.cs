/*
 * Sets up the special-offer button and its purchase panel. OnInitialized picks one of two coin
 * packs at random for the title and price, fills localized texts, and shows the button only when
 * initialized is already true and today is Tuesday or Saturday. Buying uses the pack index stored
 * in the save state, and the two setter methods can replace the pack names and prices.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SpecialOffer : MonoBehaviour {

	public static SpecialOffer instance;
	public Text[] timerText;
	public float offerTimeInSecs = 86400f;
	public float nonOfferTimeInSecs = 259200f;
	public float firstDelay = 43200f;

	public string[] shopItemTitle;
	public string[] shopItemPrice;

	public Text shopTitleText,shopPriceText;
	public GameObject offerButton,shopItemPanel;

	[Header ("Static Texts")]
	public Text buyCoinsText,buyCoinsText2;

	public Text offerEndsInText;
	public Text RemoveAdsText;

	float secsLeft,sLeft2,sLeft;
	bool init = false;
	public bool notificationSet = false;
	public bool initialized = false;
	public bool showOffer = false;

	void Awake () {
		instance = this;
	}

	void Start () {
		
	}
	
	public void OnInitialized () {

		notificationSet = false;

		init = false;

		offerButton.SetActive (false);

		// Integer Random.Range excludes the upper bound, so x is 0 or 1.
		int x = UnityEngine.Random.Range (0, 2);

		if (x == 0) {
			shopTitleText.text = shopItemTitle [0];
			shopPriceText.text = LocalizationManager.getit + shopItemPrice [0];
		} else if (x == 1) {
			shopTitleText.text = shopItemTitle [1];
			shopPriceText.text = LocalizationManager.getit + shopItemPrice [1];
		}

		buyCoinsText.text = LocalizationManager.MenuBuyCoinsTextString;
		buyCoinsText2.text = LocalizationManager.MenuBuyCoinsTextString;
		offerEndsInText.text = LocalizationManager.ValidFor;
		RemoveAdsText.text = LocalizationManager.RemoveAdsString;

		init = true;

		// Uses the device's local date; on any other day the button stays hidden.
		if (DateTime.Now.DayOfWeek == DayOfWeek.Tuesday || DateTime.Now.DayOfWeek == DayOfWeek.Saturday) {
			showOffer = true;
		} else {
			showOffer = false;
		}

		// initialized is not set in this class; while it is false the button stays hidden.
		if (initialized && showOffer) {
			offerButton.SetActive (true);
		} else {
			offerButton.SetActive (false);
		}

		timerText [0].text = LocalizationManager.validForTodayString;
		timerText [1].text = LocalizationManager.validForTodayString;
	}
		
	void CheckOffer () {
		// Shows the pack chosen by the saved offerNumber; values other than 0 and 1 leave the
		// texts unchanged.
		if (SaveManager.Instance.state.offerNumber == 0) {
			shopTitleText.text = shopItemTitle [0];
			shopPriceText.text = LocalizationManager.getit + shopItemPrice [0];
		} else if (SaveManager.Instance.state.offerNumber == 1) {
			shopTitleText.text = shopItemTitle [1];
			shopPriceText.text = LocalizationManager.getit + shopItemPrice [1];
		}
	}
		
	/// <summary>
	/// Overwrites slots 0 and 1, so both arrays need at least two entries; the texts change only at
	/// the next OnInitialized or CheckOffer.
	/// </summary>
	public void SetShopCoinsData (string coins5, string coins6) {
		shopItemTitle [0] = coins5;
		shopItemTitle [1] = coins6;
	}

	public void SetShopCoinsCostData (string coins5, string coins6) {
		shopItemPrice [0] = coins5;
		shopItemPrice [1] = coins6;
	}

	public void OnClickSpecialOfferButton () {
		SoundsManager.instance.PlayMenuButtonSound ();
		shopItemPanel.SetActive (true);
	}

	public void OnClickGetSpecialOffer (){
		SoundsManager.instance.PlayMenuButtonSound ();
		// offerNumber 0 buys pack 5 and 1 buys pack 6; any other value does nothing.
		if (SaveManager.Instance.state.offerNumber == 0) {
			Purchaser.instance.BuyConsumablePack5 ();
		} else if (SaveManager.Instance.state.offerNumber == 1) {
			Purchaser.instance.BuyConsumablePack6 ();
		}
	}

	public void OnClickHome (){
		SoundsManager.instance.PlayMenuButtonSound ();
		shopItemPanel.SetActive (false);
	}
}
