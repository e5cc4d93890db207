// The host's part: builds the game's one scene in code, as the game's scene holds it, wires its
// fields while it is inactive and then activates it, as a scene load does. The start and the tests
// both load the scene through Load.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// All state here is static and shared by every load: each Load clears placed and replaces root and
/// plane, so references kept from an earlier load still point at the old objects.
/// </summary>
public static class GameScene {
	public static GameObject root;
	public static GameObject plane;

	/// <summary>The components placed by hand; a field of their type is wired to the one placed.</summary>
	static List<Component> placed = new List<Component> ();

	/// <summary>Array lengths as the scripts index them; any other array gets 2 entries.</summary>
	static Dictionary<string, int> lengths = new Dictionary<string, int> {
		{ "oppSecsScore", 60 }, { "playerSecsScore", 60 },
		{ "planeSprites", 17 }, { "vehicleSprites", 17 },
		{ "matchRequestDetailsArray", 4 }, { "oppSecScoreArrays", 4 }, { "oppPlaneImage", 4 },
		{ "opponentIdText", 4 }, { "oppCountryText", 4 }, { "oppPic", 4 },
		{ "playerIdTexts", 5 }, { "playerScoreTexts", 5 }, { "playersGo", 5 }, { "playerScores", 5 },
		{ "playerPositions", 5 }, { "playersPlusScoreTexts", 5 }, { "playersPlaneImgs", 5 },
		{ "playersPosTexts", 5 }, { "playersIdTexts", 5 }, { "playersCountryTexts", 5 },
		{ "playersScoreTexts", 5 }, { "playersMissilesHitText", 5 }, { "playersGos", 5 },
		{ "rewardImgs", 5 }, { "statusImgs", 5 }, { "pulsateGameObjs", 5 }, { "dayTexts", 5 },
		{ "lockGo", 5 }, { "banners", 3 }, { "pages", 3 },
	};

