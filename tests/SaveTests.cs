/*
 * Checks that the scene runs without exceptions and that settings, the chosen shop item and the
 * flare count, written to the "save" key in PlayerPrefs, come back after Host.Restart.
 */
using UnityEngine;
using Xunit;

public class SaveTests {
	[Fact]
	public void SceneRunsFiveSecondsWithoutAnException () {
		Host.Load ();
		Engine.Run (5f);
		Assert.Empty (Engine.exceptions);
		Assert.Equal ("Career", Host.Find<ModeSelector> ().careerModeTagText.text);
	}

	[Fact]
	public void SaveSurvivesRestartAndKeyDDeletesIt () {
		Host.Load ();
		Engine.Run (0.5f);
		Host.Find<Settings> ().OnClickOverlay ();
		ShopHandler.instance.SetShopItemToUse (ShopHandler.instance.shopItems [2]);
		PlayerPrefs.SetInt ("fcount", 3);
		Engine.Frame ();
		// The save is text with a tag per field, so a tag check is enough to see the overlay
		// setting stored.
		Assert.Contains ("<overlay>true</overlay>", PlayerPrefs.GetString ("save"));

		Host.Restart ();
		Engine.Run (0.5f);
		Assert.True (Host.State.overlay);
		// The "fcount" value comes back as the state's flareCount.
		Assert.Equal (3, Host.State.flareCount);
		Assert.Equal ("UFO", ShopHandler.instance.shopItemToUse.name);
		Assert.True (Host.Find<Settings> ().overlayObj.activeSelf);

		// Outside scene 1, and away from the menu's offers, nothing writes the save back.
		UnityEngine.SceneManagement.SceneManager.activeBuildIndex = 2;
		GUIManager.instance.ShowTutorialGUI ();
		// Pressing D here removes the "save" key, while the loaded state keeps the overlay
		// setting.
		Input.keysDown.Add (KeyCode.D);
		Engine.Frame ();
		Assert.False (PlayerPrefs.HasKey ("save"));
		Assert.True (Host.State.overlay);
	}
}
