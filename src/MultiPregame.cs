/*
 * Drives the multiplayer pre-game screen, which shows the player's ID and coin balance, lets the
 * player choose a bet, sends a match request and shows the matched opponents before the game
 * starts. OnEnable resets the screen and the bet to 100 each time it opens. The bet buttons step
 * the bet, and the play button runs CheckConnection, which starts MatchRequest only when the
 * device is online and has enough coins. MatchRequest posts a form and runs WaitForRequest
 * alongside a 30-second timeout. A usable reply goes through SetDetails, which fills the match
 * panel, hands the parsed opponents to MultiGameManager and starts MatchStartTimer, and only then
 * is the bet taken from the stored coin balance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;


public class MultiPregame : MonoBehaviour
{
    public Text titleText;
    public Text idText;
    public Text infoText;
    public Text betInstructionText;

    [Header("CoinsPopup")]
    public GameObject coinsPopup;
    public Text coinsPopupTitleText;
    public Text coinsPopupInfoText;
    public Text coinsPopupOkText;
    public Text coinsPopupBuyText;

    [Header("CheckConn")]
    public CheckNetConn checkNetConn;
    public GameObject connPopup;
    public Text connPopupTitleText;
    public Text connPopupInfoText;
    public Text connPopupOkText;


    [Header("BetScreen")]
    public Text playerIdText;
    /// <summary>
    /// Coin balance read from the PlayerPrefs key SPECIALPOINTS in OnEnable; it is compared with
    /// the bet before matchmaking and reduced by the bet in MatchStartTimer.
    /// </summary>
    public int playerCoins;
    public Text playerCoinsText;
    public Text betTitleText;
    public Text betTitleText1;
    /// <summary>
    /// Only chooses which message the low-coins popup shows in CheckConnection; whether play is
    /// allowed depends on the balance against the bet.
    /// </summary>
    public int minCoins;
    public Text betText;
    /// <summary>
    /// Kept between 100 and 100000 by the bet buttons: steps of 100 up to 1000, of 1000 up to
    /// 10000, then of 10000; OnEnable resets it to 100.
    /// </summary>
    public int currentBetValue = 100;
    public Button decrementButton;
    public Button incrementButton;


    [Header("Matchmaking")]
    public GameObject checkPlayerGo;
    public Text checkPlayerText;
    public GameObject checkPlayerLoadingGo;
    public GameObject onMatchGo;
    public GameObject matchMakingGo;
    public Text matchStartsInText;
    public Text matchFoundText;
    public Text betValueText;
    /// <summary>
    /// Indexed directly by plane id, both for the player's selected plane and for each opponent's
    /// opponentplaneid, so it needs an entry for every id the shop or the server can supply.
    /// </summary>
    public Sprite[] planeSprites;
    public Image playerPlaneImage;
    /// <summary>
    /// Its length sets how many opponents SetDetails and SetOppImage read from the reply, and the
    /// other per-opponent arrays are indexed in step with it.
    /// </summary>
    public Image[] oppPlaneImage;
    /// <summary>
    /// Index 0, 1 and 2 hold the extras for plane ids 13, 15 and 16; the four opponent arrays use
    /// the same layout and are walked with this array's length.
    /// </summary>
    public GameObject[] playerPlaneExtras;
    public GameObject[] oppPlane1Extras;
    public GameObject[] oppPlane2Extras;
    public GameObject[] oppPlane3Extras;
    public GameObject[] oppPlane4Extras;

    /// <summary>
    /// Stored so the timeout, cancel and success paths can stop these two particular coroutines
    /// started by MatchRequest.
    /// </summary>
    IEnumerator cancleRequestCo;
    IEnumerator requestCo;

    [Header("MatchDetails")]
    public Text playerIdTextMD;
    public Text[] opponentIdText;
    public Text playerCountryText;
    public Text[] oppCountryText;
    public Image playerPicMD;
    public Image[] oppPic;
    /// <summary>
    /// One per opponent; SetDetails fills each with that opponent's sixty sec values and passes the
    /// array to MultiGameManager.
    /// </summary>
    public OppSecScoreArray[] oppSecScoreArrays;
    public MultiGameManager multiGameManager;


    public MatchRequestDetails matchRequestDetails;
    /// <summary>
    /// Result of the last usable match reply, in the server's order; entry i drives opponent slot
    /// i.
    /// </summary>
    public MatchRequestDetails[] matchRequestDetailsArray;

    public GoogleMobileAdsDemoScript gmads;

    void Start()
    {
        titleText.text = LocalizationManager.multiplayerTitleString;
        infoText.text = LocalizationManager.multiInfoString;
        betInstructionText.text = LocalizationManager.multiBetString;
    }

    /// <summary>
    /// Runs every time the screen is shown, so the bet, the buttons, the balance and the popups are
    /// reset rather than kept from the last visit.
    /// </summary>
    void OnEnable()
    {
        SetupIPhoneX();

        matchMakingGo.SetActive(false);

        SetIds();

        playerIdText.text = (SaveManager.Instance.state.multiPlayerId);

        playerCoins = (PlayerPrefs.GetInt("SPECIALPOINTS"));
        playerCoinsText.text = playerCoins.ToString();

        betTitleText.text = LocalizationManager.betString;
        betTitleText1.text = LocalizationManager.betString;

        currentBetValue = 100;

        // The bet starts at the 100 minimum, so only the increment button can be used.
        decrementButton.interactable = false;
        incrementButton.interactable = true;

        // The bet label uses one colour tag when the balance covers the bet and another when it
        // does not; the same check follows every bet change.
        if (currentBetValue <= playerCoins)
        {
            betText.text = ("<color=#323232FF>" + currentBetValue.ToString() + "</color>");
        }
        else
        {
            betText.text = ("<color=#606060FF>" + currentBetValue.ToString() + "</color>");
        }

        GameManager.instance.gameState = GameManager.GameState.menu;

        connPopup.SetActive(false);
        coinsPopup.SetActive(false);
    }

    /// <summary>
    /// Gives first-time players generated IDs: the placeholder name PlayerID becomes PLAYER plus a
    /// number from 0 to 99999 (for example PLAYER4821), and an empty social ID becomes USERID plus
    /// such a number; each change is saved through UpdateState.
    /// </summary>
    void SetIds()
    {
        if (SaveManager.Instance.state.multiPlayerId == ("PlayerID"))
        {
            SaveManager.Instance.state.multiPlayerId = ("PLAYER" + UnityEngine.Random.Range(0, 100000).ToString());
            SaveManager.Instance.UpdateState();
        }
        if (SaveManager.Instance.state.multiSocialId == (string.Empty))
        {
            SaveManager.Instance.state.multiSocialId = ("USERID" + UnityEngine.Random.Range(0, 100000).ToString());
            SaveManager.Instance.UpdateState();
        }
    }


    /// <summary>
    /// Hands off to CheckConnection and removes the banner ad whatever CheckConnection decides.
    /// </summary>
    public void OnPlayButtonClick()
    {
        SoundsManager.instance.PlayMenuButtonSound();
        CheckConnection();

        gmads.DestroyBanner();
    }

    public void OnHomeButtonClick()
    {
        SoundsManager.instance.PlayMenuButtonSound();
        GUIManager.instance.ShowMainMenuGUI();
        this.gameObject.SetActive(false);

        connPopup.SetActive(false);
        coinsPopup.SetActive(false);

        gmads.DestroyBanner();
    }

    public void OnShopButtonClick()
    {
        SoundsManager.instance.PlayMenuButtonSound();
        GUIManager.instance.ShowShopGUI();
        BuyPowerUps.instance.SetPowerUpItems();
        this.gameObject.SetActive(false);

        connPopup.SetActive(false);
        coinsPopup.SetActive(false);

        gmads.DestroyBanner();
    }

    /// <summary>
    /// Swaps this screen for the coins shop, opened with the multi argument, and initialises
    /// purchasing.
    /// </summary>
    public void OnCoinsPlusButtonClick()
    {
        this.gameObject.SetActive(false);
        coinsPopup.SetActive(false);
        MainMenuGUI.instance.OnCoinsShopButtonClick("multi");
        Purchaser.instance.InitIAP();
        gmads.DestroyBanner();
    }

    public void OnPopupClose()
    {
        SoundsManager.instance.PlayMenuButtonSound();
        connPopup.SetActive(false);
        coinsPopup.SetActive(false);
    }

    /// <summary>
    /// Has three outcomes. Offline shows the connection popup. Online with coins at least equal to
    /// the bet opens the matchmaking panel and starts MatchRequest. Any other case opens the coins
    /// popup.
    /// </summary>
    public void CheckConnection()
    {
        if (checkNetConn.isConnected)
        {
            connPopup.SetActive(false);
            coinsPopup.SetActive(false);

            if (playerCoins >= currentBetValue)
            {
                connPopup.SetActive(false);
                coinsPopup.SetActive(false);

                matchMakingGo.SetActive(true);

                StartCoroutine(MatchRequest());
            }
            else
            {
                coinsPopupTitleText.text = LocalizationManager.insufficientCoinsString;

                // Example with minCoins at 500: a balance of 300 shows the minimum-coins message
                // ending in 500, while a balance of 800 facing a 1000 bet shows the more-coins
                // message.
                if (playerCoins < minCoins)
                {
                    coinsPopupInfoText.text = LocalizationManager.minCoinsRequiredForMultiplayerString + ": " + minCoins;
                }
                else
                {
                    coinsPopupInfoText.text = LocalizationManager.moreCoinsRequiredForMultiplayerString;
                }
                
                coinsPopupOkText.text = LocalizationManager.PopupOkString;
                coinsPopupBuyText.text = LocalizationManager.ShopFlaresBuyTextString;

                coinsPopup.SetActive(true);
            }
        }
        else
        {
            connPopupTitleText.text = LocalizationManager.noInternetString;
            connPopupInfoText.text = LocalizationManager.noNetPopupInfoString;
            connPopupOkText.text = LocalizationManager.PopupOkString;
            connPopup.SetActive(true);
        }
    }

    /// <summary>
    /// The step size depends on the bet before the change: 100 at or below 1000, 1000 up to 10000,
    /// and 10000 above that. So 1000 goes to 900, 10000 to 9000 and 20000 to 10000, which reverses
    /// the increment steps exactly.
    /// </summary>
    public void OnClickDecrementBet()
    {
        if (currentBetValue <= 1000)
        {
            currentBetValue -= 100;
        }
        else if (currentBetValue > 1000 && currentBetValue <= 10000)
        {
            currentBetValue -= 1000;
        }
        else if (currentBetValue > 10000)
        {
            currentBetValue -= 10000;
        }

        // Button states are recomputed after each step: the decrement button is off only at 100
        // and the increment button only at 100000.
        if (currentBetValue == 100)
        {
            decrementButton.interactable = false;
        }
        else if (currentBetValue >= 200)
        {
            decrementButton.interactable = true;
        }

        if (currentBetValue == 100000)
        {
            incrementButton.interactable = false;
        }
        else
        {
            incrementButton.interactable = true;
        }
        if (currentBetValue <= playerCoins)
        {
            betText.text = ("<color=#323232FF>" + currentBetValue.ToString() + "</color>");
        }
        else
        {
            betText.text = ("<color=#606060FF>" + currentBetValue.ToString() + "</color>");
        }
    }

    /// <summary>
    /// The step size depends on the bet before the change: 100 below 1000, 1000 from 1000 up to
    /// below 10000, and 10000 from 10000. For example 900 becomes 1000 and then 2000, and 9000
    /// becomes 10000 and then 20000, rising to 100000, where the increment button is disabled.
    /// </summary>
    public void OnClickIncrementBet()
    {
        if (currentBetValue < 1000)
        {
            currentBetValue += 100;
        }
        else if (currentBetValue >= 1000 && currentBetValue < 10000)
        {
            currentBetValue += 1000;
        }
        else if (currentBetValue >= 10000)
        {
            currentBetValue += 10000;
        }

        if (currentBetValue == 100)
        {
            decrementButton.interactable = false;
        }
        else if (currentBetValue >= 200)
        {
            decrementButton.interactable = true;
        }

        if (currentBetValue == 100000)
        {
            incrementButton.interactable = false;
        }
        else
        {
            incrementButton.interactable = true;
        }
        if (currentBetValue <= playerCoins)
        {
            betText.text = ("<color=#323232FF>" + currentBetValue.ToString() + "</color>");
        }
        else
        {
            betText.text = ("<color=#606060FF>" + currentBetValue.ToString() + "</color>");
        }
    }


    /// <summary>
    /// Shows the searching state, posts the request and starts the reply handler next to a
    /// 30-second timeout; this coroutine ends after one frame while those two keep running.
    /// </summary>
    IEnumerator MatchRequest()
    {
        checkPlayerGo.SetActive(true);
        checkPlayerText.text = LocalizationManager.checkingForPlayersString;
        checkPlayerLoadingGo.SetActive(true);
        onMatchGo.SetActive(false);

        WWWForm form = new WWWForm();
        form.AddField("playername", SaveManager.Instance.state.multiPlayerId);
        form.AddField("platform", "android");
        form.AddField("planeid", ShopHandler.instance.shopItemToUse.GetComponent<ShopItemProperties>().planeId.ToString());
        form.AddField("betamount", currentBetValue.ToString());
        form.AddField("userid", SaveManager.Instance.state.multiSocialId);
        // Four opponents matches the four opponent extras arrays and the fixed indexes 0 to 3 that
        // SetDetails reads.
        form.AddField("noofopponents", 4);
        form.AddField("appversion", string.Empty);
        WWW www = new WWW("https://www.game-server.example/manvsmissiles/gamerequestv2.php", form);

        // Both enumerators are stored before they start, so that each path can later stop the
        // other by reference.
        cancleRequestCo = CancleMatchRequest();
        requestCo = WaitForRequest(www);

		
        StartCoroutine(cancleRequestCo);
		
        StartCoroutine(requestCo);
        yield return null;
    }

    /// <summary>
    /// Stops every coroutine on this component, including the stored request and timeout, and then
    /// hides the matchmaking panel.
    /// </summary>
    public void OnClickCancleRequest()
    {
        StopAllCoroutines();
        StopCoroutine(cancleRequestCo);
        StopCoroutine(requestCo);
        matchMakingGo.SetActive(false);
    }

    /// <summary>
    /// If no match has been handled within 30 seconds, stops the reply handler and hides the panel;
    /// WaitForRequest stops this coroutine when a match arrives.
    /// </summary>
    IEnumerator CancleMatchRequest()
    {
        yield return new WaitForSeconds(30f);
        StopCoroutine(requestCo);
        matchMakingGo.SetActive(false);
    }

    /// <summary>
    /// Waits for the request and then sorts the reply. A network error, the text nullerror, an
    /// empty body or nomatches each show a message, hide the spinner and close the panel two
    /// seconds later through DisableMatchGo. Any other text is taken as the match list.
    /// </summary>
    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;
        Debug.Log(www.text);
        // check for errors
        if (www.error == null)
        {
            if (www.text == ("nullerror"))
            {
                checkPlayerText.text = LocalizationManager.errorTryAgainString;
                checkPlayerLoadingGo.SetActive(false);
                StartCoroutine(DisableMatchGo());
            }
            else if (www.text == string.Empty)
            {
                checkPlayerText.text = LocalizationManager.errorTryAgainString;
                checkPlayerLoadingGo.SetActive(false);
                StartCoroutine(DisableMatchGo());
            }
            else if (www.text == "nomatches")
            {
                checkPlayerText.text = LocalizationManager.noMatchFoundString;
                checkPlayerLoadingGo.SetActive(false);
                StartCoroutine(DisableMatchGo());
            }
            else
            {
                // The timeout is stopped first so it cannot hide the panel during the countdown.
                StopCoroutine(cancleRequestCo);
                checkPlayerGo.SetActive(false);
                onMatchGo.SetActive(true);
				
                SetDetails(www);
            }
        }
        else
        {
            checkPlayerText.text = LocalizationManager.errorTryAgainString;
            checkPlayerLoadingGo.SetActive(false);
            StartCoroutine(DisableMatchGo());
        }
    }

    /// <summary>
    /// Wraps the reply in an object with an Items field, so [{...},{...}] becomes
    /// {"Items":[{...},{...}]}, which is the shape passed to JsonHelper.FromJson.
    /// </summary>
    string fixJson(string value)
    {
        value = "{\"Items\":" + value + "}";
        return value;
    }

    /// <summary>
    /// Needs at least four entries in the reply, because opponent slots are read by index up to
    /// oppPlaneImage.Length and indexes 0 to 3 are also read directly.
    /// </summary>
    void SetDetails(WWW www)
    {
        string newJson = fixJson(www.text);

        matchRequestDetailsArray = JsonHelper.FromJson<MatchRequestDetails>(newJson);

        // Copies sec1 to sec60 of opponent i in order into a sixty-element array, so sec1 lands at
        // index 0 and sec60 at index 59.
        for (int i = 0; i < oppPlaneImage.Length; i++)
        {
            oppSecScoreArrays[i].oppSecsScore = new int[]{
                matchRequestDetailsArray[i].sec1,matchRequestDetailsArray[i].sec2,matchRequestDetailsArray[i].sec3,matchRequestDetailsArray[i].sec4,
                matchRequestDetailsArray[i].sec5,matchRequestDetailsArray[i].sec6,matchRequestDetailsArray[i].sec7,matchRequestDetailsArray[i].sec8,
                matchRequestDetailsArray[i].sec9,matchRequestDetailsArray[i].sec10,matchRequestDetailsArray[i].sec11,matchRequestDetailsArray[i].sec12,
                matchRequestDetailsArray[i].sec13,matchRequestDetailsArray[i].sec14,matchRequestDetailsArray[i].sec15,matchRequestDetailsArray[i].sec16,
                matchRequestDetailsArray[i].sec17,matchRequestDetailsArray[i].sec18,matchRequestDetailsArray[i].sec19,matchRequestDetailsArray[i].sec20,
                matchRequestDetailsArray[i].sec21,matchRequestDetailsArray[i].sec22,matchRequestDetailsArray[i].sec23,matchRequestDetailsArray[i].sec24,
                matchRequestDetailsArray[i].sec25,matchRequestDetailsArray[i].sec26,matchRequestDetailsArray[i].sec27,matchRequestDetailsArray[i].sec28,
                matchRequestDetailsArray[i].sec29,matchRequestDetailsArray[i].sec30,matchRequestDetailsArray[i].sec31,matchRequestDetailsArray[i].sec32,
                matchRequestDetailsArray[i].sec33,matchRequestDetailsArray[i].sec34,matchRequestDetailsArray[i].sec35,matchRequestDetailsArray[i].sec36,
                matchRequestDetailsArray[i].sec37,matchRequestDetailsArray[i].sec38,matchRequestDetailsArray[i].sec39,matchRequestDetailsArray[i].sec40,
                matchRequestDetailsArray[i].sec41,matchRequestDetailsArray[i].sec42,matchRequestDetailsArray[i].sec43,matchRequestDetailsArray[i].sec44,
                matchRequestDetailsArray[i].sec45,matchRequestDetailsArray[i].sec46,matchRequestDetailsArray[i].sec47,matchRequestDetailsArray[i].sec48,
                matchRequestDetailsArray[i].sec49,matchRequestDetailsArray[i].sec50,matchRequestDetailsArray[i].sec51,matchRequestDetailsArray[i].sec52,
                matchRequestDetailsArray[i].sec53,matchRequestDetailsArray[i].sec54,matchRequestDetailsArray[i].sec55,matchRequestDetailsArray[i].sec56,
                matchRequestDetailsArray[i].sec57,matchRequestDetailsArray[i].sec58,matchRequestDetailsArray[i].sec59,matchRequestDetailsArray[i].sec60
            };
        }

        betValueText.text = currentBetValue.ToString();
        playerIdTextMD.text = (SaveManager.Instance.state.multiPlayerId);
        for (int i = 0; i < oppPlaneImage.Length; i++)
        {
            opponentIdText[i].text = matchRequestDetailsArray[i].opponentname;
        }
        // The player's own country code comes from the first entry.
        playerCountryText.text = (matchRequestDetailsArray[0].playercountrycode);
        for (int i = 0; i < oppPlaneImage.Length; i++)
        {
            oppCountryText[i].text = matchRequestDetailsArray[i].opponentcountry;
        }
        playerPicMD.sprite = MultiProfile.instance.playerPicSprite;
        // The pictures load in the background while the rest of the panel and the countdown go
        // ahead.
        StartCoroutine(SetOppImage());

        for (int i = 0; i < oppPlaneImage.Length; i++)
        {
            oppPlaneImage[i].sprite = planeSprites[matchRequestDetailsArray[i].opponentplaneid];
        }

        playerPlaneImage.sprite = planeSprites[ShopHandler.instance.shopItemToUse.GetComponent<ShopItemProperties>().planeId];

        // All extras are hidden first, and then at most one per plane is shown: id 13 shows index
        // 0, 15 shows index 1 and 16 shows index 2, while any other id shows none.
        for (int i = 0; i < playerPlaneExtras.Length; i++)
        {
            playerPlaneExtras[i].SetActive(false);
            oppPlane1Extras[i].SetActive(false);
            oppPlane2Extras[i].SetActive(false);
            oppPlane3Extras[i].SetActive(false);
            oppPlane4Extras[i].SetActive(false);
        }
        if (matchRequestDetailsArray[0].opponentplaneid == 13)
        {
            oppPlane1Extras[0].SetActive(true);
        }
        else if (matchRequestDetailsArray[0].opponentplaneid == 15)
        {
            oppPlane1Extras[1].SetActive(true);
        }
        else if (matchRequestDetailsArray[0].opponentplaneid == 16)
        {
            oppPlane1Extras[2].SetActive(true);
        }

        if (matchRequestDetailsArray[1].opponentplaneid == 13)
        {
            oppPlane2Extras[0].SetActive(true);
        }
        else if (matchRequestDetailsArray[1].opponentplaneid == 15)
        {
            oppPlane2Extras[1].SetActive(true);
        }
        else if (matchRequestDetailsArray[1].opponentplaneid == 16)
        {
            oppPlane2Extras[2].SetActive(true);
        }

        if (matchRequestDetailsArray[2].opponentplaneid == 13)
        {
            oppPlane3Extras[0].SetActive(true);
        }
        else if (matchRequestDetailsArray[2].opponentplaneid == 15)
        {
            oppPlane3Extras[1].SetActive(true);
        }
        else if (matchRequestDetailsArray[2].opponentplaneid == 16)
        {
            oppPlane3Extras[2].SetActive(true);
        }

        if (matchRequestDetailsArray[3].opponentplaneid == 13)
        {
            oppPlane4Extras[0].SetActive(true);
        }
        else if (matchRequestDetailsArray[3].opponentplaneid == 15)
        {
            oppPlane4Extras[1].SetActive(true);
        }
        else if (matchRequestDetailsArray[3].opponentplaneid == 16)
        {
            oppPlane4Extras[2].SetActive(true);
        }
        
        if (ShopHandler.instance.shopItemToUse.GetComponent<ShopItemProperties>().planeId == 13)
        {
            playerPlaneExtras[0].SetActive(true);
        }
        else if (ShopHandler.instance.shopItemToUse.GetComponent<ShopItemProperties>().planeId == 15)
        {
            playerPlaneExtras[1].SetActive(true);
        }
        else if (ShopHandler.instance.shopItemToUse.GetComponent<ShopItemProperties>().planeId == 16)
        {
            playerPlaneExtras[2].SetActive(true);
        }
        
        // MultiGameManager gets references to these same arrays for the match.
        multiGameManager.matchRequestDetailsArray = matchRequestDetailsArray;
        multiGameManager.oppSecScoreArrays = oppSecScoreArrays;

        StartCoroutine(MatchStartTimer());
    }

    /// <summary>
    /// Loads each opponent's picture in turn; an empty URL or a failed download keeps the existing
    /// image.
    /// </summary>
    IEnumerator SetOppImage()
    {
        // Downloads run one at a time and poll isDone each frame; an opponent with an empty URL is
        // skipped.
        for (int i = 0; i < oppPlaneImage.Length; i++)
        {
            if (matchRequestDetailsArray[i].opponentprofilepic != string.Empty)
            {
                WWW www = new WWW(matchRequestDetailsArray[i].opponentprofilepic);

                while (!www.isDone)
                {
                    yield return null;
                }

                if (www.error == null)
                {
                    // The sprite covers the whole downloaded texture, with its pivot at the centre
                    // and 100 pixels per unit.
                    Sprite sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f), 100);
                    oppPic[i].sprite = sprite;
                }
            }
        }
    }

    /// <summary>
    /// Leaves the error or no-match message visible for two seconds before the panel closes.
    /// </summary>
    IEnumerator DisableMatchGo()
    {
        yield return new WaitForSeconds(2f);
        matchMakingGo.SetActive(false);
    }

    /// <summary>
    /// Deducts the bet and saves the new balance to PlayerPrefs, then counts down from 5 to 0 at
    /// one second per step, about five seconds in all. After that it starts the game through
    /// GameManager and hides this screen.
    /// </summary>
    IEnumerator MatchStartTimer()
    {
        matchFoundText.text = LocalizationManager.matchFoundString;

        playerCoins = playerCoins - currentBetValue;
        PlayerPrefs.SetInt("SPECIALPOINTS", playerCoins);

        playerCoinsText.text = playerCoins.ToString();

        matchStartsInText.text = LocalizationManager.matchStartsInString + " 5";
        yield return new WaitForSeconds(1f);
        matchStartsInText.text = LocalizationManager.matchStartsInString + " 4";
        yield return new WaitForSeconds(1f);
        matchStartsInText.text = LocalizationManager.matchStartsInString + " 3";
        yield return new WaitForSeconds(1f);
        matchStartsInText.text = LocalizationManager.matchStartsInString + " 2";
        yield return new WaitForSeconds(1f);
        matchStartsInText.text = LocalizationManager.matchStartsInString + " 1";
        yield return new WaitForSeconds(1f);
        matchStartsInText.text = LocalizationManager.matchStartsInString + " 0";

        GameManager.instance.StartGame(true, true);

        this.gameObject.SetActive(false);
    }

    void SetupIPhoneX()
    {
        // The coins label moves to y = -24 only for the three listed portrait resolutions; &&
        // binds before ||, so each width is paired with its own height.
        if (Screen.width == 1125 && Screen.height == 2436 || (Screen.width == 828 && Screen.height == 1792 || Screen.width == 1242 && Screen.height == 2688))
        {
            // iPhone X 
            Vector2 temp = playerCoinsText.rectTransform.anchoredPosition;
            temp.y = -24;
            playerCoinsText.rectTransform.anchoredPosition = temp;
        }
    }
}

/// <summary>
/// Each item of the match reply becomes one instance. SetDetails reads the opponent fields and
/// playercountrycode from it, and copies sec1 to sec60 in order into OppSecScoreArray.
/// </summary>
[Serializable]
public class MatchRequestDetails
{
    public string gameid;
    public string opponentname;
    public string opponentcountry;
    public string opponentcountrycode;
    public string opponentprofilepic;
    public int opponentplaneid;
    public int missileshit;
    public int totaldeaths;
    public string playercountrycode;
    public int finalscore;
    public int sec1;
    public int sec2;
    public int sec3;
    public int sec4;
    public int sec5;
    public int sec6;
    public int sec7;
    public int sec8;
    public int sec9;
    public int sec10;
    public int sec11;
    public int sec12;
    public int sec13;
    public int sec14;
    public int sec15;
    public int sec16;
    public int sec17;
    public int sec18;
    public int sec19;
    public int sec20;
    public int sec21;
    public int sec22;
    public int sec23;
    public int sec24;
    public int sec25;
    public int sec26;
    public int sec27;
    public int sec28;
    public int sec29;
    public int sec30;
    public int sec31;
    public int sec32;
    public int sec33;
    public int sec34;
    public int sec35;
    public int sec36;
    public int sec37;
    public int sec38;
    public int sec39;
    public int sec40;
    public int sec41;
    public int sec42;
    public int sec43;
    public int sec44;
    public int sec45;
    public int sec46;
    public int sec47;
    public int sec48;
    public int sec49;
    public int sec50;
    public int sec51;
    public int sec52;
    public int sec53;
    public int sec54;
    public int sec55;
    public int sec56;
    public int sec57;
    public int sec58;
    public int sec59;
    public int sec60;
}