	/// <summary>
	/// The steps run in a fixed order: place components with Make, set by hand the fields Fill
	/// cannot choose, Fill every placed component, then move texts and hide objects that only exist
	/// after Fill, and activate root last so the scripts start with their fields already set.
	/// </summary>
	public static void Load () {
		Engine.Reset ();
		placed.Clear ();
		root = new GameObject ("Scene");
		// Deactivated before any child is made, so every object below stays inactive in the
		// hierarchy while it is built.
		root.SetActive (false);

		Make ("SaveManager", root, typeof (SaveManager));
		// GUIManager shares this object because GameManager reaches it through GetComponent, not
		// through a field.
		GameObject gameManager = Make ("GameManager", root, typeof (GameManager), typeof (GUIManager));
		Make ("Managers", root, typeof (SoundsManager), typeof (ScoreHandler), typeof (Purchaser), typeof (UnityAds),
			typeof (GoogleMobileAdsDemoScript), typeof (Leaderboard), typeof (PlayerManager), typeof (MissionManager),
			typeof (FollowIcons), typeof (CurrentLevel), typeof (MultiProfile), typeof (GetIpAddress));

		// The shop's planes: the default plane first, unlocked.
		GameObject shop = Make ("ShopHandler", root, typeof (ShopHandler));
		// names and planeIds are parallel, one shop item per index; steeringPower grows by 10 per
		// index, so F-16 gets 100 and Diwali-Jet, at index 5, gets 150.
		string[] names = { "F-16", "AH-64", "UFO", "Drone", "US-Jet", "Diwali-Jet" };
		int[] planeIds = { 0, 13, 15, 16, 5, 6 };
		// The order of items is relied on below: 0 is the default plane, 1 to 3 the trial planes,
		// 4 the US-Jet and 5 the Diwali-Jet.
		var items = new ShopItem[names.Length];
		for (int i = 0; i < names.Length; i++) {
			GameObject item = Make (names [i], shop, typeof (ShopItem), typeof (ShopItemProperties), typeof (SpriteRenderer));
			item.GetComponent<ShopItemProperties> ().planeId = planeIds [i];
			item.GetComponent<ShopItemProperties> ().steeringPower = 100f + 10f * i;
			item.GetComponent<SpriteRenderer> ().sprite = new Sprite { name = names [i] };
			items [i] = item.GetComponent<ShopItem> ();
		}
		items [0].unlocked = true;
		// Six ShopItem components are placed, so Fill would throw on any empty ShopItem field;
		// every such field is set by hand before Fill runs.
		shop.GetComponent<ShopHandler> ().shopItems = items;
		shop.GetComponent<ShopHandler> ().shopItemToUse = items [0];
		shop.GetComponent<ShopHandler> ().selectedItem = items [0];

		plane = Make ("Plane", root, typeof (Plane), typeof (PlaneController), typeof (Collider));
		plane.tag = "Player";

		// Control scheme 0: hold-to-turn buttons; scheme 1: touch halves.
		GameObject controller = Make ("Controller", root, typeof (Controller));
		GameObject buttons = Make ("TurnButtons", controller);
		controller.GetComponent<Controller> ().controller = buttons;
		// Two Controller22 components are placed, so their player fields are wired by hand; only
		// the left button gets the negative sensitivity, and the right keeps the script's own
		// value.
		Controller22 left = Make ("TurnLeftButton", buttons, typeof (Controller22)).GetComponent<Controller22> ();
		left.rotateSensitivity = -1f;
		left.player = plane;
		Make ("TurnRightButton", buttons, typeof (Controller22)).GetComponent<Controller22> ().player = plane;
		GameObject controller2Manager = Make ("Controller2Manager", root, typeof (Controller2Manager));
		GameObject touchSteering = Make ("TouchSteering", controller2Manager, typeof (Controller2));
		touchSteering.GetComponent<Controller2> ().player = plane;
		controller2Manager.GetComponent<Controller2Manager> ().controller2 = touchSteering;
		controller2Manager.GetComponent<Controller2Manager> ().plane = plane;

		GameObject mainMenu = Make ("MainMenu", root, typeof (MainMenuGUI), typeof (ModeSelector));
		Make ("Settings", root, typeof (Settings));
		// The scene holds two SnapScroll components, the mode scroll and the VIP planes scroll, so
		// each field of that type is wired by hand.
		GameObject modeScroll = Make ("ModeScroll", mainMenu, typeof (SnapScroll));
		Make ("PromoBanners", mainMenu, typeof (PromoBanners)).GetComponent<PromoBanners> ().snapScroll = modeScroll.GetComponent<SnapScroll> ();
		GameObject planesMenu = Make ("PlanesSelectorMenu", mainMenu, typeof (PlanesSelectorMenu), typeof (VIPPlaneSelector));
		planesMenu.GetComponent<PlanesSelectorMenu> ().snapScroll = Make ("VipPlanesScroll", planesMenu, typeof (SnapScroll)).GetComponent<SnapScroll> ();
		Make ("DailyRewards", mainMenu, typeof (DailyRewards)).GetComponent<DailyRewards> ().shopItems = items;
		TrialPlane trialPlane = Make ("TrialPlane", mainMenu, typeof (TrialPlane)).GetComponent<TrialPlane> ();
		trialPlane.defaultItem = items [0];
		trialPlane.trailShopItems = new ShopItem[] { items [1], items [2], items [3] };
		trialPlane.todayShopItem = items [1];
		trialPlane.menuUI = mainMenu;
		USJetFreeTrial usJet = Make ("USJetFreeTrial", mainMenu, typeof (USJetFreeTrial)).GetComponent<USJetFreeTrial> ();
		usJet.defaultItem = items [0];
		usJet.trialShopItem = items [4];
		usJet.menuUI = mainMenu;
		DiwaliTrail diwali = Make ("DiwaliTrail", mainMenu, typeof (DiwaliTrail)).GetComponent<DiwaliTrail> ();
		diwali.defaultItem = items [0];
		diwali.trialShopItem = items [5];
		diwali.menuUI = mainMenu;
		Make ("SpecialOffer", mainMenu, typeof (SpecialOffer));
		GameAd gameAd = Make ("GameAd", mainMenu, typeof (GameAd)).GetComponent<GameAd> ();
		gameAd.galaxyRunUrl = "https://games.example/galaxy-run";
		gameAd.propelmanUrl = "https://games.example/propelman";

		GameObject shopScreen = Make ("Shop", root, typeof (ShopGUI), typeof (BuyPowerUps));
		GameObject tutorial = Make ("Tutorial", root, typeof (TutorialGUI));
		Make ("PauseGUI", root, typeof (PauseGUI));
		GameObject inGame = Make ("InGameGUI", root);
		Make ("MultiGameManager", inGame, typeof (MultiGameManager));
		Make ("PlusTimerText", root, typeof (Text), typeof (PlusTimerText));
		GameObject pregame = Make ("MultiPregame", root, typeof (MultiPregame));
		pregame.GetComponent<MultiPregame> ().minCoins = 100;
		Make ("CheckNetConn", pregame, typeof (CheckNetConn));
		GameObject gameOver = Make ("MultiGameOver", root, typeof (MultiGameOver));
		GameObject tournament = Make ("TournamentPregame", root, typeof (TournamentPregame));

		// The leaderboard row is a prefab: it stays out of the scene and is copied per row.
		var row = new GameObject ("PlayerData");
		Fill (row.AddComponent<PlayerData> (), row);
		Engine.MakePrefab (row);
		tournament.GetComponent<TournamentPregame> ().playerData = row;

		// Fill never matches GameObject fields to placed objects and would give each a new empty
		// child, so the four screens are set here; the four component fields are found by type
		// during Fill.
		GUIManager gui = gameManager.GetComponent<GUIManager> ();
		gui.mainMenuGUI = mainMenu;
		gui.shopGUI = shopScreen;
		gui.tutorialGUI = tutorial;
		gui.inGameGUI = inGame;

		// Pickups, shots and effects in the world.
		GameObject flare = Make ("FlarePickup", root, typeof (AutoFlares), typeof (Collider));
		Make ("PlayerBullet", root, typeof (Rigidbody), typeof (MovePlayerBullets)).GetComponent<MovePlayerBullets> ().speed = 40f;
		Make ("Rotator", root, typeof (Rotator)).GetComponent<Rotator> ().y = 2f;
		Make ("GameObjTransform", root, typeof (GameObjTransform)).transform.localPosition = new Vector3 (1f, 5f, 2f);
		Make ("Shine", root, typeof (Shine));
		Make ("PulsateGameObj", root, typeof (PulsateGameObj));

		// Components are filled in the order they were placed; components that Fill creates are
		// not added to placed, so they are never offered to later type lookups.
		foreach (Component c in placed.ToList ()) {
			Fill (c, c.gameObject);
		}
		// These lines need Fill's results: bonusTargets is the empty List Fill created, and the
		// popup and flares objects are children Fill made.
		Find<FollowIcons> ().bonusTargets.Add (flare);
		Find<MainMenuGUI> ().vipBonusPopup.SetActive (false);
		Find<PlayerManager> ().flares.SetActive (false);
		// No PlusScoreText is placed by hand, so all of these were created by Fill; plusColor
		// becomes green and minusColor red.
		foreach (PlusScoreText p in Engine.FindAll<PlusScoreText> ()) {
			p.plusColor = new Color (0f, 1f, 0f);
			p.minusColor = new Color (1f, 0f, 0f);
		}
		TournamentPregame board = tournament.GetComponent<TournamentPregame> ();
		// Holder cannot place these texts, because their names do not start with the popup fields'
		// names, so they are moved under the popups here.
		board.infoTitleText.transform.SetParent (board.infoPopup.transform);
		board.infoInfoText.transform.SetParent (board.infoPopup.transform);
		board.rewardText.transform.SetParent (board.rewardPopup.transform);
		board.infoPopup.SetActive (false);
		// The menu's panels hold their own texts; the offer buttons hold their countdowns.
		DailyRewards daily = Find<DailyRewards> ();
		// Runs before the next line so rewardText is already inside onRewardGo when that object
		// moves into dailyRewardGo; the next line leaves rewardText out for the same reason.
		Inside (daily.onRewardGo, daily.rewardText, daily.rewardImg);
		Inside (daily.dailyRewardGo, Texts (daily, "rewardText").Concat (daily.dayTexts).Append (daily.onRewardGo.transform));
		Inside (trialPlane.trialPlaneGo, trialPlane.MenuTimerText);
		// MenuTimerText is left out because the line above put it inside trialPlaneGo; usJet and
		// diwali follow the same pattern.
		Inside (trialPlane.trialPanel, Texts (trialPlane, "MenuTimerText").Append (trialPlane.useButton.transform));
		Inside (usJet.trialPlaneGo, usJet.MenuTimerText);
		Inside (usJet.trialPanel, Texts (usJet, "MenuTimerText").Append (usJet.useButton.transform));
		Inside (diwali.trialPlaneGo, diwali.MenuTimerText);
		Inside (diwali.trialPanel, Texts (diwali, "MenuTimerText").Append (diwali.useButton.transform));
		SpecialOffer offer = Find<SpecialOffer> ();
		Inside (offer.offerButton, offer.timerText [0]);
		// timerText is an array, so Texts never returns its entries; index 1 is added here, and
		// index 0 went into the offer button.
		Inside (offer.shopItemPanel, Texts (offer).Append (offer.timerText [1]));
		// Hidden only after all the moves, so the texts placed inside these objects hide with
		// them.
		offer.shopItemPanel.SetActive (false);
		board.rewardPopup.SetActive (false);
		inGame.SetActive (false);
		pregame.SetActive (false);
		gameOver.SetActive (false);
		tournament.SetActive (false);

		root.SetActive (true);
	}

