/// <summary>
/// The game's texts in English, read by the screens when they fill their labels.
/// </summary>
public static class LocalizationManager {
	// Main menu and modes
	public static string MainMenuCareerTagString = "Career";
	/// <summary>
	/// Every entry is a public static field, neither const nor readonly, so any code can replace a
	/// text at run time and every later read sees the new value.
	/// </summary>
	public static string MainMenuSurvivalModeTagString = "Survival";
	public static string MainMenuTimeAttackModeTagString = "Time Attack";
	/// <summary>
	/// The level numbers are part of the text itself, so they stay as written whatever level a mode
	/// actually unlocks at.
	/// </summary>
	public static string MainMenuModeUnlocksAtLev4String = "Unlocks at level 4";
	public static string MainMenuModeUnlocksAtLev7String = "Unlocks at level 7";
	/// <summary>
	/// Same text as multiplayerTitleString but a separate field, so replacing one leaves the other
	/// unchanged.
	/// </summary>
	public static string multiplayerModeTagString = "Multiplayer";
	/// <summary>
	/// Same text as tournamentString, also a separate field.
	/// </summary>
	public static string tournamentTagString = "Tournament";
	public static string menuMultiMsg = "Bet coins against four players!";
	public static string menuTournamentMsg = "Climb the weekly leaderboard!";
	public static string MenuBuyCoinsTextString = "Buy Coins";
	public static string RemoveAdsString = "Removes ads";
	public static string ShopFlaresBuyTextString = "Buy";
	public static string PopupOkString = "OK";
	/// <summary>
	/// Ends with a space so an amount can be appended directly: getit + 50 gives "Get it for 50".
	/// </summary>
	public static string getit = "Get it for ";
	public static string ValidFor = "Valid for";
	public static string validForTodayString = "Today only";

	// Settings
	public static string optionsString = "Options";
	public static string soundString = "Sound";
	public static string controlString = "Controls";
	public static string tutorialString = "Tutorial";
	public static string rateusString = "Rate us";
	public static string overlayString = "Overlay";
	public static string onString = "On";
	public static string offString = "Off";

	// Daily rewards
	public static string dayString = "Day";
	public static string claimString = "Claim";
	public static string dailyRewardsString = "Daily Rewards";
	public static string coinsRewardedString = "coins rewarded";
	public static string planeRewardedString = "New plane unlocked!";

	// Plane trials
	public static string MenuFreeTrialTextString = "Free Trial";
	/// <summary>
	/// Same text as tryThisPlane further down; the two fields are independent.
	/// </summary>
	public static string TryThisPlaneTextString = "Try this plane";
	public static string tryThisPlaneFor = "Try this plane for";
	public static string mins10String = "10 mins";
	public static string offerEndsInString = "Offer ends in";
	public static string offerEndsString = "Offer ends";
	public static string offerEndsOn = "Offer ends on";
	public static string afterShortVideoString = "after a short video";
	public static string StartFreeTrialString = "Start Free Trial";
	public static string selectThisPlaneString = "Select this plane";
	public static string tryNowForString = "Try now for";
	public static string freeString = "FREE";
	public static string fourthOfJulyString = "Happy 4th of July";
	public static string tryThisPlaneFor24HrsString = "Try this plane for 24 hrs";
	public static string happyDiwali = "Happy Diwali";
	public static string tryThisPlane = "Try this plane";
	/// <summary>
	/// Each unit text starts with a space, so appending it to a number gives "5 h", "30 min" or "10
	/// sec" without extra spacing.
	/// </summary>
	public static string hourString = " h";
	public static string minString = " min";
	public static string secString = " sec";

	// Multiplayer
	public static string multiplayerTitleString = "Multiplayer";
	public static string multiInfoString = "Play against four players and win coins";
	public static string multiBetString = "Choose your bet";
	public static string betString = "Bet";
	public static string insufficientCoinsString = "Insufficient Coins";
	public static string minCoinsRequiredForMultiplayerString = "Minimum coins required";
	public static string moreCoinsRequiredForMultiplayerString = "You need more coins for this bet";
	public static string noInternetString = "No Internet";
	public static string noNetPopupInfoString = "Check your connection and try again";
	public static string checkingForPlayersString = "Checking for players...";
	public static string errorTryAgainString = "Error, please try again";
	public static string noMatchFoundString = "No match found";
	public static string matchFoundString = "Match found!";
	public static string matchStartsInString = "Match starts in";
	public static string lostPopupTitleString = "Connection Lost";
	public static string lostPopupInfoString = "The match ended because the connection was lost";
	public static string ScoreString = "Score";
	public static string hitString = "Hits";
	public static string deathString = "Deaths";
	public static string missilesHitString = "Missiles hit";
	public static string wonString = "You Won!";
	public static string lostString = "You Lost!";
	public static string betWonString = "You won";
	public static string betLostString = "You lost";
	/// <summary>
	/// The five payout texts are plain words, not built from any number, so a payout change needs
	/// these edited by hand to match.
	/// </summary>
	public static string betAmtInfo1String = "1st place pays 2x your bet";
	public static string betAmtInfo2String = "2nd place pays 1.75x your bet";
	public static string betAmtInfo3String = "3rd place pays 1.5x your bet";
	public static string betAmtInfo4String = "4th place pays 1.25x your bet";
	public static string betAmtInfo5String = "5th place loses the bet";

	// Tournament
	public static string tournamentString = "Tournament";
	public static string globalString = "Global";
	public static string countryString = "Country";
	public static string rank = "Rank";
	public static string playerid = "Player ID";
	public static string tPregameMsg = "Top players win coins when the tournament resets";
	public static string connectingToTournamentMsg = "Connecting to the tournament...";
	public static string tournamentNoInternetMsg = "No internet connection";
	public static string tNullErrorMsg = "Player not found, please try again";
	public static string tEmptyErrorMsg = "Server error, please try again";
	public static string noScoresInfo = "No scores yet";
	public static string youWonAwardFor = "You won an award for";
	public static string ranking = "ranking";
	public static string youtext = "you";
	public static string error = "Error";
	public static string errorAwardingCoins = "The coins could not be awarded";
	public static string errorContactingServer = "Could not contact the server";
}
