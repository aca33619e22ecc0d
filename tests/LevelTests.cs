/*
 * Plays levels 7, 9 and 10 through in the test engine. Level 7 checks that generators power up one
 * at a time as their buttons are pressed, and that the fourth opens the portal. The nested Level9
 * class builds the crusher, processor, cannon and shocker rooms afresh for each test, and each
 * Level9 test plays one room to a save or a death. Level 10 runs the boss fight through to the
 * ending scene. A button counts as pressed when its collider is disabled, and level methods named
 * after trigger zones are reached either by touching the zone or by calling them directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : Scene
{
	/// <summary>
	/// Builds a lightning source with an untagged bolt prefab that has a renderer, a collider and
	/// bolt mode set, so that copies can be found as Bolt(Clone).
	/// </summary>
	static GameObject Lightning (string name)
	{
		GameObject source = Obj (name);
		Add<AudioSource> (source);
		LightningSelect select = Add<LightningSelect> (source);
		select.isLightningSource = true;
		select.LightningPrefab = Prefab ("Bolt");
		Add<Renderer> (select.LightningPrefab);
		Add<Collider> (select.LightningPrefab);
		Add<LightningSelect> (select.LightningPrefab).isLightningBolt = true;
		return source;
	}

	[Fact]
	public void Level7GeneratorsPowerUpAndTheFourthOpensThePortal ()
	{
		GameScriptLevel7 level = Level<GameScriptLevel7> ();
		GameObject player = Body ("Player", "Player");
		GameObject sources = Zone (level.gameObject, "L7SourcesOfLight");
		GameObject[] shocks = { Lightning ("ShockLeft"), Lightning ("ShockTop"), Lightning ("ShockRight"), Lightning ("ShockBottom") };
		GameObject[] rotators = { Obj ("Rotator0"), Obj ("Rotator1") };
		foreach (GameObject rotator in rotators)
			Add<AutoRotation> (rotator).RotateZ = 90;
		PowerGeneration[] generators = new PowerGeneration[4];
		// Generator g gets one side flag (0 left, 1 top, 2 right, 3 bottom) and four button bodies
		// of its own. It shares the shocks, the rotators and the level controller with the other
		// generators.
		for (int g = 0; g < 4; g++) {
			GameObject generator = Obj ("Generator" + g);
			Add<AudioSource> (generator);
			PowerGeneration power = generators [g] = Add<PowerGeneration> (generator);
			power.isGeneratorLeft = g == 0;
			power.isGeneratorTop = g == 1;
			power.isGeneratorRight = g == 2;
			power.isGeneratorBottom = g == 3;
			power.Buttons = Enumerable.Range (0, 4).Select (i => Body ("Button" + g + i)).ToArray ();
			power.GeneratorRotaters = rotators;
			power.LightningShockLeft = shocks [0];
			power.LightningShockTop = shocks [1];
			power.LightningShockRight = shocks [2];
			power.LightningShockBottom = shocks [3];
			power.GameControllerScript = level.gameObject;
		}
		Engine.Run (2);
		Assert.All (shocks, s => Assert.False (s.activeSelf));
		Assert.False (rotators [0].GetComponent<AutoRotation> ().enabled);
		Assert.False (level.WarpPortal.activeSelf);

		// Three of generator 0's four buttons are not enough, and the count stays 0 after 1.1 s;
		// the fourth button makes it 1 within another 1.1 s.
		foreach (GameObject button in generators [0].Buttons.Take (3))
			button.GetComponent<Collider> ().enabled = false;
		Engine.Run (1.1f);
		Assert.Equal (0, level.GeneratorNumbers);
		generators [0].Buttons [3].GetComponent<Collider> ().enabled = false;
		Engine.Run (1.1f);
		Assert.Equal (1, level.GeneratorNumbers);
		// Generator 0 is the left one, so only shocks[0] lights and the first rotator starts
		// turning at RotateZ 90.
		Assert.True (shocks [0].activeSelf);
		Assert.False (shocks [1].activeSelf);
		Assert.True (rotators [0].GetComponent<AutoRotation> ().enabled);
		Engine.Run (1);
		Assert.NotEqual (Quaternion.identity, rotators [0].transform.rotation);
		Assert.True (level.TextWindow.activeSelf);
		Assert.Equal ("Well done Young One, the first generator is powered and switched on.", level.Message);
		Engine.Run (4.5f);
		// The lit left source has spawned a bolt within 4.5 s.
		Assert.NotNull (GameObject.Find ("Bolt(Clone)"));

		for (int g = 1; g < 4; g++) {
			foreach (GameObject button in generators [g].Buttons)
				button.GetComponent<Collider> ().enabled = false;
		}
		// All three remaining generators count within one 1.1 s run, which turns on every shock
		// but leaves the portal shut; it opens 4 s later.
		Engine.Run (1.1f);
		Assert.Equal (4, level.GeneratorNumbers);
		Assert.All (shocks, s => Assert.True (s.activeSelf));
		Assert.False (level.WarpPortal.activeSelf);
		// A talk while the escape waits does not keep the portal shut.
		Engine.Contact (player, sources, "OnTriggerEnter");
		Engine.Run (4);
		Assert.True (level.WarpPortal.activeSelf);
		Assert.True (level.VirtualJoy.GetComponent<FadeInAndOut> ().FadeIntoGame);
		Assert.Equal ("Well done Young One, a warp portal has opened somewhere in the power station.", level.Message);
	}

	/// <summary>
	/// Builds level 9 with every room wired to one GameScriptLevel9. The Player field exists first,
	/// because field initializers run before the constructor body.
	/// </summary>
	sealed class Level9
	{
		public GameScriptLevel9 Level;
		public PunisherCrusher Crusher;
		public PunisherProcessor Processor;
		public CrystalCannon Cannon;
		public PunisherShocker Shocker;
		public PuzzleWallDoor Switch;
		public Player Player = new Player ();

		public Level9 ()
		{
			Level = Level<GameScriptLevel9> ();
			Crusher = Fill (Add<PunisherCrusher> (Level.Crusher));
			Crusher.GameController = Level.gameObject;
			Crusher.CrusherButton = Enumerable.Range (0, 4).Select (i => Body ("CrusherButton" + i)).ToArray ();
			Add<Renderer> (Crusher.CrusherClue);
			Add<AudioSource> (Crusher.WallLeft);
			Add<AudioSource> (Crusher.WallRight);
			// The left wall moves about 0.014 per second, so the no-press test's WallPosition of
			// 0.05 is reached after roughly 3.6 s; 0.5 would take far longer.
			Crusher.WallPosition = 0.5f;

			Add<AudioSource> (Level.Processor);
			Processor = Fill (Add<PunisherProcessor> (Level.Processor));
			Processor.NPC = Level.NPCProcessor;
			Add<Rigidbody> (Processor.MysteryBox).useGravity = false;
			Processor.NPCNearDeathPosition = 0.05f;
			Processor.NPCDeathPosition = 0.2f;

			Add<Collider> (Level.ProcessorSwitchOn);
			Add<AudioSource> (Level.ProcessorSwitchOn);
			// The processor switch is a PuzzleWallDoor on the switch object itself; in the
			// processor test, pressing it turns on the cannon button's collider.
			Switch = Add<PuzzleWallDoor> (Level.ProcessorSwitchOn);
			Switch.DoorButton = Level.ProcessorSwitchOn;
			Switch.WallDoor = Obj ("ProcessorWall");
			Switch.isProcessorSwitch = true;
			Switch.isHitByPlayer = true;

			Add<Collider> (Level.ButtonCrystalCannon);
			Cannon = Add<CrystalCannon> (Level.ButtonCrystalCannon);
			Cannon.ObjectToBreak = Level.PowerPanel;
			Cannon.CrystalBeamPrefab = Prefab ("CrystalBeam", "CrystalBeam");

			Add<AudioSource> (Level.PunisherShocker);
			Shocker = Fill (Add<PunisherShocker> (Level.PunisherShocker));
			Shocker.NPC = Level.NPCShocker;
			// Six shocker buttons, each a multi switch whose door is itself, so a press stays
			// down; all six must be down to save the NPC.
			Shocker.Buttons = Enumerable.Range (0, 6).Select (i => {
				GameObject button = Body ("ShockerButton" + i);
				Add<AudioSource> (button);
				PuzzleWallDoor press = Add<PuzzleWallDoor> (button);
				press.DoorButton = button;
				press.WallDoor = button;
				press.isMultiSwitch = true;
				press.isHitByPlayer = true;
				return button;
			}).ToArray ();
		}
	}

	[Fact]
	public void Level9TheSafeCrusherButtonSavesTheNPC ()
	{
		Level9 nine = new Level9 ();
		GameObject zone = Zone (nine.Level.gameObject, "L9CrusherTime");
		GameObject switches = Zone (nine.Level.gameObject, "L9SwitchesExplained");
		Engine.Step ();
		// Three of the four crusher buttons kill, and ButtonChosen is the safe one. Its choice
		// sets offsetX: a ButtonChoice of 3 gives (3 - 1) / 4 = 0.5.
		Assert.Equal (3, nine.Crusher.DeathButtons.Count);
		Assert.DoesNotContain (nine.Crusher.ButtonChosen, nine.Crusher.DeathButtons);
		Assert.Equal ((nine.Crusher.ButtonChoice - 1) / 4f, nine.Crusher.offsetX);

		Engine.Contact (nine.Player.Root, zone, "OnTriggerEnter");
		Assert.True (nine.Crusher.CanMove);
		Engine.Run (1);
		Assert.Equal (0.014f, nine.Crusher.WallLeft.transform.position.z, 3);
		Assert.True (nine.Crusher.WallLeft.GetComponent<AudioSource> ().isPlaying);

		// One step after the safe press, the walls and their sound stop and PeopleConvinced rises
		// to 1.
		nine.Crusher.ButtonChosen.GetComponent<Collider> ().enabled = false;
		Engine.Step ();
		Assert.False (nine.Crusher.CanMove);
		Assert.False (nine.Crusher.WallLeft.GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (1, nine.Level.PeopleConvinced);
		// A talk while the screen fades to black does not stop the rescue.
		Engine.Run (8);
		Engine.Contact (nine.Player.Root, switches, "OnTriggerEnter");
		// At 9.6 s after the press, the NPC is hidden, the joystick fades in and no blood shows.
		Engine.Run (1.6f);
		Assert.False (nine.Level.NPCCrusher.activeSelf);
		Assert.True (nine.Level.VirtualJoy.GetComponent<FadeInAndOut> ().FadeIntoGame);
		Assert.False (nine.Crusher.isDead);
		Assert.False (nine.Crusher.BloodSplat.activeSelf);
	}

	[Fact]
	public void Level9ADeathButtonSpeedsTheWallsAndKills ()
	{
		Level9 nine = new Level9 ();
		Engine.Step ();
		// This is called directly instead of through the zone. A death button marks the NPC dead
		// at once and also switches off the safe button.
		nine.Level.L9CrusherTime ();
		nine.Crusher.DeathButtons [1].GetComponent<Collider> ().enabled = false;
		Engine.Step ();
		Assert.True (nine.Crusher.isDead);
		Assert.False (nine.Crusher.ButtonChosen.GetComponent<Collider> ().enabled);
		Assert.Equal ("I don't think that was the right button!", nine.Level.Message);
		Engine.Run (2.4f);
		Assert.False (nine.Crusher.BloodSplat.activeSelf);
		Engine.Run (0.2f);
		Assert.True (nine.Crusher.BloodSplat.activeSelf);
		Assert.False (nine.Crusher.CanMove);
		Assert.Equal (0, nine.Level.PeopleConvinced);
	}

	[Fact]
	public void Level9TheWallsCrushTheNPCWhenNoButtonIsPressed ()
	{
		Level9 nine = new Level9 ();
		nine.Crusher.WallPosition = 0.05f;
		Engine.Step ();
		nine.Level.L9CrusherTime ();
		// With no press, the walls alone kill between 3.5 and 3.7 s.
		Engine.Run (3.5f);
		Assert.False (nine.Crusher.BloodSplat.activeSelf);
		Engine.Run (0.2f);
		Assert.True (nine.Crusher.BloodSplat.activeSelf);
		Assert.True (nine.Crusher.isDead);
		Assert.Equal ("I don't think that was the right button!", nine.Level.Message);
	}

	[Fact]
	public void Level9TwoCannonShotsStopTheProcessor ()
	{
		Level9 nine = new Level9 ();
		GameObject zone = Zone (nine.Level.gameObject, "L9ProcessorHelp");
		// The cannon stands at x 1, near the player at the origin, which is close enough for it to
		// charge.
		nine.Level.ButtonCrystalCannon.transform.position = new Vector3 (1, 0, 0);
		Engine.Step ();
		Assert.False (nine.Processor.MysteryBox.activeSelf);

		Engine.Contact (nine.Player.Root, zone, "OnTriggerEnter");
		// The switch can be pressed 7.1 s after the help zone is touched; the press enables the
		// cannon button, and the processor runs 0.6 s later.
		Engine.Run (7.1f);
		Assert.True (nine.Level.ProcessorSwitchOn.GetComponent<Collider> ().enabled);
		Engine.Contact (nine.Player.Root, nine.Level.ProcessorSwitchOn, "OnTriggerEnter");
		Assert.True (nine.Level.ButtonCrystalCannon.GetComponent<Collider> ().enabled);
		Engine.Run (0.6f);
		Assert.True (nine.Processor.CanMove);
		Assert.True (nine.Level.Processor.GetComponent<AudioSource> ().isPlaying);

		Engine.Contact (nine.Player.Root, nine.Level.ButtonCrystalCannon, "OnTriggerEnter");
		Assert.Equal (40f, nine.Cannon.ObjectToBreakHealth);
		GameObject beam = GameObject.Find ("CrystalBeam(Clone)");
		Assert.Equal ("CrystalBeam", beam.tag);
		// A second press right after the first is ignored; Charge is back at MaxCharge 4.1 s
		// later, and the third press breaks the panel.
		Engine.Contact (nine.Player.Root, nine.Level.ButtonCrystalCannon, "OnTriggerEnter");
		Assert.Equal (40f, nine.Cannon.ObjectToBreakHealth);
		Engine.Run (2.6f);
		Assert.Equal ("HIT IT AGAIN!!!", nine.Level.Message);
		Engine.Run (1.5f);
		Assert.True (nine.Cannon.Charge >= nine.Cannon.MaxCharge);
		Engine.Contact (nine.Player.Root, nine.Level.ButtonCrystalCannon, "OnTriggerEnter");
		// One step lets the panel's removal take effect; 0.6 s later the processor stops and the
		// NPC counts as convinced.
		Engine.Step ();
		Assert.True (nine.Level.PowerPanel == null);
		Engine.Run (0.6f);
		Assert.False (nine.Processor.CanMove);
		Assert.False (nine.Level.Processor.GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (1, nine.Level.PeopleConvinced);
		float z = nine.Level.NPCProcessor.transform.position.z;
		Engine.Run (11.6f);
		Assert.Equal (z, nine.Level.NPCProcessor.transform.position.z);
		Assert.False (nine.Level.NPCProcessor.activeSelf);
		Assert.False (nine.Processor.isDead);
	}

	[Fact]
	public void Level9TheCannonRechargesOnlyNearby ()
	{
		Level9 nine = new Level9 ();
		nine.Level.ButtonCrystalCannon.transform.position = new Vector3 (1, 0, 0);
		Engine.Step ();
		nine.Level.L9ProcessorOn ();
		Engine.Contact (nine.Player.Root, nine.Level.ButtonCrystalCannon, "OnTriggerEnter");
		Assert.Equal (0f, nine.Cannon.Charge);
		nine.Player.Root.transform.position = new Vector3 (10, 0, 0);
		// At x 10 the charge stays 0 for 5 s; back at the origin it reaches about 50 in 2 s.
		Engine.Run (5);
		Assert.Equal (0f, nine.Cannon.Charge);
		nine.Player.Root.transform.position = Vector3.zero;
		Engine.Run (2);
		Assert.InRange (nine.Cannon.Charge, 45, 55);
	}

	[Fact]
	public void Level9TheProcessorKillsTheNPCWhenLeftAlone ()
	{
		Level9 nine = new Level9 ();
		Engine.Step ();
		nine.Level.L9ProcessorOn ();
		// The warning comes 4.2 s after switching on; the NPC then dies within 12 s, and the
		// mystery box shows within 6.1 s after that.
		Engine.Run (4.2f);
		Assert.Equal ("Now would be a good time!", nine.Level.Message);
		Assert.True (nine.Level.NPCProcessor.activeSelf);
		RunUntil (() => nine.Processor.isDead, 12);
		Assert.False (nine.Level.NPCProcessor.activeSelf);
		Assert.False (nine.Processor.MysteryBox.activeSelf);
		Engine.Run (6.1f);
		Assert.True (nine.Processor.MysteryBox.activeSelf);
		Assert.False (nine.Processor.CanMove);
		Assert.Equal (0, nine.Level.PeopleConvinced);
	}

	[Fact]
	public void Level9SixShockerButtonsInTimeSaveTheNPC ()
	{
		Level9 nine = new Level9 ();
		GameObject zone = Zone (nine.Level.gameObject, "L9ShockerHelp");
		Engine.Step ();
		Engine.Contact (nine.Player.Root, zone, "OnTriggerEnter");
		Assert.True (nine.Shocker.canStart);
		// At 30 s, still before the 70 s limit, five presses do not save the NPC; the sixth does
		// after two steps, removing Shocker1 and disabling the button scripts.
		Engine.Run (30);
		foreach (GameObject button in nine.Shocker.Buttons.Take (5))
			Engine.Contact (nine.Player.Root, button, "OnTriggerEnter");
		Engine.Step ();
		Assert.False (nine.Shocker.Saved);
		Engine.Contact (nine.Player.Root, nine.Shocker.Buttons [5], "OnTriggerEnter");
		Engine.Step ();
		Engine.Step ();
		Assert.True (nine.Shocker.Saved);
		Assert.True (nine.Shocker.Shocker1 == null);
		Assert.False (nine.Shocker.Buttons [0].GetComponent<PuzzleWallDoor> ().enabled);
		Assert.Equal (1, nine.Level.PeopleConvinced);
		// Another 50 s takes the total past 70 s, yet the saved NPC neither dies nor smokes.
		Engine.Run (50);
		Assert.False (nine.Shocker.isDead);
		Assert.False (nine.Shocker.Smoke.activeSelf);
		Assert.False (nine.Level.NPCShocker.activeSelf);
	}

	[Fact]
	public void Level9TheShockerWarnsSmokesAndKillsAt70Seconds ()
	{
		Level9 nine = new Level9 ();
		Engine.Step ();
		nine.Level.L9ShockerHelp ();
		// At 55.1 s MaxTimer reads 15 and the warning shows. Smoke follows by 60.1 s, and death
		// falls between 69.9 and 70.1 s.
		Engine.Run (55.1f);
		Assert.Equal (15, nine.Shocker.MaxTimer);
		Assert.Equal ("HURRY!  I can't take this much longer!", nine.Level.Message);
		Assert.False (nine.Shocker.Smoke.activeSelf);
		Engine.Run (5);
		Assert.True (nine.Shocker.Smoke.activeSelf);
		Engine.Run (9.8f);
		Assert.False (nine.Shocker.isDead);
		Engine.Run (0.2f);
		Assert.True (nine.Shocker.isDead);
		Assert.True (nine.Shocker.DeadNPC.activeSelf);
		Assert.False (nine.Shocker.NPC.activeSelf);
		// Presses made after the death save no one.
		foreach (GameObject button in nine.Shocker.Buttons)
			Engine.Contact (nine.Player.Root, button, "OnTriggerEnter");
		Engine.Step ();
		Assert.False (nine.Shocker.Saved);
	}

	[Fact]
	public void Level10TheBossFightsUntilNineCrystalBeamsKillIt ()
	{
		// The Player is made first so that the beams and the eye can be aimed at its root.
		Player player = new Player ();
		GameScriptLevel10 level = Level<GameScriptLevel10> ();
		GameObject camera = Obj ("Main Camera");
		camera.transform.position = new Vector3 (0, 5, -10);
		Add<AudioSource> (level.DoorLeft);
		Add<AudioSource> (level.DoorRight);
		level.DoorLeft.transform.position = new Vector3 (-1, 0, 0);
		GameObject boss = level.FinalBoss;
		Add<Collider> (boss);
		Add<AudioSource> (boss);
		CameraShake shake = Add<CameraShake> (boss);
		shake.camTransform = camera.transform;
		shake.shakeAmount = 0.1f;
		FinalBoss fight = Fill (Add<FinalBoss> (boss));
		Add<AudioSource> (fight.AmbientAudio);
		// Each BeamN field, found by name through reflection, gets a LookAtTheTarget aimed at the
		// player, and each BeamNRenderer gets a renderer, a collider and an audio source.
		foreach (string beam in new[] { "Beam1", "Beam2", "Beam3", "Beam4", "Beam5" }) {
			Add<LookAtTheTarget> ((GameObject)typeof (FinalBoss).GetField (beam).GetValue (fight)).Target = player.Root.transform;
			GameObject shown = (GameObject)typeof (FinalBoss).GetField (beam + "Renderer").GetValue (fight);
			Add<Renderer> (shown);
			Add<Collider> (shown);
			Add<AudioSource> (shown);
		}
		Add<LookAtTheTarget> (fight.EyeRotator).Target = player.Root.transform;
		fight.LightningPointPrefab = Prefab ("LightningPoint");
		Add<LightningSelect> (fight.LightningPointPrefab);
		GameObject items = Obj ("ItemGenerator");
		RandomGenerationItems generator = Add<RandomGenerationItems> (items);
		generator.FinalBoss = boss;
		generator.ItemPoints = new[] { Obj ("ItemPoint") };
		generator.ItemsUsed = new[] { Prefab ("Crystal") };
		GameObject zone = Zone (level.gameObject, "L10OpeningDoors");
		Engine.Step ();
		Assert.False (boss.activeSelf);
		Assert.False (level.FinalBossMusic.activeSelf);
		Assert.False (level.HideAllObjects [0].activeSelf);

		// No crystal spawns during the 12 s before the doors. Touching the zone shows the hidden
		// objects and stops the level music; by 2.1 s the boss music, the open doors and the boss
		// are all active.
		Engine.Run (12);
		Assert.Null (GameObject.Find ("Crystal(Clone)"));
		Engine.Contact (player.Root, zone, "OnTriggerEnter");
		Assert.True (level.HideAllObjects [0].activeSelf);
		Assert.False (level.MusicObject.activeSelf);
		Engine.Run (2.1f);
		Assert.True (level.FinalBossMusic.activeSelf);
		Assert.True (level.OpenDoors);
		Assert.True (boss.activeSelf);
		Engine.Run (7);
		Assert.False (level.OpenDoors);
		// Seven seconds later the doors are done, and the left one has moved from z 0 to between
		// -5.7 and -5.5.
		Assert.InRange (level.DoorLeft.transform.position.z, -5.7f, -5.5f);

		bool beamed = false, smoked = false, struck = false;
		// Steps up to 2000 frames until a beam from 1, 3 or 5 has shown, the smoke has risen and a
		// lightning point has struck; the loop stops as soon as all three are seen.
		for (int i = 0; i < 2000 && !(beamed && smoked && struck); i++) {
			Engine.Step ();
			beamed |= fight.Beam1Renderer.GetComponent<Renderer> ().enabled || fight.Beam3Renderer.GetComponent<Renderer> ().enabled || fight.Beam5Renderer.GetComponent<Renderer> ().enabled;
			smoked |= fight.DarknessSmoke [0].activeSelf;
			struck |= GameObject.Find ("LightningPoint(Clone)") != null;
		}
		Assert.True (beamed && smoked && struck);
		Assert.NotNull (GameObject.Find ("Crystal(Clone)"));

		GameObject crystalBeam = Body ("CrystalBeam", "CrystalBeam");
		// Eight beam hits leave the boss at 2 health, with the camera shaking and wide eyes; the
		// ninth hit kills it.
		for (int hit = 1; hit <= 8; hit++)
			Engine.Contact (crystalBeam, boss, "OnTriggerEnter");
		Assert.Equal (2, fight.CurHealth);
		Assert.True (shake.enabled);
		Assert.True (fight.WideEyes.activeSelf);
		Engine.Run (2.1f);
		Assert.False (shake.enabled);
		// After its 2.1 s shake, the camera is back exactly at its start, so the move after the
		// kill comes from a new shake.
		Assert.Equal (new Vector3 (0, 5, -10), camera.transform.position);
		player.Health.CurHealth = 30;
		Engine.Contact (crystalBeam, boss, "OnTriggerEnter");
		Assert.True (fight.isDead);
		Assert.True (shake.enabled);
		Assert.Equal (100f, player.Health.CurHealth);
		Engine.Step ();
		Assert.NotEqual (new Vector3 (0, 5, -10), camera.transform.position);
		Engine.Run (4.9f);
		Assert.Equal ("", SceneManager.GetActiveScene ().name);
		// The ending loads between 4.9 and 5.2 s after the kill, and the kill also refilled the
		// player's health from 30 to 100.
		Engine.Run (0.3f);
		Assert.Equal ("ENDING", SceneManager.GetActiveScene ().name);
		Assert.Equal (10, PlayerPrefs.GetInt ("CurrentLevel"));
	}
}
