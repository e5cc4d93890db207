/*
 * Drives the tournament lobby screen. Each time it is enabled it resets the panels, checks
 * connectivity, then requests the leaderboard and either builds rows for the global and country
 * rankings or shows a pending award to claim. Control runs LoadTournament → RequestResults →
 * SetDetails as chained coroutines, and the server's sentinel replies are turned into info
 * messages. SetDetails fills the player lists together with parallel lists of spawned rows, and
 * detailsSet keeps the tab buttons inert until that data exists. Claiming an award posts to the
 * server, credits coins to the same PlayerPrefs key read in OnEnable, and then reloads the whole
 * tournament.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TournamentPregame : MonoBehaviour {
	/// <summary>
	/// Set in Awake; if more than one instance exists, the last one to wake is stored.
	/// </summary>
	public static TournamentPregame instance;

	[Header ("Coins")]
	public int playerCoins;
	public Text playerCoinsText;
	[Header ("Types")]
	public Image[] typeImgs;
	public Sprite[] typeSprites;
	public GameObject[] typesGo;
	[Header ("Texts")]
	public Text globalText;
	public Text countryText;
	[Header ("Info")]
	public GameObject infoGo;
	public Text infoText;
	public GameObject loading;
	[Header ("Leaderboard")]
	public GameObject playerData;
	public Sprite[] vehicleSprites;
	public Color[] bgColors;
	public Transform globalContent;
	public Transform countryContent;
	public ScrollRect scrollRect;
	/// <summary>
	/// Spawned rows, kept in the same order as globalPlayers, so index i in both lists refers to
	/// the same player; countryPlayersGoList pairs with countryPlayers the same way.
	/// </summary>
	public List<GameObject> globalPlayersGoList;
	public List<GameObject> countryPlayersGoList;
	public Text globalResetText;
	public Text countryResetText;
	/// <summary>
	/// Index 0 of playerThis and of the arrays below is the pinned row for the local player on the
	/// global board, and index 1 is the pinned row on the country board.
	/// </summary>
	[Header ("Player")]
	public GameObject[] playerThis;
	public Text[] rankTexts;
	public Image[] vehicleImgs;
	public Text[] idTexts;
	public Text[] scoreTexts;
	public Text[] countryTexts;
	public Text[] prizeTexts;
	public GameObject[] coinImgGos;
	public GameObject[] planeExtras1;
	public GameObject[] planeExtras2;
	[Header ("Reward")]
	public GameObject rewardGo;
	public Text placeText;
	public Text rewardCoinsText;
	public Text rewardInfoText;
	public GameObject claimGo;
	[Header ("Popups")]
	public GameObject infoPopup;
	public Text infoTitleText;
	public Text infoInfoText;
	public GameObject rewardPopup;
	public Text rewardText;


	/// <summary>
	/// matchRequestDetailsArray holds the last parsed server response; the award branch and
	/// ClaimRewardCo read only element 0.
	/// </summary>
	[Header ("PlayerData")]
	public TMatchRequestDetails[] matchRequestDetailsArray;
	public List<TMatchRequestDetails> globalPlayers;
	public List<TMatchRequestDetails> countryPlayers;
	[Header ("StaticTexts")]
	public Text[] srankTexts;
	public Text[] splayeridTexts;
	public Text[] sscoreTexts;
	public Text[] scountryTexts;
	public Text pregameMsgText;

	/// <summary>
	/// False until SetDetails has built the leaderboards; OnClickGlobal and OnClickCountry return
	/// early while it is false.
	/// </summary>
	public bool detailsSet;

	void Awake () {
		instance = this;
	}

	void OnEnable()
	{
		// Coins are re-read on every enable, so changes made on other screens appear here.
		// ClaimRewardCo writes back to the same key.
		playerCoins = PlayerPrefs.GetInt("SPECIALPOINTS");
		playerCoinsText.text = playerCoins.ToString();

		globalText.text = LocalizationManager.globalString;
		countryText.text = LocalizationManager.countryString;

		// Both tab panels start hidden, so OnClickGlobal's active-panel guard lets the later call
		// from SetDetails open the global tab.
		for (int i = 0; i < typesGo.Length; i ++) { typesGo[i].SetActive(false); }
		typeImgs[0].color = new Color(1f, 1f, 1f);
		typeImgs[1].color = new Color(0.5f, 0.5f, 0.5f);

		// Cleared before loading, so tab taps are ignored until fresh data has arrived.
		detailsSet = false;

		// LoadTournament runs here up to its first network wait; the rest continues in later
		// frames after the two calls below.
		StartCoroutine(LoadTournament());
		LocalizeStaticTexts();
		SetupIPhoneX();
	}

	/// <summary>
	/// Fills every repeated column header from LocalizationManager; each array may have any length,
	/// including zero.
	/// </summary>
	void LocalizeStaticTexts()
	{
		for (int i = 0; i < srankTexts.Length ; i ++) { srankTexts[i].text = LocalizationManager.rank; }
		for (int i = 0; i < splayeridTexts.Length ; i ++) { splayeridTexts[i].text = LocalizationManager.playerid; }
		for (int i = 0; i < sscoreTexts.Length ; i ++) { sscoreTexts[i].text = LocalizationManager.ScoreString; }
		for (int i = 0; i < scountryTexts.Length ; i ++) { scountryTexts[i].text = LocalizationManager.countryString; }

		pregameMsgText.text = LocalizationManager.tPregameMsg;
	}

	void SetupIPhoneX()
	{
		// Matches only these exact pixel sizes; any other resolution keeps the prefab position.
		if((Screen.width == 1125 && Screen.height == 2436) || 
		   (Screen.width == 828 && Screen.height == 1792) || 
		   (Screen.width == 1242 && Screen.height == 2688))
		{
			Vector2 v2 = playerCoinsText.rectTransform.anchoredPosition;
			// Moves the coin label to y = -24 on those screens.
			v2.y = -24f;
			playerCoinsText.rectTransform.anchoredPosition = v2;
		}
	}

	IEnumerator LoadTournament()
	{
		// Shows the loading state and hides any award panel left from a previous load.
		infoGo.SetActive(true);
		infoText.text = LocalizationManager.connectingToTournamentMsg;
		loading.SetActive(true);
		rewardGo.SetActive(false);

		// Connectivity probe: only its error is checked, and the response body is ignored.
		WWW www = new WWW("https://www.apple.com");
		yield return www;
		// Any error here stops the flow with a no-internet message, and the leaderboard is never
		// requested.
		if(www.error != null)
		{
			infoText.text = LocalizationManager.tournamentNoInternetMsg;
			loading.SetActive(false);
		}
		else
		{
			// Ensures a tournament ID exists before it is sent as userid.
			SetIds();

			WWWForm form = new WWWForm();
			form.AddField("userid", SaveManager.Instance.state.tPlayerID);
			form.AddField("appversion", string.Empty);
			form.AddField("platform", "android");
			WWW www1 = new WWW("https://www.tournaments.example/manvsmissiles/leaderboardrequest.php", form);
			yield return www1;

			// Reads the finished request in a new coroutine; LoadTournament ends here.
			StartCoroutine(RequestResults(www1));
		}
	}

	IEnumerator RequestResults(WWW www)
	{
		// Waits one frame before reading the response.
		yield return null;
		// Transport errors fall through to the generic server-error message.
		if(www.error == null)
		{
			// The body is compared against three sentinel replies before anything is parsed; only
			// other text reaches SetDetails.
			if(www.text == "nullerror")
			{
				infoText.text = LocalizationManager.tNullErrorMsg;
				loading.SetActive(false);
			}
			else if(www.text == string.Empty)
			{
				infoText.text = LocalizationManager.tEmptyErrorMsg;
				loading.SetActive(false);
			}
			else if(www.text == "norecords")
			{
				infoText.text = LocalizationManager.noScoresInfo;
				loading.SetActive(false);
			}
			else
			{
				StartCoroutine(SetDetails(www));
			}
		}
		else
		{
			infoText.text = LocalizationManager.errorContactingServer;
			loading.SetActive(false);
		}
	}

	/// <summary>
	/// JsonUtility cannot parse a top-level array, so the server's bare array is wrapped under the
	/// Items key that JsonHelper's Wrapper expects, e.g. [{...},{...}] becomes
	/// {"Items":[{...},{...}]}.
	/// </summary>
	private string fixJson(string value)
	{
		value = "{\"Items\":" + value + "}";
		return value;
	}

	IEnumerator SetDetails(WWW www)
	{		
		string jsonArray = fixJson(www.text);

		// Clears everything from a previous load, since both OnEnable and ClaimRewardCo can run
		// this flow again.
		globalPlayers.Clear();
		countryPlayers.Clear();
		globalPlayersGoList.Clear ();
		countryPlayersGoList.Clear ();
		globalResetText.text = string.Empty;
		countryResetText.text = string.Empty;

		playerThis[0].SetActive(false);
		playerThis[1].SetActive(false);

		// Destroy takes effect at the end of the frame, so the old rows disappear after this frame
		// while the new ones are added below.
		foreach (Transform child in globalContent)
		{
			Destroy(child.gameObject);
		}
		foreach (Transform child in countryContent)
		{
			Destroy(child.gameObject);
		}

		infoGo.SetActive(false);


		matchRequestDetailsArray = JsonHelper.FromJson<TMatchRequestDetails>(jsonArray);

		// The first record decides the mode. An award shows only the reward panel and returns,
		// leaving detailsSet false and building no rows.
		if(matchRequestDetailsArray[0].award == "yes")
		{
			rewardGo.SetActive(true);
			claimGo.SetActive(true);
			// Rank, tournament type and winnings all come from record 0.
			placeText.text = LocalizationManager.rank + " " + matchRequestDetailsArray[0].rank.ToString();
			rewardInfoText.text = LocalizationManager.youWonAwardFor + " " + matchRequestDetailsArray[0].tournamenttype + " " + LocalizationManager.ranking;
			rewardCoinsText.text = matchRequestDetailsArray[0].winnings.ToString();
			yield break;
		}
		else
		{
			// Records are split by tournamenttype; a record with any other value is skipped and
			// gets no row.
			for(int i = 0; i < matchRequestDetailsArray.Length; i ++)
			{
				if(matchRequestDetailsArray[i].tournamenttype == "global")
				{
					globalPlayers.Add(matchRequestDetailsArray[i]);
					// Created at the content's position and then parented, with scale and rotation
					// reset to identity so the row fits the layout.
					GameObject go = Instantiate (playerData, globalContent.transform.position, Quaternion.identity);
					globalPlayersGoList.Add(go);
					go.transform.SetParent(globalContent);
					go.transform.localScale = Vector3.one;
					go.transform.localRotation = Quaternion.Euler(Vector3.zero);
					// Overwritten by every global record, so the last record's resets text is the
					// one shown.
					globalResetText.text = matchRequestDetailsArray[i].resets;
				}
				else if(matchRequestDetailsArray[i].tournamenttype == "country")
				{
					countryPlayers.Add(matchRequestDetailsArray[i]);
					GameObject go = Instantiate (playerData, countryContent.transform.position, Quaternion.identity);
					countryPlayersGoList.Add(go);
					go.transform.SetParent(countryContent);
					go.transform.localScale = Vector3.one;
					go.transform.localRotation = Quaternion.Euler(Vector3.zero);
					countryResetText.text = matchRequestDetailsArray[i].resets;

				}

			}

			// Set before OnClickGlobal runs, so its guard lets it open the global tab.
			detailsSet = true;
		}

		// Opens the global tab (typesGo[0] was hidden in OnEnable), or shows the no-scores message
		// if the global board has no records.
		OnClickGlobal();

		// Fills each spawned global row from its record. Both lists were appended together, so
		// their indices line up.
		for(int i = 0; i < globalPlayers.Count; i ++)
		{
			PlayerData playerdata = globalPlayersGoList[i].GetComponent<PlayerData>();
			playerdata.rankText.text = globalPlayers[i].rank + ".";
			playerdata.idText.text = globalPlayers[i].name;
			playerdata.scoreText.text = globalPlayers[i].finalscore.ToString();
			// A row shows either the country text (zero winnings) or the coin icon with the prize
			// amount.
			if(globalPlayers[i].winnings == 0)
			{
				playerdata.countryText.text = globalPlayers[i].country;
				playerdata.coinImg.SetActive(false);
			}
			else
			{
				playerdata.coinImg.SetActive(true);
				playerdata.prizeText.text = globalPlayers[i].winnings.ToString();
			}
			// planeid indexes vehicleSprites directly, so it must be below vehicleSprites.Length.
			playerdata.vehicleImg.sprite = vehicleSprites[globalPlayers[i].planeid];
			// All extras are switched off first, then at most one is switched on: planeid 13, 15
			// and 16 map to extras 0, 1 and 2.
			for (int j = 0; j < playerdata.planeExtras.Length ; j ++) { playerdata.planeExtras[j].SetActive(false); }
			if(globalPlayers[i].planeid == 13) { playerdata.planeExtras[0].SetActive(true); }
			else if(globalPlayers[i].planeid == 15) { playerdata.planeExtras[1].SetActive(true); }
			else if(globalPlayers[i].planeid == 16) { playerdata.planeExtras[2].SetActive(true); }

			// The local player's row is tinted with bgColors[1] and copied into pinned row 0. If
			// more than one record is marked, the last one fills it.
			if(globalPlayers[i].player == "yes")
			{
				playerdata.bgImg.color = bgColors[1];
				playerThis[0].SetActive(true);

				rankTexts[0].text = globalPlayers[i].rank + ".";
				idTexts[0].text = globalPlayers[i].name + " (" + LocalizationManager.youtext + ")";
				scoreTexts[0].text = globalPlayers[i].finalscore.ToString();
				if(globalPlayers[i].winnings == 0)
				{
					countryTexts[0].text = globalPlayers[i].country;
					coinImgGos[0].SetActive(false);
				}
				else
				{
					coinImgGos[0].SetActive(true);
					prizeTexts[0].text = globalPlayers[i].winnings.ToString();
				}
				vehicleImgs[0].sprite = vehicleSprites[globalPlayers[i].planeid];
				for (int j = 0; j < planeExtras1.Length ; j ++) { planeExtras1[j].SetActive(false); }
				if(globalPlayers[i].planeid == 13) { planeExtras1[0].SetActive(true); }
				else if(globalPlayers[i].planeid == 15) { planeExtras1[1].SetActive(true); }
				else if(globalPlayers[i].planeid == 16) { planeExtras1[2].SetActive(true); }
			}
			else
			{
				playerdata.bgImg.color = bgColors[0];
			}

		}

		// Same fill as the global loop, writing to pinned row 1 and planeExtras2.
		for(int i = 0; i < countryPlayers.Count; i ++)
		{
			PlayerData playerdata = countryPlayersGoList[i].GetComponent<PlayerData>();
			playerdata.rankText.text = countryPlayers[i].rank + ".";
			playerdata.idText.text = countryPlayers[i].name;
			playerdata.scoreText.text = countryPlayers[i].finalscore.ToString();
			if(countryPlayers[i].winnings == 0)
			{
				playerdata.countryText.text = countryPlayers[i].country;
				playerdata.coinImg.SetActive(false);
			}
			else
			{
				playerdata.coinImg.SetActive(true);
				playerdata.prizeText.text = countryPlayers[i].winnings.ToString();
			}
			playerdata.vehicleImg.sprite = vehicleSprites[countryPlayers[i].planeid];
			for (int j = 0; j < playerdata.planeExtras.Length ; j ++) { playerdata.planeExtras[j].SetActive(false); }
			if(countryPlayers[i].planeid == 13) { playerdata.planeExtras[0].SetActive(true); }
			else if(countryPlayers[i].planeid == 15) { playerdata.planeExtras[1].SetActive(true); }
			else if(countryPlayers[i].planeid == 16) { playerdata.planeExtras[2].SetActive(true); }

			if(countryPlayers[i].player == "yes")
			{
				playerdata.bgImg.color = bgColors[1];
				playerThis[1].SetActive(true);

				rankTexts[1].text = countryPlayers[i].rank + ".";
				idTexts[1].text = countryPlayers[i].name + " (" + LocalizationManager.youtext + ")";
				scoreTexts[1].text = countryPlayers[i].finalscore.ToString();
				if(countryPlayers[i].winnings == 0)
				{
					countryTexts[1].text = countryPlayers[i].country;
					coinImgGos[1].SetActive(false);
				}
				else
				{
					coinImgGos[1].SetActive(true);
					prizeTexts[1].text = countryPlayers[i].winnings.ToString();
				}
				vehicleImgs[1].sprite = vehicleSprites[countryPlayers[i].planeid];
				for (int j = 0; j < planeExtras2.Length ; j ++) { planeExtras2[j].SetActive(false); }
				if(countryPlayers[i].planeid == 13) { planeExtras2[0].SetActive(true); }
				else if(countryPlayers[i].planeid == 15) { planeExtras2[1].SetActive(true); }
				else if(countryPlayers[i].planeid == 16) { planeExtras2[2].SetActive(true); }
			}
			else
			{
				playerdata.bgImg.color = bgColors[0];
			}

		}

	}

	public void OnClickClaimReward()
	{
		SoundsManager.instance.PlayMenuButtonSound();
		// Hidden before the request, so a second tap can't start another claim while this one is
		// pending.
		claimGo.SetActive(false);
		StartCoroutine(ClaimRewardCo());
	}

	IEnumerator ClaimRewardCo()
	{
		WWWForm form = new WWWForm();
		form.AddField("userid", SaveManager.Instance.state.tPlayerID);
		// Identifies the awarded tournament using record 0 of the last load.
		form.AddField("tournamentid", matchRequestDetailsArray[0].tournamentid);
		WWW www = new WWW("https://www.tournaments.example/manvsmissiles/collectaward.php", form);
		yield return www;
		// Only the exact reply "done" credits coins; "updateerror" and every other reply open the
		// error popup instead.
		if(www.text == "done")
		{
			// Coins are added locally and saved under the key OnEnable reads, e.g. 120 held plus
			// 50 winnings stores 170.
			playerCoins += matchRequestDetailsArray[0].winnings;
			PlayerPrefs.SetInt("SPECIALPOINTS", playerCoins);
			playerCoinsText.text = playerCoins.ToString();

			rewardPopup.SetActive(true);
			rewardText.text = matchRequestDetailsArray[0].winnings.ToString() + " " + LocalizationManager.coinsRewardedString;

			// Hides the reward popup after three seconds.
			StartCoroutine(DisableReward());

			SaveManager.Instance.state.tournamentEntries += 1;
			SaveManager.Instance.UpdateState();
		}
		else if(www.text == "updateerror")
		{
			infoPopup.SetActive(true);
			infoTitleText.text = LocalizationManager.error;
			infoInfoText.text = LocalizationManager.errorAwardingCoins;
		}
		else
		{
			infoPopup.SetActive(true);
			infoTitleText.text = LocalizationManager.error;
			infoInfoText.text = LocalizationManager.errorContactingServer;
		}

		// Reloads after every outcome, so a successful claim is followed by the leaderboard or by
		// the next award.
		StartCoroutine(LoadTournament());
	}

	IEnumerator DisableReward()
	{
		// WaitForSeconds uses scaled time, so the popup stays up longer, or until timeScale rises,
		// if Time.timeScale is reduced or 0.
		yield return new WaitForSeconds(3f);
		rewardPopup.SetActive(false);
	}

	void SetIds()
	{
		// An ID is created only once; later loads reuse the saved one.
		if(SaveManager.Instance.state.tPlayerID == string.Empty)
		{
			string monthDay = "0000";
			monthDay = System.DateTime.Now.ToString("MMdd");
			// Format: "ID", then month and day as MMdd, then a random number from 0 to 99998
			// padded to five digits (42 becomes 00042). The same value is also stored as the
			// player name.
			SaveManager.Instance.state.tPlayerID = SaveManager.Instance.state.tPlayerName = "ID" + monthDay + Random.Range(0, 99999).ToString("00000");
			SaveManager.Instance.UpdateState();
		}
	}

	public void OnClickPopupOkay()
	{
		infoPopup.SetActive(false);
	}
	
	public void OnClickGlobal()
	{
		// Ignores taps while the global panel is already showing or before SetDetails has
		// finished.
		if(typesGo[0].activeInHierarchy || !detailsSet) { return; }
		SoundsManager.instance.PlayMenuButtonSound();
		typesGo[0].SetActive(true);
		typesGo[1].SetActive(false);
		typeImgs[0].color = new Color(1f, 1f, 1f);
		typeImgs[1].color = new Color(0.5f, 0.5f, 0.5f);
		// globalContent must be a RectTransform, or this cast throws.
		scrollRect.content = (RectTransform)globalContent;
		// An empty board hides the panel again and shows the no-scores message instead.
		if(globalPlayers.Count == 0)
		{
			typesGo[0].SetActive(false);
			infoGo.SetActive(true);
			infoText.text = LocalizationManager.noScoresInfo;
			loading.SetActive(false);
		}
		else
		{
			infoGo.SetActive(false);
		}
	}
	
	public void OnClickCountry()
	{
		// Mirror of OnClickGlobal for the country board, with the tab highlights swapped.
		if(typesGo[1].activeInHierarchy || !detailsSet) { return; }
		SoundsManager.instance.PlayMenuButtonSound();
		typesGo[0].SetActive(false);
		typesGo[1].SetActive(true);
		typeImgs[1].color = new Color(1f, 1f, 1f);
		typeImgs[0].color = new Color(0.5f, 0.5f, 0.5f);
		scrollRect.content = (RectTransform)countryContent;
		if(countryPlayers.Count == 0)
		{
			typesGo[1].SetActive(false);
			infoGo.SetActive(true);
			infoText.text = LocalizationManager.noScoresInfo;
			loading.SetActive(false);
		}
		else
		{
			infoGo.SetActive(false);
		}
	}
	
	public void OnClickHome()
	{
		SoundsManager.instance.PlayMenuButtonSound();
		GUIManager.instance.ShowMainMenuGUI();
		// Deactivating this screen means OnEnable reloads everything the next time it is shown.
		gameObject.SetActive(false);
		GoogleMobileAdsDemoScript.instance.DestroyBanner();
	}
	
	public void OnClickPlay()
	{
		SoundsManager.instance.PlayMenuButtonSound();
		GameManager.instance.StartGame(true, true);
	}
	
	public void OnClickShop()
	{
		SoundsManager.instance.PlayMenuButtonSound();
		GUIManager.instance.ShowShopGUI();
		BuyPowerUps.instance.SetPowerUpItems();
		gameObject.SetActive(false);
		GoogleMobileAdsDemoScript.instance.DestroyBanner();
	}

	/// <summary>
	/// Leaves for the coins shop; like Home and Shop, it deactivates this screen and removes the
	/// banner ad.
	/// </summary>
	public void OnCoinsPlusButtonClick()
	{
		gameObject.SetActive(false);
		MainMenuGUI.instance.OnCoinsShopButtonClick("tournament");
		Purchaser.instance.InitIAP();
		GoogleMobileAdsDemoScript.instance.DestroyBanner();
	}
}

/// <summary>
/// One leaderboard or award record as sent by the server. Field names must match the JSON keys for
/// JsonUtility to fill them.
/// </summary>
[System.Serializable]
public class TMatchRequestDetails
{
	/// <summary>
	/// "yes" on record 0 switches SetDetails to the reward panel.
	/// </summary>
	public string award;
	public int rank;
	public string name;
	public string userid;
	public string country;
	public int planeid;
	public int finalscore;
	public string resets;
	public int winnings;
	/// <summary>
	/// "global" or "country"; decides which board the record joins.
	/// </summary>
	public string tournamenttype;
	public string tournamentid;
	/// <summary>
	/// "yes" marks the local player's own row.
	/// </summary>
	public string player;
}
