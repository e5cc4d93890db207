/*
 * Drives the multiplayer pregame, match, game-over and tournament screens through their click
 * handlers, moves time on with Engine.Frame and Engine.Run, and checks screen texts, the coins in
 * PlayerPrefs "SPECIALPOINTS" and what Online.server holds or records. Most tests start from
 * Online.OpenPregame with a coin amount or from Online.StartMatch; others load the scene with
 * Host.Load after Online.Up or Online.Down. Where a test edits Online.server.data, it swaps a node
 * in and puts the old one back before the next step, so only the request made in between sees the
 * change. OpenTournament is the shared setup for the tournament tests.
 */
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class OnlineTests {
	[Fact]
	public void ConnectivityFollowsTheServer () {
		MultiPregame pregame = Online.OpenPregame (1000);
		Assert.True (CheckNetConn.instance.isConnected);
		// The direct check reaches for a public site, which this machine can't.
		Assert.False (CheckNetConn.instance.CheckNet ());

		// With the server down, isConnected only turns false after the pregame is switched off and
		// on again and a frame runs, so CheckNetConn does not look again by itself between frames.
		Online.Down ();
		pregame.gameObject.SetActive (false);
		pregame.gameObject.SetActive (true);
		Engine.Frame ();
		Assert.False (CheckNetConn.instance.isConnected);
	}

	[Fact]
	public void PublicIpComesFromTheIpCheckReply () {
		Online.Up ();
		Host.Load ();
		// The address is read from the reply that Online.Up serves, not from the machine.
		Assert.Equal ("127.0.0.1", Host.Find<GetIpAddress> ().GetIpAdd ());
	}

	[Fact]
	public void ProfilePictureAndLostConnectionPopup () {
		Online.Up ();
		Host.Load ();
		Engine.Run (0.1f);
		MultiProfile profile = MultiProfile.instance;
		// A 0.1 s run gives the profile time to load its picture; the width of 1 shows that it
		// came from the reply.
		Assert.Equal (1, profile.playerPicSprite.texture.width);
		Assert.False (profile.lostPopup.activeSelf);
		profile.OnLostConnection ();
		Assert.True (profile.lostPopup.activeSelf);
		profile.OnClickLostPopupOk ();
		Assert.False (profile.lostPopup.activeSelf);
		// The title is checked after the popup closes, so closing hides the popup and leaves its
		// text as it was.
		Assert.Equal ("Connection Lost", profile.lostPopupTitleText.text);
	}

	[Fact]
	public void BetButtonsStepAndStopAtTheirLimits () {
		MultiPregame pregame = Online.OpenPregame (500);
		// The bet starts at its minimum of 100, so decrementing is off from the first frame.
		Assert.False (pregame.decrementButton.interactable);
		// Below 1000 the bet steps by 100; from 1000 the next step is 2000.
		int[] expected = { 200, 300, 400, 500, 600, 700, 800, 900, 1000, 2000 };
		foreach (int bet in expected) {
			pregame.OnClickIncrementBet ();
			Assert.Equal (bet, pregame.currentBetValue);
		}
		Assert.Equal ("<color=#606060FF>2000</color>", pregame.betText.text);
		// From 2000 the bet steps by 1000 up to 10000 (8 clicks) and then by 10000 up to 100000 (9
		// clicks), 17 in all, reaching the cap.
		for (int i = 0; i < 17; i++) {
			pregame.OnClickIncrementBet ();
		}
		Assert.Equal (100000, pregame.currentBetValue);
		Assert.False (pregame.incrementButton.interactable);
		pregame.OnClickDecrementBet ();
		// One step down from the cap uses the 10000 step, so 100000 becomes 90000 and incrementing
		// is on again.
		Assert.Equal (90000, pregame.currentBetValue);
		Assert.True (pregame.incrementButton.interactable);
		while (pregame.currentBetValue > 100) {
			pregame.OnClickDecrementBet ();
		}
		Assert.False (pregame.decrementButton.interactable);

		// Leaving at the cap and coming back starts again at 100, with the bet free to rise.
		while (pregame.currentBetValue < 100000) {
			pregame.OnClickIncrementBet ();
		}
		pregame.OnHomeButtonClick ();
		MainMenuGUI.instance.OnPlayButtonClick ();
		Assert.Equal (100, pregame.currentBetValue);
		Assert.True (pregame.incrementButton.interactable);
	}

	[Fact]
	public void MatchmakingFindsFourRivalsAndStartsTheRound () {
		MultiPregame pregame = Online.OpenPregame (1000);
		// Two steps up from 100 make the bet 300, so 1000 coins become 700 once the match is
		// found.
		pregame.OnClickIncrementBet ();
		pregame.OnClickIncrementBet ();
		pregame.OnPlayButtonClick ();
		Engine.Frame ();
		Assert.Equal ("Match found!", pregame.matchFoundText.text);
		Assert.Equal ("700", pregame.playerCoinsText.text);
		Assert.Equal (700, PlayerPrefs.GetInt ("SPECIALPOINTS"));
		// Every rival name shown must be one of the game names stored on the server.
		var recorded = Online.server.data ["games"].AsArray ().Select (g => (string)g ["name"]).ToList ();
		Assert.All (pregame.opponentIdText, t => Assert.Contains (t.text, recorded));
		// Each rival carries 60 per-second scores; index 3 is the fourth of the four rivals.
		Assert.Equal (60, pregame.oppSecScoreArrays [3].oppSecsScore.Length);
		// 5.1 s passes the five-second countdown, after which the match screen takes over from the
		// pregame.
		Engine.Run (5.1f);
		Assert.Equal (GameManager.GameState.game, GameManager.instance.gameState);
		Assert.True (MultiGameManager.instance.gameObject.activeInHierarchy);
		Assert.False (pregame.gameObject.activeSelf);
	}

	[Fact]
	public void MatchmakingErrorsCancelAndTimeout () {
		// No connection: the popup, and no request.
		MultiPregame pregame = Online.OpenPregame (1000);
		Online.Down ();
		pregame.gameObject.SetActive (false);
		pregame.gameObject.SetActive (true);
		Engine.Frame ();
		pregame.OnPlayButtonClick ();
		Assert.True (pregame.connPopup.activeSelf);
		Assert.Equal ("No Internet", pregame.connPopupTitleText.text);
		Assert.False (pregame.matchMakingGo.activeSelf);

		// Too few coins: under the minimum, or only under the bet.
		pregame = Online.OpenPregame (50);
		pregame.OnPlayButtonClick ();
		Assert.True (pregame.coinsPopup.activeSelf);
		Assert.Equal ("Minimum coins required: 100", pregame.coinsPopupInfoText.text);
		pregame = Online.OpenPregame (150);
		pregame.OnClickIncrementBet ();
		pregame.OnPlayButtonClick ();
		Assert.Equal ("You need more coins for this bet", pregame.coinsPopupInfoText.text);

		// The server's error words, and an empty reply.
		pregame = Online.OpenPregame (1000);
		// An empty player id draws an error reply, shown as the error text; 2.1 s later the search
		// panel closes.
		SaveManager.Instance.state.multiPlayerId = "";
		pregame.OnPlayButtonClick ();
		Engine.Frame ();
		Assert.Equal ("Error, please try again", pregame.checkPlayerText.text);
		Engine.Run (2.1f);
		Assert.False (pregame.matchMakingGo.activeSelf);

		JsonNode games = Online.server.data ["games"];
		// The server is left with a single game, too few to fill four rival places, so the reply
		// is "No match found".
		Online.server.data ["games"] = new JsonArray (games [0].DeepClone ());
		pregame = Online.OpenPregame (1000);
		pregame.OnPlayButtonClick ();
		Online.server.data ["games"] = games;
		Engine.Frame ();
		Assert.Equal ("No match found", pregame.checkPlayerText.text);

		pregame = Online.OpenPregame (1000);
		// After Online.Empty the reply is empty, and the pregame shows the same text as for an
		// error reply.
		Online.Empty ();
		pregame.OnPlayButtonClick ();
		Engine.Frame ();
		Assert.Equal ("Error, please try again", pregame.checkPlayerText.text);

		// Cancel closes the search; no coins are spent.
		pregame = Online.OpenPregame (1000);
		pregame.OnPlayButtonClick ();
		pregame.OnClickCancleRequest ();
		Engine.Run (1f);
		Assert.False (pregame.matchMakingGo.activeSelf);
		// The coin check after cancelling shows that the bet is not taken before a match is found.
		Assert.Equal (1000, PlayerPrefs.GetInt ("SPECIALPOINTS"));
	}

	[Fact]
	public void TimeoutIsStoppedOnceAMatchIsFound () {
		MultiPregame pregame = Online.OpenPregame (1000);
		pregame.OnPlayButtonClick ();
		Engine.Frame ();
		// One long frame, as after the app was in the background: the countdown goes on and
		// the 30-second timeout, stopped when the match was found, closes nothing.
		Time.unscaledDeltaTime = 31f;
		Engine.Frame ();
		Time.unscaledDeltaTime = 0.02f;
		Assert.True (pregame.matchMakingGo.activeSelf);
		Assert.Equal ("Match starts in 4", pregame.matchStartsInText.text);
	}

	[Fact]
	public void RivalScoresTickAndRanksReorder () {
		MultiPregame pregame = Online.StartMatch ();
		MultiGameManager match = MultiGameManager.instance;
		Engine.Run (3f);
		int[] secs = pregame.oppSecScoreArrays [0].oppSecsScore;
		// oppScoreIndex is one past the last second shown, so the rival's text holds the score at
		// index oppScoreIndex - 1.
		Assert.Equal (secs [match.oppScoreIndex - 1].ToString (), match.playerScoreTexts [1].text);

		match.AddPlayerScore (5);
		match.AddPlayerScore (-8);
		// 5 - 8 would be -3, but the total stops at 0, while the popup still shows the whole -8 in
		// red (r 1, g 0).
		Assert.Equal (0, match.playerScore);
		Assert.Equal ("-8", match.playersPlusScoreTexts [0].text.text);
		Assert.Equal (1f, match.playersPlusScoreTexts [0].text.color.r);
		Assert.Equal (0f, match.playersPlusScoreTexts [0].text.color.g);

		// A score of 10000 puts the player first, and a frame later the player's row has moved to
		// y = -55.
		match.AddPlayerScore (10000);
		Engine.Frame ();
		Assert.Equal (1, match.playerPositions [0]);
		Assert.Equal (-55f, match.playersGo [0].transform.localPosition.y);
	}

	[Fact]
	public void LostConnectionDuringPlayEndsTheMatch () {
		Online.StartMatch ();
		// Setting the flag by hand is enough, without taking the server down.
		CheckNetConn.instance.isConnected = false;
		Engine.Frame ();
		Assert.True (MultiProfile.instance.lostPopup.activeSelf);
		// Losing the connection destroys the plane and sends the game back to the pregame in the
		// menu state.
		Assert.True (Plane.instance == null);
		Assert.False (GUIManager.instance.inGameGUI.activeSelf);
		Assert.True (GUIManager.instance.multiPregame.gameObject.activeSelf);
		Assert.Equal (GameManager.GameState.menu, GameManager.instance.gameState);
	}

	[Fact]
	public void FirstPlacePaysTwiceTheBetAndReportsFourWins () {
		Online.StartMatch ();
		MultiGameManager.instance.AddPlayerScore (10000);
		int saved = Online.server.savedGames.Count;
		// 61 s outlasts the 60 per-second rival scores, so the round is over and the game-over
		// screen is up.
		Engine.Run (61f);
		MultiGameOver over = GUIManager.instance.multiGameOver;
		Assert.True (over.gameObject.activeSelf);
		Assert.Equal (GameManager.GameState.menu, GameManager.instance.gameState);
		Assert.Equal ("You Won!", over.titleText.text);
		// The payout is 600, twice the 300 bet; the last-place test ends on 700 coins after the
		// same start, so the winner has 700 + 600 = 1300.
		Assert.Equal (1300, PlayerPrefs.GetInt ("SPECIALPOINTS"));
		Assert.Equal ("600", over.betAmtText.text);
		// Beating all four rivals counts four wins, which is the value reported to Play Games and
		// the four "won" entries in the saved game.
		Assert.Equal (4, SaveManager.Instance.state.multiWins);
		Assert.Equal (4, GooglePlayGames.PlayGamesPlatform.Instance.reportedScores.Last ().Value);
		Assert.Equal ("1.", over.playersPosTexts [0].text);
		Assert.Equal (new[] { "won", "won", "won", "won" }, Online.server.savedGames.Last () ["result"].Split (','));
		Assert.Equal (saved + 1, Online.server.savedGames.Count);
		// One game record is added per round, and its "60sec" field holds the player's final
		// score.
		Assert.Equal ("10000", Online.server.savedGames.Last () ["60sec"]);
	}

	[Fact]
	public void LastPlaceLosesTheBetAndTheButtonsLeave () {
		Online.StartMatch ();
		// A score of 1 leaves the player behind every rival, so the bet is lost and the coins stay
		// at 1000 - 300 = 700.
		MultiGameManager.instance.AddPlayerScore (1);
		Engine.Run (61f);
		MultiGameOver over = GUIManager.instance.multiGameOver;
		Assert.Equal ("You Lost!", over.titleText.text);
		Assert.Equal (700, PlayerPrefs.GetInt ("SPECIALPOINTS"));
		Assert.Equal ("5th place loses the bet", over.betAmtInfoText.text);
		Assert.Equal (0, SaveManager.Instance.state.multiWins);

		over.OnClickPlay ();
		Assert.True (GUIManager.instance.multiPregame.gameObject.activeSelf);
		// Each button hides the game-over screen, so it is shown again before the next button is
		// tried.
		GUIManager.instance.Show (over.gameObject);
		over.OnCoinsPlusButtonClick ();
		Assert.True (GUIManager.instance.shopGUI.activeSelf);
		MainMenuGUI.instance.OnShopBackButtonClick ();
		Assert.True (GUIManager.instance.mainMenuGUI.activeSelf);
		GUIManager.instance.Show (over.gameObject);
		over.OnClickShop ();
		Assert.True (GUIManager.instance.shopGUI.activeSelf);
		GUIManager.instance.Show (over.gameObject);
		over.OnClickHome ();
		Assert.True (GUIManager.instance.mainMenuGUI.activeSelf);
		Assert.False (over.gameObject.activeSelf);
	}

	/// <summary>
	/// Loads the scene with the server up, gives 200 coins, waits 1.5 s for start-up, stores the
	/// tournament player id, selects mode 3 and presses play.
	/// </summary>
	static TournamentPregame OpenTournament (string playerId) {
		Online.Up ();
		Host.Load ();
		PlayerPrefs.SetInt ("SPECIALPOINTS", 200);
		Engine.Run (1.5f);
		SaveManager.Instance.state.tPlayerID = playerId;
		SaveManager.Instance.UpdateState ();
		Host.Find<ModeSelector> ().SelectMode (3);
		MainMenuGUI.instance.OnPlayButtonClick ();
		Engine.Run (0.1f);
		return Host.Find<TournamentPregame> ();
	}

	[Fact]
	public void TournamentListsTheBoardsAndPaysAnAwardOnce () {
		TournamentPregame tournament = OpenTournament ("T-PLAYER");
		Assert.True (tournament.rewardGo.activeSelf);
		// The player has an award of 1000 waiting; claiming it brings 200 coins to 1200.
		Assert.Equal ("1000", tournament.rewardCoinsText.text);

		tournament.OnClickClaimReward ();
		Engine.Run (0.1f);
		Assert.Equal (1200, PlayerPrefs.GetInt ("SPECIALPOINTS"));
		Assert.Equal (5, tournament.globalPlayers.Count);
		Assert.Equal ("ACE", tournament.globalPlayers [0].name);
		Assert.Equal (3, tournament.countryPlayers.Count);
		Assert.True (tournament.playerThis [0].activeSelf);
		// The player's own entries are ranked 4th on the global board and 3rd on the country
		// board.
		Assert.Equal ("4.", tournament.rankTexts [0].text);
		Assert.Equal ("3.", tournament.rankTexts [1].text);
		// One row object is made per global player, five in all.
		Assert.Equal (5, tournament.globalContent.Cast<Transform> ().Count ());
		Assert.Equal ("GHOST", tournament.globalPlayersGoList [1].GetComponent<PlayerData> ().idText.text);
		tournament.OnClickCountry ();
		Assert.True (tournament.typesGo [1].activeSelf);

		// A second claim of the same award fails with a message and leaves the coins at 1200.
		tournament.OnClickClaimReward ();
		Engine.Run (0.1f);
		Assert.Equal ("The coins could not be awarded", tournament.infoInfoText.text);
		Assert.Equal (1200, PlayerPrefs.GetInt ("SPECIALPOINTS"));
	}

	[Fact]
	public void TournamentShowsTheServersErrorWords () {
		Online.Down ();
		Host.Load ();
		Engine.Run (1.5f);
		GUIManager.instance.Show (GUIManager.instance.tournamentPregame.gameObject);
		Engine.Run (0.1f);
		// With the server down, the tournament screen shows its no-connection text instead of a
		// board.
		Assert.Equal ("No internet connection", Host.Find<TournamentPregame> ().infoText.text);

		// The check passes but the leaderboard request fails: an error, and no spinner.
		GUIManager.instance.ShowMainMenuGUI ();
		Online.Empty ();
		GUIManager.instance.Show (GUIManager.instance.tournamentPregame.gameObject);
		Engine.Run (0.1f);
		Assert.Equal ("Could not contact the server", Host.Find<TournamentPregame> ().infoText.text);
		Assert.False (Host.Find<TournamentPregame> ().loading.activeSelf);

		JsonNode scores = Online.server.data ["tournament"] ["scores"];
		// An empty score list gives "No scores yet" rather than an error.
		Online.server.data ["tournament"] ["scores"] = new JsonArray ();
		TournamentPregame tournament = OpenTournament ("T-NOBODY");
		Online.server.data ["tournament"] ["scores"] = scores;
		Assert.Equal ("No scores yet", tournament.infoText.text);
	}
}
