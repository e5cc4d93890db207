/*
 * Plays rounds in the loaded scene by feeding touches, pointer events and collider triggers, then
 * checks the plane's yaw, pickups, bullet speed and how popups and effects change over time.
 * StartRound writes controllerIndex to PlayerPrefs before the scene's first frames and to
 * Settings.instance afterwards, then presses play. Yaw reads GameScene.plane's local y angle.
 * Tests that change Time.unscaledDeltaTime put it back to 0.02.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests {
	/// <summary>A career round with that control scheme.</summary>
	static void StartRound (int controllerIndex) {
		Host.Load ();
		PlayerPrefs.SetInt ("controllerIndex", controllerIndex);
		Engine.Run (0.1f);
		Settings.instance.controllerIndex = controllerIndex;
		MainMenuGUI.instance.OnPlayButtonClick ();
		Engine.Run (0.04f);
	}

	static float Yaw () { return GameScene.plane.transform.localEulerAngles.y; }

	[Fact]
	public void TouchHalvesTurnThePlaneOnlyDuringPlay () {
		StartRound (1);
		// Scheme 1 shows the touch controls and hides the hold buttons.
		Assert.True (Controller2Manager.instance.controller2.activeSelf);
		Assert.False (Controller.instance.controller.activeSelf);
		Input.touches.Add (new Touch { position = new Vector2 (900f, 0f) });
		Engine.Run (1f);
		// A touch on the right half turns the plane at 80 degrees a second, so 80 after 1 s; the
		// left half turns it back at the same rate, 80 - 40 = 40 after 0.5 s.
		Assert.Equal (80f, Yaw (), 2);
		Input.touches [0] = new Touch { position = new Vector2 (100f, 0f) };
		Engine.Run (0.5f);
		Assert.Equal (40f, Yaw (), 2);

		// The exact midline and a paused game turn nothing.
		Input.touches [0] = new Touch { position = new Vector2 (540f, 0f) };
		Engine.Run (0.5f);
		Assert.Equal (40f, Yaw (), 2);
		Input.touches [0] = new Touch { position = new Vector2 (900f, 0f) };
		GUIManager.instance.pauseGUI.gameObject.SetActive (true);
		Engine.Run (0.5f);
		Assert.Equal (40f, Yaw (), 2);

		// Outside play the scheme is hidden and the plane's rotation goes back to zero.
		GUIManager.instance.ShowMainMenuGUI ();
		GameManager.instance.gameState = GameManager.GameState.menu;
		Engine.Frame ();
		Assert.False (Controller2Manager.instance.controller2.activeSelf);
		// The yaw check needs one frame in the menu state for the reset to happen.
		Assert.Equal (0f, Yaw ());
		Input.touches.Clear ();
	}

	[Fact]
	public void HoldButtonsTurnWhileHeldAndTheManagerGoesWithThePlane () {
		StartRound (0);
		Assert.True (Controller.instance.controller.activeSelf);
		Assert.False (Controller2Manager.instance.controller2.activeSelf);
		// The first child of the hold-button panel is the left button, which turns at -80 degrees
		// a second.
		Controller22 left = Controller.instance.controller.transform.Cast<Transform> ().First ().GetComponent<Controller22> ();
		left.OnPointerDown (null);
		Engine.Run (0.5f);
		Assert.Equal (-40f, Yaw (), 2);
		left.OnPointerUp (null);
		Engine.Run (0.5f);
		// Releasing stops the turn, so the yaw holds at -40.
		Assert.Equal (-40f, Yaw (), 2);
		// Twice the frame rate turns at the same speed.
		Time.unscaledDeltaTime = 0.01f;
		left.OnPointerDown (null);
		Engine.Run (0.5f);
		left.OnPointerUp (null);
		Time.unscaledDeltaTime = 0.02f;
		Assert.Equal (-80f, Yaw (), 2);

		Object.Destroy (GameScene.plane);
		Engine.Frame ();
		Engine.Frame ();
		// Two frames after the plane is destroyed, the controller manager is gone too.
		Assert.True (Controller2Manager.instance == null);
	}

	[Fact]
	public void FlarePickupDeploysAFlareAndCountsAPowerInMissionMode () {
		Host.Load ();
		Engine.Frame ();
		GameObject pickup = Host.Find<AutoFlares> ().gameObject;
		// Something not tagged Player does nothing.
		Engine.Trigger (pickup, Host.Find<MovePlayerBullets> ().gameObject.AddComponent<Collider> ());
		Engine.Frame ();
		Assert.True (pickup != null);

		ModeSelector.instance.SelectMode ((int)GameMode.MissionMode);
		Engine.Trigger (pickup, GameScene.plane.GetComponent<Collider> ());
		// In mission mode the pickup uses its flare at once: the count stays 0 while the flares
		// object is on, and the pickup counts as one collected power.
		Assert.Equal (0, PlayerManager.instance.flaresCount);
		Assert.True (PlayerManager.instance.flares.activeSelf);
		Assert.Empty (FollowIcons.instance.bonusTargets);
		Assert.Equal (1, SoundsManager.instance.perfectLandingSound.playCount);
		Assert.Equal (1, MissionManager.instance.powersCollected);
		Engine.Frame ();
		// The pickup object is removed one frame after the trigger.
		Assert.True (pickup == null);
	}

	[Fact]
	public void BulletFliesAlongItsForwardAxis () {
		Host.Load ();
		Host.Find<MovePlayerBullets> ().transform.localEulerAngles = new Vector3 (0f, 90f, 0f);
		Engine.Frame ();
		Vector3 velocity = Host.Find<MovePlayerBullets> ().GetComponent<Rigidbody> ().velocity;
		// At a yaw of 90 degrees, forward is +x, so all of the 40 speed is on x and none on z.
		Assert.Equal (40f, velocity.x, 3);
		Assert.Equal (0f, velocity.z, 3);
	}

	[Fact]
	public void ScoreAndTimePopupsFadeAway () {
		Online.StartMatch ();
		PlusScoreText score = MultiGameManager.instance.playerPlusScoreText;
		score.Show ("25", true);
		Assert.Equal ("+25", score.text.text);
		Assert.Equal (1f, score.text.color.g);
		Engine.Run (0.75f);
		// Half faded after 0.75 s, so the score popup fades out over 1.5 s and is disabled by 1.55
		// s.
		Assert.Equal (0.5f, score.text.color.a, 1);
		Engine.Run (0.8f);
		Assert.False (score.text.enabled);

		PlusTimerText timer = PlusTimerText.instance;
		timer.Show ("10");
		UnityEngine.UI.Text text = timer.GetComponent<UnityEngine.UI.Text> ();
		Assert.Equal ("+10", text.text);
		Engine.Run (0.9f);
		// The timer popup stays fully opaque for at least 0.9 s, is half faded at 1.5 s and is
		// disabled by 2.1 s.
		Assert.Equal (1f, text.color.a);
		Engine.Run (0.6f);
		Assert.Equal (0.5f, text.color.a, 1);
		Engine.Run (0.6f);
		Assert.False (text.enabled);
	}

	[Fact]
	public void EffectsMoveFrameByFrame () {
		Host.Load ();
		Transform levelled = Host.Find<GameObjTransform> ().transform;
		Engine.Run (0.2f);
		// The rotator turns 100 degrees a second, 20 after 0.2 s.
		Assert.Equal (20f, Host.Find<Rotator> ().transform.localEulerAngles.y, 3);
		Assert.Equal (0f, levelled.localPosition.y);
		Assert.Equal (2f, levelled.localPosition.z);
		Assert.Equal (1.1f, Host.Find<PulsateGameObj> ().gameObj.transform.localScale.x, 3);
		Shine shine = Host.Find<Shine> ();
		Assert.Equal (0.5f, shine.shineImg.color.a);
		Assert.Equal (1.1f, shine.shineImg.transform.localPosition.x, 2);
		Engine.Run (0.6f);
		// The shine is half faded after 0.2 s and fully faded by 0.8 s.
		Assert.Equal (0f, shine.shineImg.color.a);
	}
}