	/// <summary>
	/// Returns the first match Engine.FindAll gives, or null when there is none.
	/// </summary>
	public static T Find<T> () where T : Component {
		return Engine.FindAll<T> ().FirstOrDefault ();
	}

	/// <summary>Puts objects inside a panel, so they show and hide with it.</summary>
	static void Inside (GameObject panel, params IEnumerable<Component> parts) {
		foreach (Component part in parts) {
			part.transform.SetParent (panel.transform);
		}
	}

	/// <summary>A script's own Text fields, but those named.</summary>
	static IEnumerable<Component> Texts (Component owner, params string[] except) {
		// Takes public fields declared exactly as Text, inherited ones included; Text arrays and
		// fields of derived types are skipped, and except is matched against field names.
		return owner.GetType ().GetFields ().Where (f => f.FieldType == typeof (Text) && !except.Contains (f.Name)).Select (f => (Component) f.GetValue (owner));
	}

	static GameObject Make (string name, GameObject parent, params Type[] components) {
		var go = new GameObject (name);
		go.transform.SetParent (parent.transform);
		foreach (Type type in components) {
			placed.Add (go.AddComponent (type));
		}
		return go;
	}

	/// <summary>
	/// Gives every empty field of a script what the scene holds for it: a placed component of its
	/// type, or a new child object carrying it; blank sprites; arrays of the indexed length.
	/// </summary>
	static void Fill (object target, GameObject parent) {
		// Walks from the script's type up through its base types while they belong to the game's
		// assembly, stopping at the first one outside it; DeclaredOnly gives each field one visit.
		for (Type t = target.GetType (); t != null && t.Assembly == typeof (GameManager).Assembly; t = t.BaseType) {
			foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (!f.IsPublic && !f.IsDefined (typeof (SerializeField))) {
					continue;
				}
				object value = f.GetValue (target);
				// Only null fields and empty arrays are filled, so a value set by hand before Fill
				// is kept.
				if (value == null || value is Array array && array.Length == 0) {
					// GameObject fields become children of the script's own object; every other
					// field goes under the object Holder picks by name.
					value = Value (f.FieldType, f.Name, f.FieldType == typeof (GameObject) ? parent : Holder (target, f.Name, parent));
					// Value returns null for ints, floats, enums and other unhandled types, and
					// the field is then left as it was.
					if (value != null) {
						f.SetValue (target, value);
					}
				}
			}
		}
	}

	static object Value (Type type, string name, GameObject parent) {
		if (type.IsArray) {
			Type element = type.GetElementType ();
			int n = name.Contains ("Extras") ? 3 : lengths.TryGetValue (name, out int l) ? l : 2;
			Array array = Array.CreateInstance (element, n);
			// Elements are named with the field name plus the index, such as oppSecScoreArrays0
			// among 4 entries; each OppSecScoreArray element is filled, its oppSecsScore gets 60
			// from the table, and int elements stay 0 because Value returns null for int.
			for (int i = 0; i < n; i++) {
				// Colour arrays: 0 is the off / lost colour, 1 the on / won colour.
				object item = element == typeof (Color) ? new Color (1f - i % 2, i % 2, 0f) : Value (element, name + i, parent);
				if (item != null) {
					array.SetValue (item, i);
				}
			}
			return array;
		}
		if (type == typeof (string)) {
			return "";
		}
		if (type == typeof (GameObject)) {
			// Always a new child, so GameObject fields are never shared between scripts.
			return Child (name, parent);
		}
		if (typeof (Transform).IsAssignableFrom (type)) {
			return Child (name, parent).transform;
		}
		if (type == typeof (Sprite)) {
			return new Sprite { name = name };
		}
		if (typeof (Component).IsAssignableFrom (type)) {
			// Only components of the game's own types are shared; engine types such as Text never
			// match, so each Text field gets its own new child.
			List<Component> found = placed.Where (p => type.IsInstanceOfType (p) && type.Assembly == typeof (GameManager).Assembly).ToList ();
			if (found.Count == 1) {
				return found [0];
			}
			if (found.Count > 1) {
				// Two or more candidates cannot be told apart, so such a field must be set before
				// Fill runs.
				throw new InvalidOperationException ("Wire " + name + " by hand: the scene holds several " + type.Name);
			}
			GameObject child = Child (name, parent);
			Component c = child.AddComponent (type);
			// Filled at once with its own child as parent, so nested scripts get their fields down
			// the chain.
			Fill (c, child);
			return c;
		}
		if (type.IsGenericType && type.GetGenericTypeDefinition () == typeof (List<>)) {
			return Activator.CreateInstance (type);
		}
		if (type.IsClass && type.IsDefined (typeof (SerializableAttribute))) {
			object o = Activator.CreateInstance (type);
			Fill (o, parent);
			return o;
		}
		return null;
	}

	/// <summary>A popup's texts sit inside it: lostPopupTitleText goes under lostPopup.</summary>
	static GameObject Holder (object target, string name, GameObject parent) {
		GameObject holder = parent;
		int longest = 0;
		foreach (FieldInfo f in target.GetType ().GetFields ()) {
			// A trailing Go is dropped before matching: a field rewardGo lends the prefix reward,
			// so rewardText would go under it.
			string prefix = f.Name.EndsWith ("Go") ? f.Name.Substring (0, f.Name.Length - 2) : f.Name;
			// The candidate must be another GameObject field whose prefix starts the name, beat
			// the longest prefix so far, and already hold an object, so a popup is only chosen if
			// it is filled before the texts that go inside it.
			if (f.FieldType == typeof (GameObject) && f.Name != name && name.StartsWith (prefix) && prefix.Length > longest && f.GetValue (target) is GameObject go) {
				holder = go;
				longest = prefix.Length;
			}
		}
		return holder;
	}

	static GameObject Child (string name, GameObject parent) {
		var go = new GameObject (name);
		go.transform.SetParent (parent.transform);
		return go;
	}
}
