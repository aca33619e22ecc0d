/*
 * Tests the level scripts through scenes built with the Scene helpers, asserting on what the
 * player would see. It covers restored saves and ability buttons, the dialogue window and its
 * typed lines, story zones that fire once, portals that save and load a scene, and the multi-step
 * puzzles of levels 2, 4 and 5. Each test builds its objects, steps the engine once so every Start
 * runs, then feeds contacts through Engine.Contact and advances time with Engine.Run or RunUntil.
 * Many waits come in pairs that fall just before and just after the moment a script is expected to
 * act, so a changed delay fails the test.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StoryTests : Scene
{
	/// <summary>
	/// Indexed by level number with the demo at 0, so BuildLevel(n) and the theory's number
	/// argument line up; the InlineData rows cover every index from 0 to 10 once.
	/// </summary>
	static readonly Type[] Levels = {
		typeof (GameScriptLevelDEMO), typeof (GameScriptLevel1), typeof (GameScriptLevel2), typeof (GameScriptLevel3),
		typeof (GameScriptLevel4), typeof (GameScriptLevel5), typeof (GameScriptLevel6), typeof (GameScriptLevel7),
		typeof (GameScriptLevel8), typeof (GameScriptLevel9), typeof (GameScriptLevel10)
	};

	// What each level's scene needs beyond its own fields.
	static MonoBehaviour BuildLevel (int number)
	{
		// Only a Player-tagged object with no components is made here, unlike the Player class, so
		// these level tests run without health or movement scripts.
		Obj ("Player", "Player");
		// Level<T> is a protected static method of Scene, so it is found with NonPublic and Static
		// flags and closed over the level type at run time; the null target suits a static call.
		MonoBehaviour level = (MonoBehaviour)typeof (Scene).GetMethod ("Level", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
			.MakeGenericMethod (Levels [number]).Invoke (null, null);
		// Objects that Fill created as bare GameObjects get the colliders and scripts that the
		// other tests also add to them for the same levels.
		if (level is GameScriptLevel2 two) {
			Add<Collider> (two.WarpDoorSwitch);
			Add<Collider> (two.TriggerComplete);
		}
		// Door gives level 4's secret button a PuzzleWallDoor with its own wall, collider and
		// audio sources.
		if (level is GameScriptLevel4 four)
			Door (four.SecretDoorButton);
		// The LevelStory test for level 5 checks that this component is switched off after Start.
		if (level is GameScriptLevel5 five)
			Add<RandomAnimationPlay> (five.NPCAlive);
		// Level 9 needs colliders on both switches, a CrystalCannon on its button and a
		// PunisherProcessor on the processor.
		if (level is GameScriptLevel9 nine) {
			Add<Collider> (nine.ProcessorSwitchOn);
			Add<Collider> (nine.ButtonCrystalCannon);
			Add<CrystalCannon> (nine.ButtonCrystalCannon);
			Add<AudioSource> (nine.Processor);
			// The processor script is filled like a level script, and its MysteryBox, a bare
			// object from Fill, then gets a Rigidbody.
			Add<Rigidbody> (Fill (Add<PunisherProcessor> (nine.Processor)).MysteryBox);
		}
		// The final boss shakes a fresh Camera object's transform.
		if (level is GameScriptLevel10 ten)
			Add<CameraShake> (ten.FinalBoss).camTransform = Obj ("Camera").transform;
		return level;
	}

	/// <summary>
	/// Reads a public instance field by name; an unknown name makes GetField return null so the
	/// call throws NullReferenceException, and a wrong T throws InvalidCastException.
	/// </summary>
	static T Field<T> (MonoBehaviour level, string name)
	{
		return (T)level.GetType ().GetField (name).GetValue (level);
	}

	/// <summary>
	/// Each character stands for one button in the order of names below, '1' meaning active after
	/// Start; level 4's "11000" means only gravity and shockwave are on, and level 10 expects the
	/// echolocation button off although level 9 shows it.
	/// </summary>
	[Theory]
	[InlineData (0, "00000")]
	[InlineData (1, "00000")]
	[InlineData (2, "10000")]
	[InlineData (3, "10000")]
	[InlineData (4, "11000")]
	[InlineData (5, "11100")]
	[InlineData (6, "11100")]
	[InlineData (7, "11110")]
	[InlineData (8, "11110")]
	[InlineData (9, "11111")]
	[InlineData (10, "11110")]
	public void EachLevelRestoresItsStateAndTypesItsOpeningLines (int number, string buttons)
	{
		// Saved values set before the build; volume 50 must come back as AudioListener.volume 0.5.
		PlayerPrefs.SetFloat ("AudioVolume", 50);
		PlayerPrefs.SetInt ("Evolution", 1);
		// CurrentLevel starts at 5, so the demo (number 0) is seen to leave it alone while every
		// other level writes its own number.
		PlayerPrefs.SetInt ("CurrentLevel", 5);
		PlayerPrefs.SetInt ("EvolveUnit3", 1);
		MonoBehaviour level = BuildLevel (number);
		GameObject[] parts = Field<GameObject[]> (level, "EvolutionParts");
		GameObject window = Field<GameObject> (level, "TextWindow");
		Text text = Field<Text> (level, "DialogueText");
		// One step runs every Start before the restored state is checked.
		Engine.Step ();

		Assert.Equal (0.5f, AudioListener.volume);
		// Each level is expected to set gravity to (1, 0, 0), not a downward pull.
		Assert.Equal (new Vector3 (1, 0, 0), Physics.gravity);
		Assert.Equal (number == 0 ? 5 : number, PlayerPrefs.GetInt ("CurrentLevel"));
		// Levels 0 and 1 count as fresh: they must clear the Evolution and EvolveUnit3 saves and
		// keep part 2 hidden, while later levels show it; part 3 stays hidden on every level.
		bool fresh = number <= 1;
		Assert.Equal (!fresh, parts [2].activeSelf);
		Assert.False (parts [3].activeSelf);
		if (fresh) {
			Assert.Equal (0, PlayerPrefs.GetInt ("Evolution"));
			Assert.Equal (0, PlayerPrefs.GetInt ("EvolveUnit3"));
		}
		// Same order as the characters of buttons.
		string[] names = { "ButtonGravity", "ButtonShockWave", "ButtonDarkShield", "ButtonLightBoost", "ButtonEcholocation" };
		for (int i = 0; i < names.Length; i++)
			Assert.True ((buttons [i] == '1') == Field<GameObject> (level, names [i]).activeSelf, names [i]);

		// The window must stay shut for 3.8 s yet open by 4.1 s (3.8 plus the 0.3 s RunUntil
		// limit), bracketing the opening delay.
		Assert.False (window.activeSelf);
		Engine.Run (3.8f);
		Assert.False (window.activeSelf);
		RunUntil (() => window.activeSelf, 0.3f);
		// After one more step the line is being typed: the text is a prefix of Message with at
		// least one and at most Length - 1 characters.
		Engine.Step ();
		string line = Field<string> (level, "Message");
		Assert.InRange (text.text.Length, 1, line.Length - 1);
		Assert.StartsWith (text.text, line);
		// Two seconds later the whole line has been typed out.
		Engine.Run (2);
		Assert.Equal (line, text.text);
		// The window closes within 10 s and reopens within 2 s; 0.2 s after that, Message already
		// holds a different line.
		RunUntil (() => !window.activeSelf, 10);
		RunUntil (() => window.activeSelf, 2);
		Engine.Run (0.2f);
		Assert.NotEqual (line, Field<string> (level, "Message"));
	}

	[Fact]
	public void AStoryZonePlaysItsEventOnceAndSwitchesOff ()
	{
		GameObject player = Obj ("Player", "Player");
		Add<Collider> (player);
		GameObject rock = Obj ("Rock", "Rock");
		Add<Collider> (rock);
		GameScriptLevel1 level = Level<GameScriptLevel1> ();
		GameObject zone = Zone (level.gameObject, "WellDone");
		Engine.Step ();

		// A collider tagged Rock leaves the zone armed and shows no text.
		Engine.Contact (rock, zone, "OnTriggerEnter");
		Assert.True (zone.GetComponent<Collider> ().enabled);
		Assert.False (level.TextWindow.activeSelf);
		// The player's contact disables the zone's collider and opens the window with the WellDone
		// line.
		Engine.Contact (player, zone, "OnTriggerEnter");
		Assert.False (zone.GetComponent<Collider> ().enabled);
		Assert.True (level.TextWindow.activeSelf);
		Assert.Equal ("Well done Young One.", level.Message);
		// The window closes within 2.1 s and nothing reopens it in the next 3 s.
		Engine.Run (2.1f);
		Assert.False (level.TextWindow.activeSelf);
		Engine.Run (3);
		Assert.False (level.TextWindow.activeSelf);
	}

	[Fact]
	public void TheLevel3CaveInZonePlaysItsHint ()
	{
		GameObject player = Obj ("Player", "Player");
		Add<Collider> (player);
		GameScriptLevel3 level = Level<GameScriptLevel3> ();
		GameObject zone = Zone (level.gameObject, "L3ACaveIn");
		Engine.Step ();
		// The zone's collider is off at once, but the hint only shows within 4.1 s.
		Engine.Contact (player, zone, "OnTriggerEnter");
		Assert.False (zone.GetComponent<Collider> ().enabled);
		// A second line starting with "When this mine was used" follows within 7 more seconds.
		Engine.Run (4.1f);
		Assert.True (level.TextWindow.activeSelf);
		Assert.Equal ("A pile of rocks block your path, you need to find a way to pass though.", level.Message);
		Engine.Run (7);
		Assert.StartsWith ("When this mine was used", level.Message);
	}

	/// <summary>
	/// Wires a portal to the player's canvas and fader, a two-part evolution list and a move
	/// joystick with its hide button, images and canvas; the caller turns on the flag for the
	/// portal kind.
	/// </summary>
	PortalFunction BuildPortal (Player player, GameObject gameScript)
	{
		GameObject portal = Obj ("Portal");
		Add<Collider> (portal);
		Add<AudioSource> (portal);
		PortalFunction function = Add<PortalFunction> (portal);
		function.GameScript = gameScript;
		// As a prefab, the warp effect's spawned copy can be found by the name WarpEffect(Clone).
		function.WarpingLevelEffect = Prefab ("WarpEffect");
		function.EvolutionParts = new[] { Obj ("Part0"), Obj ("Part1") };
		function.CanvasUsed = player.Health.CanvasUsed;
		function.Fader = player.Fader;
		GameObject joystick = Obj ("MoveJoystick");
		function.MoveJoystick = joystick;
		VirtualJoystick stick = Add<VirtualJoystick> (joystick);
		stick.HidingButton = Obj ("HideButton");
		stick.bgImg = Add<Image> (joystick);
		stick.JoystickImg = Add<Image> (Obj ("Knob"));
		stick.VirtualJoy = Add<Canvas> (Obj ("VirtualJoy"));
		return function;
	}

	[Fact]
	public void APortalWarpsThePlayerSavesAndLoadsLevelSelect ()
	{
		// 5 saved plus 3 held by the level gives the 8 expected after the warp.
		PlayerPrefs.SetInt ("PeopleConvinced", 5);
		Player player = new Player ();
		GameScriptLevel2 level = Level<GameScriptLevel2> ();
		Add<Collider> (level.WarpDoorSwitch);
		Add<Collider> (level.TriggerComplete);
		PortalFunction portal = BuildPortal (player, level.gameObject);
		portal.isLevel2to3 = true;
		Engine.Step ();
		// Set after the step, so it replaces whatever Start left.
		level.PeopleConvinced = 3;
		// A non-zero input lets the test see the portal reset it to zero.
		portal.MoveJoystick.GetComponent<VirtualJoystick> ().InputDirection = new Vector3 (1, 0, 0);

		// The contact disables the portal, stops health loss, freezes movement, hides the body,
		// the eyelashes and the first evolution part, and spawns the warp effect.
		Engine.Contact (player.Root, portal.gameObject, "OnTriggerEnter");
		Assert.False (portal.GetComponent<Collider> ().enabled);
		Assert.Equal (0f, player.Health.CurHealthLossRate);
		Assert.True (player.Health.FreezeMovement);
		Assert.False (player.Body.GetComponent<Renderer> ().enabled);
		Assert.False (player.Eyelashes.GetComponent<Renderer> ().enabled);
		Assert.Equal (Vector3.zero, portal.MoveJoystick.GetComponent<VirtualJoystick> ().InputDirection);
		Assert.False (portal.EvolutionParts [0].activeSelf);
		Assert.NotNull (GameObject.Find ("WarpEffect(Clone)"));

		// The fade to black starts between 1.9 and 2.1 s after the contact; the active scene name
		// is still empty, so nothing has loaded yet.
		Engine.Run (1.9f);
		Assert.False (player.Fade.FadeIntoBlack);
		Engine.Run (0.2f);
		Assert.True (player.Fade.FadeIntoBlack);
		Assert.Equal ("", SceneManager.GetActiveScene ().name);
		// LevelSelect loads within 4 more seconds with the fader nearly opaque, and the level 2 to
		// 3 portal saves CurrentLevel 3.
		RunUntil (() => SceneManager.GetActiveScene ().name == "LevelSelect", 4);
		Assert.True (player.Fader.color.a >= 0.95f);
		Assert.Equal (3, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.Equal (8, PlayerPrefs.GetInt ("PeopleConvinced"));
	}

	[Fact]
	public void TheLastPortalWinsAtOnceAndTheDemoPortalEndsTheDemo ()
	{
		// 20 saved plus 2 held by the level gives 22; the win portal loads WinScene during the
		// contact itself, with no fade wait, and saves CurrentLevel 10.
		PlayerPrefs.SetInt ("PeopleConvinced", 20);
		Player player = new Player ();
		GameScriptLevel9 level = (GameScriptLevel9)BuildLevel (9);
		PortalFunction last = BuildPortal (player, level.gameObject);
		last.isLevel10toWin = true;
		Engine.Step ();
		level.PeopleConvinced = 2;
		Engine.Contact (player.Root, last.gameObject, "OnTriggerEnter");
		Assert.Equal ("WinScene", SceneManager.GetActiveScene ().name);
		Assert.Equal (10, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.Equal (22, PlayerPrefs.GetInt ("PeopleConvinced"));
		Engine.Step ();

		// A demo portal whose GameScript is a bare object with no level script reaches DemoEnd
		// within 5 s and leaves the saved count at 22.
		player = new Player ();
		PortalFunction demo = BuildPortal (player, Obj ("GameScript"));
		demo.isDemo = true;
		Engine.Step ();
		Engine.Contact (player.Root, demo.gameObject, "OnTriggerEnter");
		RunUntil (() => SceneManager.GetActiveScene ().name == "DemoEnd", 5);
		Assert.Equal (22, PlayerPrefs.GetInt ("PeopleConvinced"));
	}
}

/// <summary>
/// Ability pods and the puzzles of levels 2, 4 and 5, with each trigger built by hand from a
/// LevelTriggers flag.
/// </summary>
public class LevelStoryTests : Scene
{
	[Fact]
	public void AnAbilityPodUnlocksItsButtonAndLines ()
	{
		GameObject player = Body ("Player", "Player");
		GameScriptLevel3 level = Level<GameScriptLevel3> ();
		GameObject pod = Obj ("ShockwavePod");
		Add<Collider> (pod);
		SpecialAbPod ability = Add<SpecialAbPod> (pod);
		// A pod marked as the shockwave pod unlocks the shockwave button.
		ability.isShockwave = true;
		ability.GameScript = level.gameObject;
		ability.ButtonToUnlock = level.ButtonShockWave;
		ability.SpecialAbUnlockEffectPrefab = Prefab ("UnlockEffect");
		Engine.Step ();
		Assert.False (level.ButtonShockWave.activeSelf);

		// Unity's overloaded == makes a destroyed object equal null, so the pod is compared with
		// == after the step rather than checked with Assert.Null.
		Engine.Contact (player, pod, "OnTriggerEnter");
		Engine.Step ();
		Assert.True (level.ButtonShockWave.activeSelf);
		Assert.True (pod == null);
		Assert.NotNull (GameObject.Find ("UnlockEffect(Clone)"));
		// The unlock line shows within 1.1 s.
		Engine.Run (1.1f);
		Assert.True (level.TextWindow.activeSelf);
		Assert.Equal ("Special Ability Unlocked:  'Shockwave'.", level.Message);
	}

	[Fact]
	public void AShockwaveOnTheLevel4EvolutionPodSwapsTheSecretTriggers ()
	{
		GameScriptLevel4 level = Level<GameScriptLevel4> ();
		PuzzleWallDoorFor (level);
		GameObject pod = level.EvolutionPodSecret;
		Add<Collider> (pod);
		GettingSomethingTask task = Add<GettingSomethingTask> (pod);
		task.GameScript = level.gameObject;
		task.isEvolutionPod = true;
		// Of the two contacts below, only the ShockCollider-tagged one, not the player's, swaps
		// the secret task trigger for the opening trigger.
		GameObject shock = Body ("ShockCollider", "ShockCollider");
		GameObject player = Body ("Player", "Player");
		// 4.1 s passes the opening delay that the theory above measures.
		Engine.Run (4.1f);
		Assert.True (level.TriggerSecretTask.activeSelf);
		Assert.False (level.TriggerSecretOpening.activeSelf);
		// The pod is switched on by hand; in the next test the secret task trigger is what shows
		// it.
		pod.SetActive (true);

		Engine.Contact (player, pod, "OnTriggerEnter");
		Assert.True (level.TriggerSecretTask.activeSelf);
		Engine.Contact (shock, pod, "OnTriggerEnter");
		Assert.False (level.TriggerSecretTask.activeSelf);
		Assert.True (level.TriggerSecretOpening.activeSelf);

		// The dark shield pod lets followers be convinced, even when another trigger fires at once.
		GameObject shieldPod = Body ("DarkShieldPod");
		SpecialAbPod shield = Add<SpecialAbPod> (shieldPod);
		shield.isDarkshield = true;
		shield.GameScript = level.gameObject;
		shield.ButtonToUnlock = level.ButtonDarkShield;
		shield.SpecialAbUnlockEffectPrefab = Prefab ("UnlockEffect");
		GameObject sparks = Zone (level.gameObject, "L4CrystalSpark");
		Engine.Step ();
		// The convince triggers start hidden.
		Assert.False (level.ConvinceTriggers [0].activeSelf);
		Engine.Contact (player, shieldPod, "OnTriggerEnter");
		Assert.True (level.ButtonDarkShield.activeSelf);
		// The spark zone is touched 0.5 s after the shield pod, and the first convince trigger
		// must still be on one second later.
		Engine.Run (0.5f);
		Engine.Contact (player, sparks, "OnTriggerEnter");
		Engine.Run (1);
		Assert.True (level.ConvinceTriggers [0].activeSelf);
	}

	/// <summary>
	/// The wall moves along x to -0.5 when opened; the level 4 door test checks that it ends
	/// between -0.51 and -0.5.
	/// </summary>
	static PuzzleWallDoor PuzzleWallDoorFor (GameScriptLevel4 level)
	{
		PuzzleWallDoor door = Door (level.SecretDoorButton);
		door.isOnX = true;
		door.OpenedPosition = -0.5f;
		return door;
	}

	[Fact]
	public void Level2HelpersWarpOntoTheSwitchesAndOpenTheExit ()
	{
		GameObject player = Body ("Player", "Player");
		GameScriptLevel2 level = Level<GameScriptLevel2> ();
		// The exit switch and the completion zone switch their colliders on in their own Start,
		// which here runs after the level's.
		Door (level.WarpDoorSwitch);
		// Helpers, units and spots pair by index, and spot i is at (i + 1, 0, 5), so helper 0's
		// unit should land at (1, 0, 5).
		GameObject[] helpers = { level.Trigger1, level.Trigger2, level.Trigger3, level.Trigger4 };
		GameObject[] units = { level.Unit1, level.Unit2, level.Unit3, level.Unit4 };
		Transform[] spots = { level.Location1, level.Location2, level.Location3, level.Location4 };
		for (int i = 0; i < 4; i++) {
			Add<Collider> (helpers [i]);
			LevelTriggers trigger = Add<LevelTriggers> (helpers [i]);
			trigger.GameController = level.gameObject;
			trigger.L2NPCHelp = true;
			spots [i].position = new Vector3 (i + 1, 0, 5);
		}
		level.AllOriginalTriggers = helpers;
		GameObject complete = Zone (level.gameObject, "L2MissionComplete");
		level.TriggerComplete = complete;
		GameObject cell = Zone (level.gameObject, "L2YourCell");
		GameObject refusal = Zone (level.gameObject, "L2NPCNoHelp");
		// Each now-convinced trigger gets the L2NowIsConvinced flag and the level as its
		// controller.
		for (int i = 0; i < 4; i++) {
			Add<Collider> (level.NowConvincedTriggers [i]);
			LevelTriggers trigger = Add<LevelTriggers> (level.NowConvincedTriggers [i]);
			trigger.GameController = level.gameObject;
			trigger.L2NowIsConvinced = true;
		}
		// A talk within the first four seconds still leaves the exit shut.
		Engine.Run (2);
		Engine.Contact (player, cell, "OnTriggerEnter");
		Engine.Run (2.1f);
		Assert.False (level.WarpDoorSwitch.GetComponent<Collider> ().enabled);
		Assert.False (complete.GetComponent<Collider> ().enabled);
		Assert.False (level.NowConvincedTriggers [0].activeSelf);

		// One talk counts one person; within 10.6 s only unit 0 reaches its spot, unit 1 stays at
		// the origin, the exit stays shut and the screen fades back into the game.
		Engine.Contact (player, helpers [0], "OnTriggerEnter");
		Assert.Equal (1, level.PeopleConvinced);
		Engine.Run (10.6f);
		Assert.Equal (spots [0].position, units [0].transform.position);
		Assert.Equal (Vector3.zero, units [1].transform.position);
		Assert.False (level.WarpDoorSwitch.GetComponent<Collider> ().enabled);
		Assert.False (complete.GetComponent<Collider> ().enabled);
		Assert.True (level.VirtualJoy.GetComponent<FadeInAndOut> ().FadeIntoGame);

		// The remaining three helpers raise the count to 4.
		for (int i = 1; i < 4; i++)
			Engine.Contact (player, helpers [i], "OnTriggerEnter");
		Assert.Equal (4, level.PeopleConvinced);
		// Another talk while the screen is black does not stop the warp.
		Engine.Run (9);
		Engine.Contact (player, refusal, "OnTriggerEnter");
		Engine.Run (1);
		// The screen fades to black by then and back 0.6 s later, with every unit on its spot and
		// the exit switch and completion zone enabled.
		Assert.True (level.VirtualJoy.GetComponent<FadeInAndOut> ().FadeIntoBlack);
		Engine.Run (0.6f);
		Assert.True (level.VirtualJoy.GetComponent<FadeInAndOut> ().FadeIntoGame);
		for (int i = 0; i < 4; i++)
			Assert.Equal (spots [i].position, units [i].transform.position);
		Assert.True (level.WarpDoorSwitch.GetComponent<Collider> ().enabled);
		Assert.True (level.TriggerComplete.GetComponent<Collider> ().enabled);

		// The completion zone shows the now-convinced triggers and disables the helpers'
		// colliders; the third trigger raises the count to 5.
		Engine.Contact (player, complete, "OnTriggerEnter");
		Assert.True (level.NowConvincedTriggers [0].activeSelf);
		Assert.False (helpers [0].GetComponent<Collider> ().enabled);
		Engine.Step ();
		Engine.Contact (player, level.NowConvincedTriggers [2], "OnTriggerEnter");
		Assert.Equal (5, level.PeopleConvinced);
		Engine.Run (8.6f);
		// Only WaitingUnit3 moves, to (3.1, 0.2, 5.2), which is spot 2's (3, 0, 5) offset by 0.1,
		// 0.2 and 0.2; WaitingUnit1 stays at the origin.
		Assert.Equal (new Vector3 (3.1f, 0.2f, 5.2f), level.WaitingUnit3.transform.position);
		Assert.Equal (Vector3.zero, level.WaitingUnit1.transform.position);
	}

	[Fact]
	public void Level4SecretDoorOpensOnceThePodIsReported ()
	{
		GameObject player = Body ("Player", "Player");
		GameScriptLevel4 level = Level<GameScriptLevel4> ();
		PuzzleWallDoor door = PuzzleWallDoorFor (level);
		// The task trigger reports the pod and the opening trigger reports the secret as found.
		Add<Collider> (level.TriggerSecretTask);
		LevelTriggers task = Add<LevelTriggers> (level.TriggerSecretTask);
		task.GameController = level.gameObject;
		task.L4SecretTask = true;
		Add<Collider> (level.TriggerSecretOpening);
		LevelTriggers found = Add<LevelTriggers> (level.TriggerSecretOpening);
		found.GameController = level.gameObject;
		found.L4SecretFound = true;
		GameObject sparks = Zone (level.gameObject, "L4CrystalSpark");
		Engine.Run (4.1f);
		Assert.False (level.SecretRocks [0].activeSelf);
		Assert.False (level.EvolutionPodSecret.activeSelf);

		// The task contact shows the first secret rock and the pod.
		Engine.Contact (player, level.TriggerSecretTask, "OnTriggerEnter");
		Assert.True (level.SecretRocks [0].activeSelf);
		Assert.True (level.EvolutionPodSecret.activeSelf);
		// Called directly instead of through the shockwave contact that the previous test uses.
		level.L4ActivateSecretTrig ();
		Engine.Contact (player, level.TriggerSecretOpening, "OnTriggerEnter");
		// 15.6 s after the found contact the screen is fading to black with the secret NPC shown.
		Engine.Run (15.6f);
		Assert.True (level.VirtualJoy.GetComponent<FadeInAndOut> ().FadeIntoBlack);
		Assert.True (level.NPCUnitSecret.activeSelf);
		// Another trigger after the fade-out begins does not stop the door.
		Engine.Contact (player, sparks, "OnTriggerEnter");
		// Two seconds later the NPC and pod are gone but the door has not started; it starts
		// within 4.5 s more and stops within 6.
		Engine.Run (2);
		Assert.False (level.NPCUnitSecret.activeSelf);
		Assert.False (level.EvolutionPodSecret.activeSelf);
		Assert.False (door.isOpeningDoor);
		Engine.Run (4.5f);
		Assert.True (door.isOpeningDoor);
		Engine.Run (6);
		Assert.False (door.isOpeningDoor);
		Assert.InRange (door.WallDoor.transform.position.x, -0.51f, -0.5f);
	}

	[Fact]
	public void Level5BurialUnlocksInOrderAndEndsAtTheGrave ()
	{
		Player player = new Player ();
		GameObject shock = Body ("ShockCollider", "ShockCollider");
		GameScriptLevel5 level = Level<GameScriptLevel5> ();
		// The living NPC gets the clips its animation script plays.
		Clips (level.NPCAlive, "EyesOpen", "EyesClose", "Blink");
		Add<RandomAnimationPlay> (level.NPCAlive);
		GameObject alive = Zone (level.gameObject, "L5NPCFoundAlive");
		Add<Collider> (level.TriggerNPCAlive);
		// The controller for this trigger is set on the next line.
		Add<LevelTriggers> (level.TriggerNPCAlive).L5NPCFoundTalk = true;
		level.TriggerNPCAlive.GetComponent<LevelTriggers> ().GameController = level.gameObject;
		// Flags and trigger objects pair by index.
		string[] flags = { "L5NPCBurySpot", "L5NPCTell", "L5NPCThankYou" };
		GameObject[] steps = { level.TriggerNPCBurySpot, level.TriggerNPCTell, level.TriggerNPCThankYou };
		for (int i = 0; i < 3; i++) {
			Add<Collider> (steps [i]);
			LevelTriggers trigger = Add<LevelTriggers> (steps [i]);
			trigger.GameController = level.gameObject;
			typeof (LevelTriggers).GetField (flags [i]).SetValue (trigger, true);
		}
		// The NPC and the player should end on these two spots.
		level.NPCBuryPosition.transform.position = new Vector3 (3, 0, 3);
		level.PlayerBuryPosition.transform.position = new Vector3 (2, 0, 3);
		Engine.Step ();
		// After Start the talk trigger is hidden and the NPC's random animation is off.
		Assert.False (level.TriggerNPCAlive.activeSelf);
		Assert.False (level.NPCAlive.GetComponent<RandomAnimationPlay> ().enabled);

		// Finding the NPC shows the talk trigger within 1.4 s; talking alone does not show the
		// bury spot, but a shockwave contact does within 0.6 s.
		Engine.Contact (player.Root, alive, "OnTriggerEnter");
		Engine.Run (1.4f);
		Assert.True (level.TriggerNPCAlive.activeSelf);
		Engine.Contact (player.Root, level.TriggerNPCAlive, "OnTriggerEnter");
		Assert.False (level.TriggerNPCBurySpot.activeSelf);
		Engine.Contact (shock, level.TriggerNPCAlive, "OnTriggerEnter");
		Engine.Run (0.6f);
		Assert.True (level.TriggerNPCBurySpot.activeSelf);
		// Bury spot, then tell, then thank-you, each shown by the contact before it.
		Engine.Contact (player.Root, level.TriggerNPCBurySpot, "OnTriggerEnter");
		Assert.True (level.TriggerNPCTell.activeSelf);
		Engine.Contact (player.Root, level.TriggerNPCTell, "OnTriggerEnter");
		Assert.True (level.TriggerNPCThankYou.activeSelf);
		// Within 24.1 s the NPC stands on NPCBuryPosition.
		Engine.Run (24.1f);
		Assert.Equal (new Vector3 (3, 0, 3), level.NPCAlive.transform.position);

		// From 50 the thank-you raises health to 65, compared at one decimal place; within 7.1 s
		// the player is at PlayerBuryPosition, the NPC is gone and the grave and reward show.
		player.Health.CurHealth = 50;
		Engine.Contact (player.Root, level.TriggerNPCThankYou, "OnTriggerEnter");
		Assert.Equal (65f, player.Health.CurHealth, 1);
		Engine.Run (7.1f);
		Assert.Equal (new Vector3 (2, 0, 3), player.Root.transform.position);
		Assert.False (level.NPCAlive.activeSelf);
		Assert.True (level.NPCGraveStone.activeSelf);
		Assert.True (level.EnchantmentReward.activeSelf);
	}
}
