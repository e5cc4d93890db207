/// <summary>
/// Everything SaveManager keeps under the PlayerPrefs key "save", as XML.
/// </summary>
public class SaveState {
	public string plane;
	public float speed;
	public float turnSpeed;
	public float firerate;
	public int flareCount;
	public int bonusSTime;
	public int bonusATime;
	public int bonusBTime;
	public int controllerIndex;
	public bool overlay;

	public bool isVIPSub;
	public bool isServerVIPSub;
	public string lastLoginDate = "";
	public int offerNumber;

	public ulong dailyRewardTime;
	public bool rewardClaimed;
	public int rewardNo = 1;
	public int rewardAdId;

	public bool isTrial;
	public ulong trytime;
	public float timeForNewTrialPlane;
	public ulong gameStartTime;
	public string todayShopItem = "";
	public bool planeTried;

	public bool isUSJetTrial;
	public bool USJetTrialOver;
	public ulong gameStartTimeUSJet;

	public int vipPlaneSelected;
	public bool flarePlaneSelected;
	public bool shieldPlaneSelected;
	public bool boosterPlaneSelected;
	public bool shooterPlaneSelected;
	public bool shockwavePlaneSelected;

	public string multiPlayerId = "PlayerID";
	public string multiSocialId = "";
	public int multiWins;

	public string tPlayerID = "";
	public string tPlayerName = "";
	public int tournamentEntries;
}
