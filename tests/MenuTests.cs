/*
 * Exercises the main menu's rules for daily and VIP rewards, locked modes, settings, timed trial
 * planes, ads, offers, banners and plane tabs through the game's own singletons and click
 * handlers. Each test begins with Host.Load, which clears PlayerPrefs and loads the scene, then
 * runs the engine with Engine.Run or Engine.Frame before asserting on the UI, PlayerPrefs and the
 * save state. Saved conditions such as a VIP subscription or an old claim time are set through
 * Relaunch, so a test can check what a new launch does with them. The tests share static instances
 * and PlayerPrefs, which is why Host turns off parallel test runs for the assembly.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests {
	/// <summary>Sets save fields as the test's own call, then launches again.</summary>
	static void Relaunch (Action<SaveState> change) {
		change (SaveManager.Instance.state);
		SaveManager.Instance.UpdateState ();
		Host.Restart ();
	}

	/// <summary>
	/// Gives the time as a local-clock ulong tick count, the type the save's time fields take; one
	/// hour is 36,000,000,000 ticks of 100 ns, so HoursAgo (25) is 900,000,000,000 ticks before
	/// now.
	/// </summary>
	static ulong HoursAgo (double hours) {
		return (ulong)DateTime.Now.AddHours (-hours).Ticks;
	}

	[Fact]
	public void VipGetsFiveHundredCoinsOncePerDay () {
		Host.Load ();
		Engine.Run (1.1f);
		Assert.Equal (0, PlayerPrefs.GetInt ("SPECIALPOINTS"));
		Relaunch (s => s.isVIPSub = true);
		Engine.Run (1.1f);
		Assert.Equal (500, PlayerPrefs.GetInt ("SPECIALPOINTS"));
		Assert.True (MainMenuGUI.instance.vipBonusPopup.activeSelf);
		Assert.Equal ("500", MainMenuGUI.instance.specialPointsText.text);
		Host.Restart ();
		Engine.Run (1.1f);
		Assert.Equal (500, PlayerPrefs.GetInt ("SPECIALPOINTS"));
	}

	[Fact]
	public void LockedModeKeepsPlayFromStarting () {
		Host.Load ();
		Engine.Run (0.5f);
		ModeSelector modes = Host.Find<ModeSelector> ();
		modes.SelectMode (1);
		Assert.False (modes.canPlay);
		Assert.True (modes.survivalLock.activeSelf);
		Assert.Equal ("Unlocks at level 4", modes.survivalModeUnlockText.text);
		MainMenuGUI.instance.OnPlayButtonClick ();
		Assert.Equal (GameManager.GameState.menu, GameManager.instance.gameState);
		Assert.True (GUIManager.instance.mainMenuGUI.activeSelf);

		modes.SelectMode (0);
		MainMenuGUI.instance.OnPlayButtonClick ();
		Assert.Equal (GameManager.GameState.game, GameManager.instance.gameState);
		Assert.False (MultiGameManager.instance != null && MultiGameManager.instance.gameObject.activeInHierarchy);
	}

	[Fact]
	public void LevelsFourAndSevenUnlockSurvivalAndTimeAttack () {
		Host.Load ();
		Engine.Run (0.5f);
		ModeSelector modes = Host.Find<ModeSelector> ();
		// The three arrays are read side by side: level 3 locks both modes, 4 and 6 open survival
		// only, and 7 opens time attack too, so each threshold is checked just below and at its
		// value.
		int[] levels = { 3, 4, 6, 7 };
		bool[] survival = { false, true, true, true };
		bool[] timeAttack = { false, false, false, true };
		for (int i = 0; i < levels.Length; i++) {
			// PlayerLevel goes straight into PlayerPrefs with no relaunch, so SelectMode is
			// expected to read the level when it is called.
			PlayerPrefs.SetInt ("PlayerLevel", levels [i]);
			modes.SelectMode (1);
			Assert.Equal (survival [i], modes.canPlay);
			modes.SelectMode (2);
			Assert.Equal (timeAttack [i], modes.canPlay);
			Assert.Equal (timeAttack [i] ? "Time Attack" : "Unlocks at level 7", modes.timeattackModeUnlockText.text);
			Assert.Equal (!timeAttack [i], modes.timeAttackLock.activeSelf);
		}
		Assert.False (modes.levelGo.activeSelf);
	}

	[Fact]
	public void SettingsKeepTheSchemeAndSwitchTheControls () {
		Host.Load ();
		Engine.Run (0.5f);
		Settings settings = Settings.instance;
		Assert.Equal ("Controls", settings.controlText.text);
		// Three presses from the fresh scheme 0 must leave scheme 1 after the relaunch, as a
		// two-way toggle gives: 0, 1, 0, 1.
		settings.Controls ();
		settings.Controls ();
		settings.Controls ();
		Host.Restart ();
		Engine.Run (0.5f);
		settings = Settings.instance;
		Assert.Equal (1, settings.controllerIndex);
		Assert.Same (settings.controlSprite [1], settings.controlButtonimage.sprite);
		Assert.False (Controller2Manager.instance.controller2.activeSelf);

		// In play, scheme 1 shows the second controller and hides the first; one more press swaps
		// them after a short run.
		MainMenuGUI.instance.OnPlayButtonClick ();
		Engine.Run (0.1f);
		Assert.True (Controller2Manager.instance.controller2.activeSelf);
		Assert.False (Controller.instance.controller.activeSelf);
		settings.Controls ();
		Engine.Run (0.1f);
		Assert.False (Controller2Manager.instance.controller2.activeSelf);
		Assert.True (Controller.instance.controller.activeSelf);

		// Sound off must both mute the listener and save "false"; the mute must survive a relaunch
		// before the next press restores volume 1 and "true".
		settings.Sound ();
		Assert.Equal (0f, AudioListener.volume);
		Assert.Equal ("false", PlayerPrefs.GetString ("SoundStatus"));
		Assert.Same (settings.soundSprite [0], settings.soundButtonimage.sprite);
		Host.Restart ();
		Engine.Run (0.5f);
		settings = Settings.instance;
		Assert.Equal (0f, AudioListener.volume);
		settings.Sound ();
		Assert.Equal (1f, AudioListener.volume);
		Assert.Equal ("true", PlayerPrefs.GetString ("SoundStatus"));

		settings.settingsGUI.SetActive (true);
		settings.Home ();
		Assert.False (settings.settingsGUI.activeSelf);
		// Page 2 is switched on first so the test can see Tutorial reset to the first page.
		TutorialGUI.instance.pages [2].SetActive (true);
		settings.Tutorial ();
		Assert.True (GUIManager.instance.tutorialGUI.activeSelf);
		Assert.True (TutorialGUI.instance.pages [0].activeSelf);
		Assert.False (TutorialGUI.instance.pages [2].activeSelf);
	}

	[Fact]
	public void DailyRewardDayThreeGivesThreeHundredCoins () {
		Host.Load ();
		Engine.Run (0.1f);
		// Claimed day 3 25 hours ago: past the 24-hour wait and inside the 48-hour window, so day
		// 3 is offered and its pulsating marker is index 2, counted from zero.
		Relaunch (s => { s.rewardNo = 3; s.rewardClaimed = true; s.dailyRewardTime = HoursAgo (25); });
		Engine.Run (0.1f);
		DailyRewards rewards = Host.Find<DailyRewards> ();
		Assert.True (rewards.dailyRewardGo.activeSelf);
		Assert.True (rewards.pulsateGameObjs [2].enabled);
		rewards.OnClickClaim ();
		Assert.Equal (300, PlayerPrefs.GetInt ("SPECIALPOINTS"));
		Assert.Equal ("300", MainMenuGUI.instance.specialPointsText.text);
		Assert.Equal ("300 coins rewarded", rewards.rewardText.text);
		// The claim is kept at once, so leaving during the reward display can't claim it again.
		Engine.Run (0.5f);
		Assert.Equal (4, Host.State.rewardNo);
		Assert.True (Host.State.rewardClaimed);
		Engine.Run (1.6f);
		Assert.False (rewards.dailyRewardGo.activeSelf);
	}

	[Fact]
	public void DailyRewardWaitsADayRestartsAfterTwoAndSkipsVip () {
		Host.Load ();
		Engine.Run (0.1f);
		// Claimed an hour ago: nothing until 24 h have passed.
		Relaunch (s => { s.rewardNo = 2; s.rewardClaimed = true; s.dailyRewardTime = HoursAgo (1); });
		Engine.Run (0.1f);
		Assert.False (Host.Find<DailyRewards> ().dailyRewardGo.activeSelf);
		// More than 48 h: the streak starts again at day 1.
		Relaunch (s => { s.rewardNo = 4; s.rewardClaimed = true; s.dailyRewardTime = HoursAgo (49); });
		Engine.Run (0.1f);
		Assert.Equal (1, Host.State.rewardNo);
		Assert.True (Host.Find<DailyRewards> ().dailyRewardGo.activeSelf);
		// VIP never sees it.
		Relaunch (s => { s.isVIPSub = true; s.rewardClaimed = true; s.dailyRewardTime = HoursAgo (25); });
		Engine.Run (0.1f);
		Assert.False (Host.Find<DailyRewards> ().dailyRewardGo.activeSelf);
	}

	[Fact]
	public void DayFiveUnlocksTheFirstLockedPlaneForGood () {
		Host.Load ();
		Engine.Run (0.1f);
		// Only rewardNo changes, so rewardClaimed keeps its fresh value; the day 5 claim must pay
		// no coins, wrap the streak to 1, and after a relaunch leave shop item 1 unlocked while
		// item 2 stays locked.
		Relaunch (s => s.rewardNo = 5);
		Engine.Run (0.1f);
		DailyRewards rewards = Host.Find<DailyRewards> ();
		Assert.True (rewards.day5Rewards [1].activeSelf);
		rewards.OnClickClaim ();
		Engine.Run (2.1f);
		Assert.Equal (1, Host.State.rewardNo);
		Assert.Equal (0, PlayerPrefs.GetInt ("SPECIALPOINTS"));
		Host.Restart ();
		Engine.Run (0.1f);
		Assert.True (ShopHandler.instance.shopItems [1].unlocked);
		Assert.False (ShopHandler.instance.shopItems [2].unlocked);
	}

	[Fact]
	public void TrialPlaneAdStartsATrialAndUsePutsThePlaneInUse () {
		Host.Load ();
		Engine.Run (1.1f);
		TrialPlane trial = TrialPlane.instance;
		trial.OnClickTrialPlane ();
		trial.OnClickWatchAd ();
		Assert.True (Host.State.isTrial);
		Assert.True (Host.State.planeTried);
		Assert.Equal (0, Host.State.rewardAdId);
		Engine.Frame ();
		Assert.True (trial.useButton.activeSelf);
		// The timer is read a frame after the ad, so the pattern accepts the full 10 minutes or up
		// to ten seconds less.
		Assert.Matches ("^(10 min 00|09 min 5[0-9]) sec$", trial.panelTimerText.text);

		trial.OnClickUsePlane ();
		Assert.Same (trial.todayShopItem, ShopHandler.instance.shopItemToUse);
		Assert.Equal (GameManager.GameState.game, GameManager.instance.gameState);
		Assert.False (trial.menuUI.activeSelf);
	}

	[Fact]
	public void TrialOncePerRotationAndExpiresOutsidePlayOnly () {
		Host.Load ();
		Engine.Run (1.1f);
		TrialPlane trial = TrialPlane.instance;
		trial.OnClickWatchAd ();
		// A second ad in the same rotation gives nothing.
		Host.State.isTrial = false;
		// isTrial is cleared by hand so only a new grant could set it again; planeTried from the
		// first ad is left as it is.
		trial.OnClickWatchAd ();
		Assert.False (Host.State.isTrial);

		// A trytime 11 minutes back is past the 10-minute trial, and the game state is set before
		// any frame runs: during play the trial must survive, and one menu frame must end it, put
		// the F-16 back in use and clear the VIP and shield choices.
		Relaunch (s => { s.isTrial = true; s.trytime = (ulong)DateTime.Now.AddMinutes (-11).Ticks; s.vipPlaneSelected = 2; s.shieldPlaneSelected = true; });
		GameManager.instance.gameState = GameManager.GameState.game;
		Engine.Run (1.1f);
		ShopHandler.instance.SetShopItemToUse (ShopHandler.instance.shopItems [1]);
		Assert.True (Host.State.isTrial);
		GameManager.instance.gameState = GameManager.GameState.menu;
		Engine.Frame ();
		Assert.False (Host.State.isTrial);
		Assert.Equal ("F-16", ShopHandler.instance.shopItemToUse.name);
		Assert.Equal (0, Host.State.vipPlaneSelected);
		Assert.False (Host.State.shieldPlaneSelected);
	}

	[Fact]
	public void JetTrialRunsItsWindowAndEndsForGood () {
		Host.Load ();
		Engine.Run (1.1f);
		USJetFreeTrial jet = USJetFreeTrial.instance;
		Assert.True (jet.trialPlaneGo.activeSelf);
		// A fresh save starts the 24-hour jet window, so the menu timer reads 24:00:00 or a few
		// seconds less.
		Assert.Matches ("^(24:00:00|23:59:[0-9][0-9])$", jet.MenuTimerText.text);
		jet.OnClickUSJetTrialPlane ();
		jet.OnClickWatchAd ();
		Engine.Frame ();
		Assert.True (jet.useButton.activeSelf);
		jet.OnClickUsePlane ();
		Assert.Equal ("US-Jet", ShopHandler.instance.shopItemToUse.name);

		// A start 25.5 hours back is past the 24-hour window, so this launch must end the trial
		// for good and restore the F-16, and a further launch must keep the offer hidden.
		Relaunch (s => s.gameStartTimeUSJet = HoursAgo (25.5));
		Engine.Run (1.1f);
		Assert.True (Host.State.USJetTrialOver);
		Assert.False (Host.State.isUSJetTrial);
		Assert.Equal ("F-16", ShopHandler.instance.shopItemToUse.name);
		Host.Restart ();
		Engine.Run (1.1f);
		Assert.False (USJetFreeTrial.instance.trialPlaneGo.activeSelf);
	}

	[Fact]
	public void FestivalTrialOpensByClickAndItsAdShowsUse () {
		Host.Load ();
		Engine.Run (0.2f);
		DiwaliTrail festival = DiwaliTrail.instance;
		// The expected opening state follows today's short date string, which depends on the
		// current culture, so the assertion holds on listed and other days alike; the click then
		// opens the panel either way.
		bool listedDay = DateTime.Now.ToShortDateString () == "10/31/2018" || DateTime.Now.ToShortDateString ().StartsWith ("11/") && DateTime.Now.ToShortDateString ().EndsWith ("/2018");
		Assert.Equal (listedDay, festival.trialPanel.activeSelf);
		festival.OnClickTrialPlane ();
		Assert.True (festival.trialPanel.activeSelf);
		// useButton is switched off first so its state afterwards proves the finished ad switched
		// it on.
		festival.useButton.SetActive (false);
		festival.OnClickWatchAd ();
		Assert.True (festival.useButton.activeSelf);
		Assert.Equal (0, Host.State.rewardAdId);
		festival.OnClickUsePlane ();
		Assert.Equal ("Diwali-Jet", ShopHandler.instance.shopItemToUse.name);
		Assert.False (festival.trialPanel.activeSelf);
	}

	[Fact]
	public void OnlyAFinishedAdRewardsAndOnlyTheOfferThatAsked () {
		Host.Load ();
		Engine.Run (1.1f);
		// Host.Restart set a finished result; a skipped ad on one offer and a failed ad on the
		// other must grant neither trial, and the later finished ad must grant only the offer that
		// showed it.
		Advertisement.nextResult = ShowResult.Skipped;
		TrialPlane.instance.OnClickWatchAd ();
		Advertisement.nextResult = ShowResult.Failed;
		USJetFreeTrial.instance.OnClickWatchAd ();
		Assert.False (Host.State.isTrial);
		Assert.False (Host.State.isUSJetTrial);
		Advertisement.nextResult = ShowResult.Finished;
		USJetFreeTrial.instance.OnClickWatchAd ();
		Assert.True (Host.State.isUSJetTrial);
		Assert.False (Host.State.isTrial);
	}

	[Fact]
	public void SpecialOfferShowsThePackAndTheStoreAnswersUnpaid () {
		Host.Load ();
		Engine.Run (0.1f);
		SpecialOffer offer = SpecialOffer.instance;
		Assert.True (offer.initialized);
		// The offer button is expected only on Tuesdays and Saturdays by the local clock.
		bool offerDay = DateTime.Now.DayOfWeek == DayOfWeek.Tuesday || DateTime.Now.DayOfWeek == DayOfWeek.Saturday;
		Assert.Equal (offerDay, offer.offerButton.activeSelf);
		offer.OnClickSpecialOfferButton ();
		Assert.True (offer.shopItemPanel.activeSelf);
		Assert.Contains (offer.shopPriceText.text, new[] { "Get it for $4.99", "Get it for $9.99" });
		// With paysForTests false the store must record the coins_pack_5 purchase while coins stay
		// at 0; with it true the same click must add 50000.
		offer.OnClickGetSpecialOffer ();
		Assert.Equal ("coins_pack_5", UnityEngine.Purchasing.Store.purchases.Last ());
		Assert.Equal (0, PlayerPrefs.GetInt ("SPECIALPOINTS"));
		UnityEngine.Purchasing.Store.paysForTests = true;
		offer.OnClickGetSpecialOffer ();
		Assert.Equal (50000, PlayerPrefs.GetInt ("SPECIALPOINTS"));
		offer.OnClickHome ();
		Assert.False (offer.shopItemPanel.activeSelf);
	}

	[Fact]
	public void PromoBannerOfferOnlyWithTheStoreAndButtonsPlayTheirMode () {
		// Seeding UnityEngine.Random with 1 makes the 30 banner draws repeat from run to run; each
		// reactivation must show exactly one banner, and the offer banner at index 0 at least
		// once.
		UnityEngine.Random.source = new System.Random (1);
		Host.Load ();
		Engine.Run (0.1f);
		PromoBanners promo = Host.Find<PromoBanners> ();
		int offerShown = 0;
		for (int i = 0; i < 30; i++) {
			promo.gameObject.SetActive (false);
			promo.gameObject.SetActive (true);
			Engine.Frame ();
			Assert.Equal (1, promo.banners.Count (b => b.activeSelf));
			offerShown += promo.banners [0].activeSelf ? 1 : 0;
		}
		Assert.True (offerShown > 0);
		// Once the offer counts as not initialized, no reactivation may show the offer banner.
		SpecialOffer.instance.initialized = false;
		for (int i = 0; i < 30; i++) {
			promo.gameObject.SetActive (false);
			promo.gameObject.SetActive (true);
			Engine.Frame ();
			Assert.False (promo.banners [0].activeSelf);
		}

		// The tournament button must scroll to page 2 and open the tournament pregame in
		// tournament mode.
		promo.OnClickTournament ();
		Assert.Equal (2, promo.snapScroll._currentPage);
		Assert.True (GUIManager.instance.tournamentPregame.gameObject.activeSelf);
		Assert.Equal (GameMode.tournament, ModeSelector.instance.gameMode);
		GUIManager.instance.ShowMainMenuGUI ();
		promo.OnClickMultiplayer ();
		Assert.True (GUIManager.instance.multiPregame.gameObject.activeSelf);
		// Back on the menu, the mode list has scrolled to the multiplayer page.
		GUIManager.instance.ShowMainMenuGUI ();
		Engine.Run (0.5f);
		Assert.Equal (-600f, promo.snapScroll.content.anchoredPosition.x);
	}

	[Fact]
	public void PlaneTabsLockVipPlanesWithoutASubscription () {
		Host.Load ();
		Engine.Run (0.6f);
		PlanesSelectorMenu menu = PlanesSelectorMenu.instance;
		// Without VIP the play button must be hidden and every lock shown.
		Assert.False (menu.playButton.activeSelf);
		Assert.True (menu.lockGo.All (l => l.activeSelf));
		// Opening the VIP tab on page 2 must select VIP plane 3 with a booster; the plain planes
		// tab then clears the VIP choice back to 0.
		menu.snapScroll._currentPage = 2;
		menu.OnClickPlanesVip ();
		Assert.True (menu.planesVip.activeSelf);
		Assert.False (menu.planes [0].activeSelf);
		Assert.Equal (3, Host.State.vipPlaneSelected);
		Assert.True (Host.State.boosterPlaneSelected);
		menu.OnClickPlanes ();
		Assert.Equal (0, Host.State.vipPlaneSelected);
		Assert.False (menu.planesVip.activeSelf);

		Relaunch (s => s.isVIPSub = true);
		Engine.Run (0.6f);
		Assert.True (PlanesSelectorMenu.instance.playButton.activeSelf);
		Assert.False (PlanesSelectorMenu.instance.lockGo [0].activeSelf);
	}

	[Fact]
	public void HouseAdOpensItsGameUnlessAdsAreOff () {
		Host.Load ();
		Engine.Run (0.1f);
		GameAd ad = GameAd.instance;
		ad.OnClickGameAd ();
		// id picks both the link that opens and the sprite shown, so the expectation follows the
		// same id.
		Assert.Equal (ad.id == 0 ? ad.galaxyRunUrl : ad.propelmanUrl, Application.openedUrls.Last ());
		Assert.Same (ad.adSprites [ad.id], ad.adImage.sprite);
		Assert.True (ad.adImage.gameObject.activeSelf);

		// AdsDisabled is set before Host.Restart, which keeps PlayerPrefs, so the new launch
		// starts with ads off: the click must record no link and show no image.
		PlayerPrefs.SetString ("AdsDisabled", "true");
		Host.Restart ();
		Engine.Run (0.1f);
		GameAd.instance.OnClickGameAd ();
		Assert.Null (Application.openedUrls.Last ());
		Assert.False (GameAd.instance.adImage.gameObject.activeSelf);
	}
}
