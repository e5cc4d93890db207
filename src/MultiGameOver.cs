/*
 * Fills the results panel of a five-slot multiplayer round from MultiGameManager's final ranks and
 * scores and MultiPregame's match details, settles the bet and posts the match record. OnEnable
 * works in order: it adjusts one label for three screen sizes and skips everything else when both
 * tracked scores are zero. It then pays out or shows the loss by the local player's rank, builds a
 * won/lost string against each opponent, and fills per-slot names, countries, planes, scores and
 * ranks. Last, it lays out rows through Sort and starts MatchSave, which sends the record as a
 * form post. The four button handlers hide the panel and move to another screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MultiGameOver : MonoBehaviour 
{
	public Text playerCoinsText;
	public Text titleText;
	/// <summary>
	/// Index 0 is used for the loss colour and index 1 for the win colour.
	/// </summary>
	public Color[] titleTextColors;
	public Text betText;
	public Text betAmtText;
	public Image playerPlaneImage;
	public Image oppPlaneImage;
	public GameObject[] playerPlaneExtras;
	public GameObject[] oppPlaneExtras;

	public Text playerIdText;
	public Text opponentIdText;
	public Text playerCountryText;
	public Text oppCountryText;

	public Image playerPic;
	public Image oppPic;

	public Text playerScoreText;
	public Text oppScoreText;
	public Text scoreText;

	public Text playerHitText;
	public Text oppHitText;
	public Text hitText;

	public Text playerDeathText;
	public Text oppDeathText;
	public Text deathText;

	/// <summary>
	/// Per-slot arrays are indexed by slot, 0 for the local player and 1 to 4 for opponents; their
	/// loops run to their own length, reading opponent data at i - 1.
	/// </summary>
	public Image[] playersPlaneImgs;
	public GameObject[] playersPlaneExtras0;
	public Text[] playersPosTexts;
	public Text[] playersIdTexts;
	public Text[] playersCountryTexts;
	public Text[] playersScoreTexts;
	public Text[] playersMissilesHitText;

	/// <summary>
	/// Extras for opponent slots 1 to 4, each needing at least three entries for plane ids 13, 15
	/// and 16.
	/// </summary>
	public GameObject[] oppPlane1Extras;
	public GameObject[] oppPlane2Extras;
	public GameObject[] oppPlane3Extras;
	public GameObject[] oppPlane4Extras;

	public GameObject[] playersGos;

	public Text betAmtInfoText;

	public MultiPregame multiPregame;
	public MultiGameManager multiGameManager;

	/// <summary>
	/// Coin balance read from and written back to the SPECIALPOINTS player preference during
	/// OnEnable.
	/// </summary>
	private int playerCoins;

	/// <summary>
	/// Four comma-separated won/lost entries, one per opponent slot 1 to 4, built in OnEnable and
	/// sent by MatchSave.
	/// </summary>
	private string playerResult;

	public GoogleMobileAdsDemoScript gmads;

	void OnEnable ()
	{
		
		// Runs before the early return, so the label position is adjusted even when no results are
		// shown.
		SetupIPhoneX ();

		// When both scores are still zero, the panel keeps whatever it showed before: no coins are
		// paid, no state is saved and no record is posted.
		if (multiGameManager.oppScore == 0 && multiGameManager.playerScore == 0) {
			return;
		}

		// The balance is loaded here and stored at the end of OnEnable in both branches; the loss
		// branch stores it unchanged.
		playerCoins = PlayerPrefs.GetInt ("SPECIALPOINTS");

			if (multiGameManager.playerPositions [0] == 1) {
				playersScoreTexts [0].color = titleTextColors [1];
			}
			// Ranks 1 to 4 count as a win and rank 5 as a loss, since ranks run from 1 to 5.
			if (multiGameManager.playerPositions [0] < 5) {
				playersScoreTexts [0].color = titleTextColors [1];
				// Payout is bet × (1 + (5 − rank) × 0.25): 2× for rank 1, then 1.75×, 1.5× and
				// 1.25× for rank 4. The label shows the paid amount, truncated, so a bet of 10 at rank
				// 2 pays and shows 17.
				playerCoins += (int)(multiPregame.currentBetValue * (1f + (5 - multiGameManager.playerPositions [0]) * 0.25f));
				betAmtText.text = ((int)(multiPregame.currentBetValue * (1f + (5 - multiGameManager.playerPositions [0]) * 0.25f))).ToString ();
				playerCoinsText.text = playerCoins.ToString ();

				// Each winning rank adds 5 minus rank to the saved multiWins count, from 4 for
				// first to 1 for fourth, saves the state and reports the new total to the
				// leaderboard.
				switch (multiGameManager.playerPositions [0]) {
				case 1:
					betAmtInfoText.text = LocalizationManager.betAmtInfo1String;
					SaveManager.Instance.state.multiWins = SaveManager.Instance.state.multiWins + 4;
					SaveManager.Instance.UpdateState ();
					Leaderboard.instance.reportScore (SaveManager.Instance.state.multiWins);
					break;
				case 2:
					betAmtInfoText.text = LocalizationManager.betAmtInfo2String;
					SaveManager.Instance.state.multiWins = SaveManager.Instance.state.multiWins + 3;
					SaveManager.Instance.UpdateState ();
					Leaderboard.instance.reportScore (SaveManager.Instance.state.multiWins);
					break;
				case 3:
					betAmtInfoText.text = LocalizationManager.betAmtInfo3String;
					SaveManager.Instance.state.multiWins = SaveManager.Instance.state.multiWins + 2;
					SaveManager.Instance.UpdateState ();
					Leaderboard.instance.reportScore (SaveManager.Instance.state.multiWins);
					break;
				case 4:
					betAmtInfoText.text = LocalizationManager.betAmtInfo4String;
					SaveManager.Instance.state.multiWins = SaveManager.Instance.state.multiWins + 1;
					SaveManager.Instance.UpdateState ();
					Leaderboard.instance.reportScore (SaveManager.Instance.state.multiWins);
					break;
				}
				// Title text, its colour and the bet label all switch on the same rank test.
				titleText.text = LocalizationManager.wonString;
				titleText.color = titleTextColors [1];
				betText.text = LocalizationManager.betWonString;
			} else {
				playerCoinsText.text = playerCoins.ToString ();
				titleText.text = LocalizationManager.lostString;
				titleText.color = titleTextColors [0];
				betText.text = LocalizationManager.betLostString;
				betAmtText.text = multiPregame.currentBetValue.ToString ();
				betAmtInfoText.text = LocalizationManager.betAmtInfo5String;
				playersScoreTexts [0].color = titleTextColors [0];
			}

		// Compares the local player's rank with each opponent's, and a smaller rank number means
		// won. Ranks [2,1,3,4,5] give lost,won,won,won; ranks never tie, so each entry is one or
		// the other.
		playerResult = string.Empty;
		if (multiGameManager.playerPositions [0] < multiGameManager.playerPositions [1]) {
			playerResult += "won,";
		} else {
			playerResult += "lost,";
		}

		if (multiGameManager.playerPositions [0] < multiGameManager.playerPositions [2]) {
			playerResult += "won,";
		} else {
			playerResult += "lost,";
		}

		if (multiGameManager.playerPositions [0] < multiGameManager.playerPositions [3]) {
			playerResult += "won,";
		} else {
			playerResult += "lost,";
		}

		if (multiGameManager.playerPositions [0] < multiGameManager.playerPositions [4]) {
			playerResult += "won";
		} else {
			playerResult += "lost";
		}

		// Saved once for both outcomes; the won branch has already added the payout.
		PlayerPrefs.SetInt ("SPECIALPOINTS", playerCoins);

		playerIdText.text = SaveManager.Instance.state.multiPlayerId;
		opponentIdText.text = multiPregame.matchRequestDetails.opponentname;
		playerCountryText.text = multiPregame.matchRequestDetails.playercountrycode;
		oppCountryText.text = multiPregame.matchRequestDetails.opponentcountry;

		// Slot 0 is the local player; slot i from 1 takes opponent data from
		// matchRequestDetailsArray[i - 1], the same mapping MultiGameManager uses.
		playersIdTexts [0].text = SaveManager.Instance.state.multiPlayerId;
			for (int i = 1; i < playersIdTexts.Length; i++) {
				playersIdTexts [i].text = multiPregame.matchRequestDetailsArray [i - 1].opponentname;
			}

		// The local country code is read from the first match entry.
		playersCountryTexts[0].text = multiPregame.matchRequestDetailsArray [0].playercountrycode;
		for (int i = 1; i < playersCountryTexts.Length; i++) {
			playersCountryTexts [i].text = multiPregame.matchRequestDetailsArray [i - 1].opponentcountry;
		}

		playerPic.sprite = MultiProfile.instance.playerPicSprite;
		// Plane ids index planeSprites directly, so every id used must be below its length.
		oppPlaneImage.sprite = multiPregame.planeSprites [multiPregame.matchRequestDetails.opponentplaneid];
		playerPlaneImage.sprite = multiPregame.planeSprites [ShopHandler.instance.shopItemToUse.GetComponent<ShopItemProperties> ().planeId];

		playersPlaneImgs [0].sprite = multiPregame.planeSprites [ShopHandler.instance.shopItemToUse.GetComponent<ShopItemProperties> ().planeId];
			for (int i = 1; i < playersPlaneImgs.Length; i++) {
				playersPlaneImgs [i].sprite = multiPregame.planeSprites [multiPregame.matchRequestDetailsArray [i - 1].opponentplaneid];
			}


		// The loop bound comes from playersPlaneExtras0. The other six arrays need at least as
		// many elements, and at least three for the indices used below.
		for (int i = 0; i < playersPlaneExtras0.Length; i++) {
			playersPlaneExtras0 [i].SetActive (false);
			playerPlaneExtras [i].SetActive (false);
			oppPlaneExtras [i].SetActive (false);
			oppPlane1Extras [i].SetActive (false);
			oppPlane2Extras [i].SetActive (false);
			oppPlane3Extras [i].SetActive (false);
			oppPlane4Extras [i].SetActive (false);
		}

		// Opponent slot n shows extras entry 0, 1 or 2 for plane id 13, 15 or 16; any other id
		// leaves all its extras hidden after the reset loop above.
		if (multiPregame.matchRequestDetailsArray [0].opponentplaneid == 13) {
			oppPlane1Extras [0].SetActive (true);
		} else if (multiPregame.matchRequestDetailsArray [0].opponentplaneid == 15) {
			oppPlane1Extras [1].SetActive (true);
		} else if (multiPregame.matchRequestDetailsArray [0].opponentplaneid == 16) {
			oppPlane1Extras [2].SetActive (true);
		}

		if (multiPregame.matchRequestDetailsArray [1].opponentplaneid == 13) {
			oppPlane2Extras [0].SetActive (true);
		} else if (multiPregame.matchRequestDetailsArray [1].opponentplaneid == 15) {
			oppPlane2Extras [1].SetActive (true);
		} else if (multiPregame.matchRequestDetailsArray [1].opponentplaneid == 16) {
			oppPlane2Extras [2].SetActive (true);
		}

		if (multiPregame.matchRequestDetailsArray [2].opponentplaneid == 13) {
			oppPlane3Extras [0].SetActive (true);
		} else if (multiPregame.matchRequestDetailsArray [2].opponentplaneid == 15) {
			oppPlane3Extras [1].SetActive (true);
		} else if (multiPregame.matchRequestDetailsArray [2].opponentplaneid == 16) {
			oppPlane3Extras [2].SetActive (true);
		}

		if (multiPregame.matchRequestDetailsArray [3].opponentplaneid == 13) {
			oppPlane4Extras [0].SetActive (true);
		} else if (multiPregame.matchRequestDetailsArray [3].opponentplaneid == 15) {
			oppPlane4Extras [1].SetActive (true);
		} else if (multiPregame.matchRequestDetailsArray [3].opponentplaneid == 16) {
			oppPlane4Extras [2].SetActive (true);
		}

		// The local plane follows the same id-to-extras mapping, using the plane chosen in the
		// shop.
		if (ShopHandler.instance.shopItemToUse.GetComponent<ShopItemProperties>().planeId == 13) {
			playerPlaneExtras [0].SetActive (true);
		} else if (ShopHandler.instance.shopItemToUse.GetComponent<ShopItemProperties>().planeId == 15) {
			playerPlaneExtras [1].SetActive (true);
		} else if (ShopHandler.instance.shopItemToUse.GetComponent<ShopItemProperties>().planeId == 16) {
			playerPlaneExtras [2].SetActive (true);
		}

		// Opponents' final scores come from the last of their 60 samples, index 59, the value
		// OppScoring last applied.
		playersScoreTexts [0].text = multiGameManager.playerScores [0].ToString ();
		for (int i = 1; i < playersScoreTexts.Length; i++) {
			playersScoreTexts [i].text = multiGameManager.oppSecScoreArrays [i - 1].oppSecsScore [59].ToString ();
		}

		// Opponent hit counts come from the match details, not from the replayed samples.
		playersMissilesHitText[0].text = LocalizationManager.missilesHitString + ": " + multiGameManager.playerMissilesHit;
		for (int i = 1; i < playersMissilesHitText.Length; i++) {
			playersMissilesHitText [i].text = LocalizationManager.missilesHitString + ": " + multiPregame.matchRequestDetailsArray [i - 1].missileshit;
		}

		// Labels read like "3." for a slot ranked third; the text index follows the slot, and Sort
		// moves the rows.
		for (int i = 0; i < playersPosTexts.Length; i++) {
			playersPosTexts [i].text = (multiGameManager.playerPositions [i]).ToString () + ".";

		}

		Sort ();

		playerScoreText.text = multiGameManager.playerScore.ToString () ;
		// The opponent total here reads MultiGameManager's own oppSecsScore at index 59, separate
		// from the per-slot arrays.
		oppScoreText.text = multiGameManager.oppSecsScore [59].ToString ();

		playerHitText.text = multiGameManager.playerMissilesHit.ToString ();
		// The single-opponent fields use matchRequestDetails, distinct from the per-slot
		// matchRequestDetailsArray.
		oppHitText.text = multiPregame.matchRequestDetails.missileshit.ToString ();

		playerDeathText.text = multiGameManager.totalDeaths.ToString ();
		oppDeathText.text = multiPregame.matchRequestDetails.totaldeaths.ToString ();

		scoreText.text = LocalizationManager.ScoreString;
		hitText.text = LocalizationManager.hitString;
		deathText.text = LocalizationManager.deathString;

		// Started last so that playerResult and the final scores are set before MatchSave reads
		// them; its reads run immediately, before its first yield.
		StartCoroutine(MatchSave());
	}

	public void Sort()
	{
		for (int i = 0; i < playersGos.Length; i++) {
			// Row y is 205 minus 55 per rank: rank 1 sits at 150, down to rank 5 at -70, and each
			// row is placed by its slot's rank.
			playersGos [i].transform.localPosition = new Vector3 (0f, 205f - multiGameManager.playerPositions [i] * 55f, 0f);
		}
	}

	/// <summary>
	/// Each button handler hides this panel; Home and Shop also play the menu sound, and all except
	/// the coins button call GameOverI before DestroyBanner.
	/// </summary>
	public void OnClickHome()
	{
		SoundsManager.instance.PlayMenuButtonSound ();
		GUIManager.instance.ShowMainMenuGUI ();
		gameObject.SetActive (false);
		gmads.GameOverI ();
		gmads.DestroyBanner ();
	}

	public void OnClickShop()
	{
		// Shop also refreshes the power-up items before the panel is hidden.
		SoundsManager.instance.PlayMenuButtonSound ();
		GUIManager.instance.ShowShopGUI ();
		BuyPowerUps.instance.SetPowerUpItems ();
		gameObject.SetActive (false);
		gmads.GameOverI ();
		gmads.DestroyBanner ();
	}

	public void OnClickPlay()
	{
		// Play hides the panel first, then hands off to the main menu's play flow.
		gameObject.SetActive (false);
		MainMenuGUI.instance.OnPlayButtonClick ();
		gmads.GameOverI ();
		gmads.DestroyBanner ();
	}

	/// <summary>
	/// Opens the coin shop from the main menu and starts in-app purchase setup through Purchaser.
	/// </summary>
	public void OnCoinsPlusButtonClick()
	{
		gameObject.SetActive (false);
		MainMenuGUI.instance.OnCoinsShopButtonClick ("main");
		Purchaser.instance.InitIAP ();
		gmads.DestroyBanner ();
	}


	void SetupIPhoneX()
	{
		// Only these three exact width and height pairs move the coin label to anchored y -24; any
		// other screen keeps the layout as set.
		if (Screen.width == 1125 && Screen.height == 2436 ||
			Screen.width == 828 && Screen.height == 1792 ||
			Screen.width == 1242 && Screen.height == 2688)
		{
			Vector2 temp = playerCoinsText.GetComponent<RectTransform> ().anchoredPosition;
			temp.y = -24f;
			playerCoinsText.GetComponent<RectTransform> ().anchoredPosition = temp;
		}
	}

	IEnumerator MatchSave()
	{
		// All values are read before the first yield, so they reflect the state at the moment
		// OnEnable started this coroutine.
		string playername = SaveManager.Instance.state.multiPlayerId;
		string opponentplayername = multiPregame.matchRequestDetails.opponentname;

		string platform = string.Empty;
		// The platform field is always sent as android.
		platform = "android";

		string profilepic = string.Empty;
		// The profile picture URL comes from the Google Play Games platform instance.
		profilepic = GooglePlayGames.PlayGamesPlatform.Instance.GetUserImageUrl ();

		string planeid = ShopHandler.instance.shopItemToUse.GetComponent<ShopItemProperties> ().planeId.ToString ();

		string finalscore = multiGameManager.playerScore.ToString ();

		// The four opponent game ids joined with commas, in slot order 1 to 4.
		string gameid = multiPregame.matchRequestDetailsArray[0].gameid + "," + multiPregame.matchRequestDetailsArray[1].gameid + "," +  multiPregame.matchRequestDetailsArray[2].gameid + "," + multiPregame.matchRequestDetailsArray[3].gameid;
		string result = playerResult;
		string betamount = multiPregame.currentBetValue.ToString ();

		string missileshit = multiGameManager.playerMissilesHit.ToString ();
		string totaldeaths = multiGameManager.totalDeaths.ToString ();

		string socialid = SaveManager.Instance.state.multiSocialId;

		// secN is the local score sample at index N - 1, about N seconds into the round, as
		// recorded by PlayerScoring.
		string sec1 = multiGameManager.playerSecsScore [0].ToString ();
		string sec2 = multiGameManager.playerSecsScore [1].ToString ();
		string sec3 = multiGameManager.playerSecsScore [2].ToString ();
		string sec4 = multiGameManager.playerSecsScore [3].ToString ();
		string sec5 = multiGameManager.playerSecsScore [4].ToString ();
		string sec6 = multiGameManager.playerSecsScore [5].ToString ();
		string sec7 = multiGameManager.playerSecsScore [6].ToString ();
		string sec8 = multiGameManager.playerSecsScore [7].ToString ();
		string sec9 = multiGameManager.playerSecsScore [8].ToString ();
		string sec10 = multiGameManager.playerSecsScore [9].ToString ();
		string sec11 = multiGameManager.playerSecsScore [10].ToString ();
		string sec12 = multiGameManager.playerSecsScore [11].ToString ();
		string sec13 = multiGameManager.playerSecsScore [12].ToString ();
		string sec14 = multiGameManager.playerSecsScore [13].ToString ();
		string sec15 = multiGameManager.playerSecsScore [14].ToString ();
		string sec16 = multiGameManager.playerSecsScore [15].ToString ();
		string sec17 = multiGameManager.playerSecsScore [16].ToString ();
		string sec18 = multiGameManager.playerSecsScore [17].ToString ();
		string sec19 = multiGameManager.playerSecsScore [18].ToString ();
		string sec20 = multiGameManager.playerSecsScore [19].ToString ();
		string sec21 = multiGameManager.playerSecsScore [20].ToString ();
		string sec22 = multiGameManager.playerSecsScore [21].ToString ();
		string sec23 = multiGameManager.playerSecsScore [22].ToString ();
		string sec24 = multiGameManager.playerSecsScore [23].ToString ();
		string sec25 = multiGameManager.playerSecsScore [24].ToString ();
		string sec26 = multiGameManager.playerSecsScore [25].ToString ();
		string sec27 = multiGameManager.playerSecsScore [26].ToString ();
		string sec28 = multiGameManager.playerSecsScore [27].ToString ();
		string sec29 = multiGameManager.playerSecsScore [28].ToString ();
		string sec30 = multiGameManager.playerSecsScore [29].ToString ();
		string sec31 = multiGameManager.playerSecsScore [30].ToString ();
		string sec32 = multiGameManager.playerSecsScore [31].ToString ();
		string sec33 = multiGameManager.playerSecsScore [32].ToString ();
		string sec34 = multiGameManager.playerSecsScore [33].ToString ();
		string sec35 = multiGameManager.playerSecsScore [34].ToString ();
		string sec36 = multiGameManager.playerSecsScore [35].ToString ();
		string sec37 = multiGameManager.playerSecsScore [36].ToString ();
		string sec38 = multiGameManager.playerSecsScore [37].ToString ();
		string sec39 = multiGameManager.playerSecsScore [38].ToString ();
		string sec40 = multiGameManager.playerSecsScore [39].ToString ();
		string sec41 = multiGameManager.playerSecsScore [40].ToString ();
		string sec42 = multiGameManager.playerSecsScore [41].ToString ();
		string sec43 = multiGameManager.playerSecsScore [42].ToString ();
		string sec44 = multiGameManager.playerSecsScore [43].ToString ();
		string sec45 = multiGameManager.playerSecsScore [44].ToString ();
		string sec46 = multiGameManager.playerSecsScore [45].ToString ();
		string sec47 = multiGameManager.playerSecsScore [46].ToString ();
		string sec48 = multiGameManager.playerSecsScore [47].ToString ();
		string sec49 = multiGameManager.playerSecsScore [48].ToString ();
		string sec50 = multiGameManager.playerSecsScore [49].ToString ();
		string sec51 = multiGameManager.playerSecsScore [50].ToString ();
		string sec52 = multiGameManager.playerSecsScore [51].ToString ();
		string sec53 = multiGameManager.playerSecsScore [52].ToString ();
		string sec54 = multiGameManager.playerSecsScore [53].ToString ();
		string sec55 = multiGameManager.playerSecsScore [54].ToString ();
		string sec56 = multiGameManager.playerSecsScore [55].ToString ();
		string sec57 = multiGameManager.playerSecsScore [56].ToString ();
		string sec58 = multiGameManager.playerSecsScore [57].ToString ();
		string sec59 = multiGameManager.playerSecsScore [58].ToString ();
		string sec60 = multiGameManager.playerSecsScore [59].ToString ();

		// Fields go in as the match summary, then the even-second samples 2sec to 60sec, then the
		// odd ones 1sec to 59sec; every name keeps its matching secN value, so all 60 samples are
		// sent once.
		WWWForm form = new WWWForm ();
		form.AddField ("playername", playername);
		form.AddField ("opponentplayername", opponentplayername);
		form.AddField ("platform", platform);
		form.AddField ("profilepic", profilepic);
		form.AddField ("planeid", planeid);
		form.AddField ("finalscore", finalscore);
		form.AddField ("gameid", gameid);
		form.AddField ("result", result);
		form.AddField ("betamount", betamount);
		form.AddField ("missileshit", missileshit);
		form.AddField ("totaldeaths", totaldeaths);
		form.AddField ("userid", socialid);
		/////seconds
		form.AddField ("2sec", sec2);
		form.AddField ("4sec", sec4);
		form.AddField ("6sec", sec6);
		form.AddField ("8sec", sec8);
		form.AddField ("10sec", sec10);
		form.AddField ("12sec", sec12);
		form.AddField ("14sec", sec14);
		form.AddField ("16sec", sec16);
		form.AddField ("18sec", sec18);
		form.AddField ("20sec", sec20);
		form.AddField ("22sec", sec22);
		form.AddField ("24sec", sec24);
		form.AddField ("26sec", sec26);
		form.AddField ("28sec", sec28);
		form.AddField ("30sec", sec30);
		form.AddField ("32sec", sec32);
		form.AddField ("34sec", sec34);
		form.AddField ("36sec", sec36);
		form.AddField ("38sec", sec38);
		form.AddField ("40sec", sec40);
		form.AddField ("42sec", sec42);
		form.AddField ("44sec", sec44);
		form.AddField ("46sec", sec46);
		form.AddField ("48sec", sec48);
		form.AddField ("50sec", sec50);
		form.AddField ("52sec", sec52);
		form.AddField ("54sec", sec54);
		form.AddField ("56sec", sec56);
		form.AddField ("58sec", sec58);
		form.AddField ("60sec", sec60);
		form.AddField ("1sec", sec1);
		form.AddField ("3sec", sec3);
		form.AddField ("5sec", sec5);
		form.AddField ("7sec", sec7);
		form.AddField ("9sec", sec9);
		form.AddField ("11sec", sec11);
		form.AddField ("13sec", sec13);
		form.AddField ("15sec", sec15);
		form.AddField ("17sec", sec17);
		form.AddField ("19sec", sec19);
		form.AddField ("21sec", sec21);
		form.AddField ("23sec", sec23);
		form.AddField ("25sec", sec25);
		form.AddField ("27sec", sec27);
		form.AddField ("29sec", sec29);
		form.AddField ("31sec", sec31);
		form.AddField ("33sec", sec33);
		form.AddField ("35sec", sec35);
		form.AddField ("37sec", sec37);
		form.AddField ("39sec", sec39);
		form.AddField ("41sec", sec41);
		form.AddField ("43sec", sec43);
		form.AddField ("45sec", sec45);
		form.AddField ("47sec", sec47);
		form.AddField ("49sec", sec49);
		form.AddField ("51sec", sec51);
		form.AddField ("53sec", sec53);
		form.AddField ("55sec", sec55);
		form.AddField ("57sec", sec57);
		form.AddField ("59sec", sec59);

		// The form is posted to the backend, and the coroutine resumes once the request finishes
		// and logs the reply text.
		WWW www = new WWW ("https://www.arcade-backend.example/manvsmissiles/savegamev2.php", form);
		yield return www;

		Debug.Log ("SAVE MULTIPLAYER " + www.text);
	}

}
