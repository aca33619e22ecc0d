/*
 * Runs a player made with new Player through light drain, crystal and light source pickups, spike
 * damage, respawn, game over, a virtual joystick, the light switch, special abilities, pausing and
 * random blinking. The assertions check health values, transforms, animation state and UI objects.
 * The Joystick class and BuildAbilities wire up the scene objects that the movement and ability
 * scripts read, and Angle turns a forward vector into a yaw for the turning checks. Health is
 * traced over time: with the light on it falls by 0.5 a second, and tests use CancelInvoke,
 * FreezeMovement or Time.timeScale to hold other effects still.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : Scene
{
	[Fact]
	public void LightDrainsAndCrystalsLightsAndHazardsChangeIt ()
	{
		Player player = new Player ();
		GameObject crystal = Obj ("Crystal");
		Add<Collider> (crystal);
		HealthLight crystalLight = Add<HealthLight> (crystal);
		crystalLight.isCrystal = true;
		crystalLight.WarperPrefab = Prefab ("Warper");
		GameObject source = Obj ("LightSource");
		Add<Collider> (source);
		Add<HealthLight> (source).isLight = true;
		GameObject spikes = Obj ("Spikes");
		Add<Collider> (spikes);
		HurtOnHitting hurt = Add<HurtOnHitting> (spikes);
		hurt.DamageToCause = 10;
		hurt.PausedDamage = 0.5f;

		// With no contacts, health falls from 100 to 99.5 in just over a second, and the health
		// bar's y scale follows at 0.995.
		Engine.Run (1.01f);
		Assert.Equal (99.5f, player.Health.CurHealth, 3);
		Assert.Equal (0.995f, player.Health.HealthBar.transform.localScale.y, 3);

		// From 50, touching the crystal adds 20 to reach 70, destroys the crystal and spawns its
		// Warper prefab. A second contact with the destroyed crystal changes nothing.
		player.Health.CurHealth = 50;
		Engine.Contact (player.Root, crystal, "OnTriggerEnter");
		Engine.Step ();
		Assert.Equal (70f, player.Health.CurHealth, 1);
		Assert.True (crystal == null);
		Assert.NotNull (GameObject.Find ("Warper(Clone)"));
		Engine.Contact (player.Root, crystal, "OnTriggerEnter");
		Assert.Equal (70f, player.Health.CurHealth, 1);

		// Inside the light source, health goes from 70 to 72.5 over a second and the charger
		// particles emit. After leaving, the drain takes health to 72 and emission stops.
		Engine.Contact (player.Root, source, "OnTriggerEnter");
		Engine.Run (1);
		Assert.Equal (72.5f, player.Health.CurHealth, 1);
		Assert.True (GameObject.FindWithTag ("PlayerLightCharger").GetComponent<ParticleSystem> ().enableEmission);
		Engine.Contact (player.Root, source, "OnTriggerExit");
		Engine.Run (1);
		Assert.Equal (72f, player.Health.CurHealth, 1);
		Assert.False (GameObject.FindWithTag ("PlayerLightCharger").GetComponent<ParticleSystem> ().enableEmission);

		// After CancelInvoke, 45 stay contacts with spikes dealing 10 with a 0.5 pause take health
		// from 60 to 40, so only two hits land across those steps.
		player.Health.CurHealth = 60;
		player.Health.CancelInvoke ();
		for (int i = 0; i < 45; i++) {
			Engine.Contact (player.Root, spikes, "OnCollisionStay");
			Engine.Step ();
		}
		Assert.Equal (40f, player.Health.CurHealth, 1);
	}

	[Fact]
	public void AtNoLightThePlayerComesBackAtTheLastLightSource ()
	{
		Player player = new Player ();
		GameObject source = Obj ("LightSource");
		source.transform.position = new Vector3 (4, 2, 0);
		Add<Collider> (source);
		Add<HealthLight> (source).isLight = true;
		Engine.Step ();
		// The player touches and leaves the source at (4,2,0) and is then moved to x 20, so a
		// return to the source shows up as a change in position.
		Engine.Contact (player.Root, source, "OnTriggerEnter");
		Engine.Contact (player.Root, source, "OnTriggerExit");
		player.Root.transform.position = new Vector3 (20, 0, 0);

		// Health just above zero runs out within 0.3 s, freezing movement and raising
		// RestorePoint. When RestorePoint clears, the fader is nearly opaque, the player is back
		// at the source with 100 health and the body renderer is off.
		player.Health.CurHealth = 0.05f;
		Engine.Run (0.3f);
		Assert.True (player.Health.FreezeMovement);
		Assert.True (player.Health.RestorePoint);
		RunUntil (() => !player.Health.RestorePoint, 3);
		Assert.True (player.Fader.color.a > 0.9f);
		Assert.Equal (new Vector3 (4, 2, 0), player.Root.transform.position);
		Assert.Equal (100f, player.Health.CurHealth, 0);
		Assert.False (player.Body.GetComponent<Renderer> ().enabled);
		// After 2.6 s more, the body shows again, movement is free, the fader has cleared and no
		// game over image is shown.
		Engine.Run (2.6f);
		Assert.True (player.Body.GetComponent<Renderer> ().enabled);
		Assert.False (player.Health.FreezeMovement);
		Assert.True (player.Fader.color.a < 0.1f);
		Assert.False (player.Health.GameOverImage.activeSelf);
	}

	[Fact]
	public void AtNoLightWithoutACheckpointTheGameIsOver ()
	{
		Player player = new Player ();
		Engine.Step ();
		// With no source touched, running out of health sets GameOverNow within 3 s and shows a
		// quote and its author, each starting with a fixed mark. The scene name is still empty 6.9
		// s later and is MainMenu by 7.1 s.
		player.Health.CurHealth = 0.05f;
		RunUntil (() => player.Health.GameOverNow, 3);
		Assert.True (player.Health.GameOverImage.activeSelf);
		Assert.StartsWith ("\u201c", player.Health.Quote.text);
		Assert.StartsWith ("\u2015 ", player.Health.QuoteBy.text);
		Engine.Run (6.9f);
		Assert.Equal ("", SceneManager.GetActiveScene ().name);
		Engine.Run (0.2f);
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
	}

	/// <summary>
	/// Builds the joystick pieces for a player and points the player's AndroidMovement at the
	/// background with speed 1. The pieces are the light button on a VirtualJoy canvas, a 200 by
	/// 200 background at x 1000 with its pivot on the right edge, a knob and the hide button. With
	/// this layout the tests expect a press at 950,100 to read as 0.5 to the right and 1000,200 as
	/// a full diagonal.
	/// </summary>
	sealed class Joystick
	{
		public VirtualJoystick Stick;
		public LightButtonOp Light;
		public GameObject HideButton = Obj ("HideButton");

		public Joystick (Player player)
		{
			GameObject canvas = Obj ("VirtualJoy");
			Light = Add<LightButtonOp> (canvas);
			Light.BodyLight = Obj ("BodyLight");
			GameObject stick = Obj ("JoystickBackground");
			stick.transform.position = new Vector3 (1000, 0, 0);
			Stick = Add<VirtualJoystick> (stick);
			Stick.VirtualJoy = Add<Canvas> (canvas);
			Stick.HidingButton = HideButton;
			Stick.bgImg = Add<Image> (stick);
			Stick.bgImg.rectTransform.pivot = new Vector2 (1, 0);
			Stick.bgImg.rectTransform.sizeDelta = new Vector2 (200, 200);
			Stick.JoystickImg = Add<Image> (Obj ("Knob"));
			AndroidMovement movement = player.Root.GetComponent<AndroidMovement> ();
			movement.MoveJoystick = stick;
			movement.speed = 1;
		}

		public void Drag (float x, float y)
		{
			Stick.OnDrag (new PointerEventData { position = new Vector2 (x, y) });
		}
	}

	[Fact]
	public void TheJoystickMovesTurnsAndStopsThePlayer ()
	{
		Player player = new Player ();
		Joystick joystick = new Joystick (player);
		AndroidMovement movement = player.Root.GetComponent<AndroidMovement> ();
		Engine.Step ();
		Assert.True (joystick.HideButton.activeSelf);

		// A press at 950,100 gives a direction of 0.5 along x with no stealth and starts movement.
		// At speed 1 the player covers 0.5 in a second, and moving hides the hide button.
		joystick.Stick.OnPointerDown (new PointerEventData { position = new Vector2 (950, 100) });
		Assert.Equal (new Vector3 (0.5f, 0, 0), joystick.Stick.InputDirection);
		Assert.False (joystick.Stick.isStealth);
		Assert.True (movement.isMoving);
		Engine.Run (1);
		Assert.Equal (0.5f, player.Root.transform.position.x, 2);
		Assert.False (joystick.HideButton.activeSelf);

		// Dragging to the corner gives a direction of length 1 with z at 0.707, and the player
		// turns to a yaw of -21.2 degrees as measured by Angle.
		joystick.Drag (1000, 200);
		Assert.Equal (1f, joystick.Stick.InputDirection.magnitude, 3);
		Assert.Equal (0.707f, joystick.Stick.InputDirection.z, 3);
		Assert.Equal (-21.2f, Angle (player.Root.transform.forward), 1);

		float x = player.Root.transform.position.x;
		// Dragging left of centre sets PlayerRotated and stealth, and the player then moves toward
		// smaller x.
		joystick.Drag (850, 100);
		Assert.True (joystick.Stick.PlayerRotated);
		Assert.True (joystick.Stick.isStealth);
		Engine.Run (0.2f);
		Assert.True (player.Root.transform.position.x < x);
		// Held on the left the player keeps moving left; back on the right it moves right again.
		foreach (float side in new float[] { 850, 850, 1000, 1000, 1000 }) {
			x = player.Root.transform.position.x;
			joystick.Drag (side, 100);
			Assert.Equal (side < 1000, joystick.Stick.PlayerRotated);
			Engine.Run (0.2f);
			Assert.Equal (side < 1000, player.Root.transform.position.x < x);
		}

		// Releasing zeroes the direction, stops movement and plays Idle. After 0.2 s the player
		// has not moved, Idle has ended, and CanHide and the hide button are back.
		joystick.Stick.OnPointerUp (new PointerEventData ());
		Assert.Equal (Vector3.zero, joystick.Stick.InputDirection);
		Assert.False (movement.isMoving);
		Assert.True (player.Root.GetComponent<Animation> ().IsPlaying ("Idle"));
		Vector3 stopped = player.Root.transform.position;
		Engine.Run (0.2f);
		Assert.Equal (stopped, player.Root.transform.position);
		Assert.False (player.Root.GetComponent<Animation> ().IsPlaying ("Idle"));
		Assert.True (joystick.Stick.CanHide);
		Assert.True (joystick.HideButton.activeSelf);

		// With the light switched off, a new drag leaves the rotation unchanged.
		joystick.Light.LightButtonFunction ();
		Quaternion aimed = player.Root.transform.rotation;
		joystick.Drag (1000, 0);
		Assert.Equal (aimed, player.Root.transform.rotation);
	}

	[Fact]
	public void AFrozenPlayerDoesNotMoveAndCannotHide ()
	{
		Player player = new Player ();
		Joystick joystick = new Joystick (player);
		Engine.Step ();
		// With FreezeMovement set, a drag leaves the direction at zero, the player at x 0 and the
		// hide button hidden after a second.
		player.Health.FreezeMovement = true;
		joystick.Drag (950, 100);
		Engine.Run (1);
		Assert.Equal (Vector3.zero, joystick.Stick.InputDirection);
		Assert.Equal (0f, player.Root.transform.position.x);
		Assert.False (joystick.HideButton.activeSelf);
	}

	/// <summary>
	/// Gives the yaw in degrees from Atan2 of x over z, so forward along +z gives 0 and along +x
	/// gives 90.
	/// </summary>
	static float Angle (Vector3 forward)
	{
		return (float)(System.Math.Atan2 (forward.x, forward.z) * 180 / System.Math.PI);
	}

	[Fact]
	public void TheLightSwitchHidesTheLightAndStopsTheDrain ()
	{
		Player player = new Player ();
		GameObject canvas = Obj ("VirtualJoy");
		LightButtonOp button = Add<LightButtonOp> (canvas);
		button.BodyLight = Obj ("BodyLight");
		Engine.Step ();

		// Switching the light off hides the body light, plays EyesClose at double speed and stops
		// the drain, so health is unchanged after 2 s. Switching it on plays EyesOpen and the
		// drain of 0.5 a second resumes.
		button.LightButtonFunction ();
		Assert.False (button.isLightOn);
		Assert.False (button.BodyLight.activeSelf);
		Assert.True (player.Root.GetComponent<Animation> ().IsPlaying ("EyesClose"));
		Assert.Equal (2f, player.Root.GetComponent<Animation> () ["EyesClose"].speed);
		float kept = player.Health.CurHealth;
		Engine.Run (2);
		Assert.Equal (kept, player.Health.CurHealth);

		button.LightButtonFunction ();
		Assert.True (button.isLightOn);
		Assert.True (button.BodyLight.activeSelf);
		Assert.True (player.Root.GetComponent<Animation> ().IsPlaying ("EyesOpen"));
		Engine.Run (1.01f);
		Assert.Equal (kept - 0.5f, player.Health.CurHealth, 3);
	}

	/// <summary>
	/// Creates the ability buttons object with an AudioSource, a WarpPortal at (9,1,0), one prefab
	/// per cast effect, an Image object for each indicator and the pause menu object. The
	/// indicators are set by reflection, so each name in the list must match a public field of
	/// SpecialAbilityButtons.
	/// </summary>
	SpecialAbilityButtons BuildAbilities (Player player)
	{
		GameObject buttons = Obj ("AbilityButtons");
		Add<AudioSource> (buttons);
		Obj ("WarpPortal", "WarpPortal").transform.position = new Vector3 (9, 1, 0);
		SpecialAbilityButtons abilities = Add<SpecialAbilityButtons> (buttons);
		abilities.CastEffectGravityPrefab = Prefab ("GravityEffect");
		abilities.CastEffectShockwavePrefab = Prefab ("ShockwaveEffect");
		abilities.CastEffectShieldPrefab = Prefab ("ShieldEffect");
		abilities.CastEffectLightPrefab = Prefab ("LightEffect");
		abilities.CastEffectEchoPlayerPrefab = Prefab ("EchoPlayerEffect");
		abilities.CastEffectEchoGoalPrefab = Prefab ("EchoGoalEffect");
		foreach (string indicator in new[] { "SlowGravityIndicator", "ShockwaveIndicator", "DarkShieldIndicator", "LightBoostIndicator", "EcholocationIndicator" })
			typeof (SpecialAbilityButtons).GetField (indicator).SetValue (abilities, Add<Image> (Obj (indicator)).gameObject);
		abilities.PauseMenuSetup = Obj ("PauseMenuSetup");
		return abilities;
	}

	[Fact]
	public void AbilitiesWorkAndTheirIndicatorsDrain ()
	{
		Player player = new Player ();
		SpecialAbilityButtons abilities = BuildAbilities (player);
		Engine.Step ();
		// Gravity is set to a known vector so that slow gravity can be checked as 1 becoming 0.05.
		Physics.gravity = new Vector3 (1, 0, 0);
		Image gravityBar = abilities.SlowGravityIndicator.GetComponent<Image> ();
		Assert.False (gravityBar.enabled);

		abilities.ButtonSlowGravity ();
		Assert.Equal (new Vector3 (0.05f, 0, 0), Physics.gravity);
		Assert.True (abilities.SlowGravityOn);
		Assert.True (gravityBar.enabled);
		// Each cast parents its effect to the player and keeps the latest effect in StoredEffect,
		// which the shockwave then replaces.
		Assert.Equal (player.Root.transform, abilities.StoredEffect.transform.parent);
		abilities.ButtonShockwave ();
		Assert.Equal ("ShockwaveEffect(Clone)", abilities.StoredEffect.name);
		abilities.ButtonDarkShield ();
		Assert.True (abilities.DarkShieldOn);
		// Light boost adds 15, taking health from 50 to 65.
		player.Health.CurHealth = 50;
		abilities.ButtonLightBoost ();
		Assert.Equal (65f, player.Health.CurHealth, 1);
		abilities.ButtonEcholocation ();

		// The goal echo appears at the portal between 3.9 and 4.1 s, and the gravity bar is about
		// 0.81 full at 3.9 s. By 10.1 s gravity is restored while the shield still holds, and the
		// shield ends by 16.1 s. The gravity bar is empty and off by 26.1 s, and the shockwave
		// indicator turns off by 39.1 s.
		Engine.Run (3.9f);
		Assert.Null (GameObject.Find ("EchoGoalEffect(Clone)"));
		Assert.InRange (gravityBar.fillAmount, 0.8f, 0.82f);
		Engine.Run (0.2f);
		Assert.Equal (new Vector3 (9, 1, 0), GameObject.Find ("EchoGoalEffect(Clone)").transform.position);
		Engine.Run (6);
		Assert.Equal (new Vector3 (1, 0, 0), Physics.gravity);
		Assert.False (abilities.SlowGravityOn);
		Assert.True (abilities.DarkShieldOn);
		Engine.Run (6);
		Assert.False (abilities.DarkShieldOn);
		Engine.Run (10);
		Assert.False (gravityBar.enabled);
		Assert.Equal (0f, gravityBar.fillAmount);
		Assert.True (abilities.ShockwaveIndicator.GetComponent<Image> ().enabled);
		Engine.Run (13);
		Assert.False (abilities.ShockwaveIndicator.GetComponent<Image> ().enabled);
	}

	[Fact]
	public void EcholocationCanIgnoreTheGoal ()
	{
		Player player = new Player ();
		SpecialAbilityButtons abilities = BuildAbilities (player);
		// With ignoreEcho set, no goal echo appears within 5 s, but the echolocation indicator
		// still shows.
		abilities.ignoreEcho = true;
		Engine.Step ();
		abilities.ButtonEcholocation ();
		Engine.Run (5);
		Assert.Null (GameObject.Find ("EchoGoalEffect(Clone)"));
		Assert.True (abilities.EcholocationIndicator.GetComponent<Image> ().enabled);
	}

	[Fact]
	public void PauseFreezesTimeUntilTheGameResumes ()
	{
		Player player = new Player ();
		SpecialAbilityButtons abilities = BuildAbilities (player);
		Engine.Step ();
		abilities.ButtonDarkShield ();
		float health = player.Health.CurHealth;

		// ButtonMainMenu sets the time scale to 0 and shows the pause menu. Over 20 paused seconds
		// the shield, the health and the full shield indicator stay unchanged.
		abilities.ButtonMainMenu ();
		Assert.Equal (0f, Time.timeScale);
		Assert.True (abilities.PauseMenuSetup.activeSelf);
		Engine.Run (20);
		Assert.True (abilities.DarkShieldOn);
		Assert.Equal (health, player.Health.CurHealth);
		Assert.Equal (1f, abilities.DarkShieldIndicator.GetComponent<Image> ().fillAmount);

		// After ReturnToGame the shield ends within 16.1 s of unpaused time.
		abilities.ReturnToGame ();
		Assert.Equal (1f, Time.timeScale);
		Assert.False (abilities.PauseMenuSetup.activeSelf);
		Engine.Run (16.1f);
		Assert.False (abilities.DarkShieldOn);

		// Calling isReturnToMainMenu after pausing loads MainMenu.
		abilities.ButtonMainMenu ();
		abilities.isReturnToMainMenu ();
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void IdleLifeBlinksAgainAndAgain ()
	{
		GameObject npc = Obj ("NPC");
		Animation animation = Clips (npc, "Blink");
		RandomAnimationPlay blink = Add<RandomAnimationPlay> (npc);
		// The first timer falls between RandomMin and RandomMax. Blink does not play 0.05 s before
		// the timer and does play just after it, at speed 2, and a new timer value is set. After
		// the animation is stopped, it plays again once that new timer has passed.
		blink.ifBlinking = true;
		blink.RandomMin = 1;
		blink.RandomMax = 2;
		Engine.Step ();
		float first = blink.Timer;
		Assert.InRange (first, 1, 2);
		Engine.Run (first - 0.05f);
		Assert.False (animation.IsPlaying ("Blink"));
		Engine.Run (0.06f);
		Assert.True (animation.IsPlaying ("Blink"));
		Assert.Equal (2f, animation ["Blink"].speed);
		Assert.NotEqual (first, blink.Timer);
		animation.Stop ();
		Engine.Run (blink.Timer + 0.05f);
		Assert.True (animation.IsPlaying ("Blink"));
	}
}
