/*
 * Exercises the puzzle hazards: buttons that slide doors, a rock thrower gated by player distance,
 * breakable rocks that hide lights, removal by distance, and lightning bolts. Presses and hits are
 * delivered with Engine.Contact naming OnTriggerEnter. Timing is checked by running just short of
 * each expected moment and then just past it, so each pair of Run calls brackets one threshold.
 */
using UnityEngine;
using Xunit;

public class HazardTests : Scene
{
	/// <summary>
	/// Makes a player-pressed button whose door is the given wall. MoveOnX 0.05 is how far the
	/// button itself slides along x when pressed, as the tests read back.
	/// </summary>
	static PuzzleWallDoor Button (GameObject wall)
	{
		GameObject button = Body ("Button");
		Add<AudioSource> (button);
		PuzzleWallDoor door = Add<PuzzleWallDoor> (button);
		door.DoorButton = button;
		door.WallDoor = wall;
		door.isHitByPlayer = true;
		door.MoveOnX = 0.05f;
		return door;
	}

	[Fact]
	public void AButtonSlidesItsDoorOpenAndStops ()
	{
		GameObject player = Body ("Player", "Player");
		GameObject rock = Body ("Rock", "Rock");
		GameObject wall = Obj ("Wall");
		Add<AudioSource> (wall);
		PuzzleWallDoor door = Button (wall);
		door.isButton = true;
		door.isOnZ = true;
		door.OpenedPosition = -0.5f;
		Engine.Step ();

		// The rock does nothing because only isHitByPlayer is set, so the collider stays on until
		// the player presses.
		Engine.Contact (rock, door.gameObject, "OnTriggerEnter");
		Assert.True (door.DoorButton.GetComponent<Collider> ().enabled);
		Engine.Contact (player, door.gameObject, "OnTriggerEnter");
		Assert.False (door.DoorButton.GetComponent<Collider> ().enabled);
		Assert.Equal (0.05f, door.DoorButton.transform.position.x);
		Assert.True (wall.GetComponent<AudioSource> ().isPlaying);
		// The door starts moving between 0.28 and 0.32 s after the press and stops between 5.22
		// and 5.42 s.
		Engine.Run (0.28f);
		Assert.False (door.isOpeningDoor);
		Engine.Run (0.04f);
		Assert.True (door.isOpeningDoor);
		Engine.Run (4.9f);
		Assert.True (door.isOpeningDoor);
		Engine.Run (0.2f);
		Assert.False (door.isOpeningDoor);
		Assert.False (wall.GetComponent<AudioSource> ().isPlaying);
		float z = wall.transform.position.z;
		// The wall ends within 0.002 past OpenedPosition -0.5 and is still there a second later.
		Assert.InRange (z, -0.502f, -0.5f);
		Engine.Run (1);
		Assert.Equal (z, wall.transform.position.z);
	}

	[Fact]
	public void ARockPressesARockButtonAndAReversedDoorOpensTheOtherWay ()
	{
		GameObject rock = Body ("Rock", "Rock");
		GameObject wall = Obj ("Wall");
		Add<AudioSource> (wall);
		PuzzleWallDoor door = Button (wall);
		door.isButton = true;
		door.isHitByPlayer = false;
		door.isHitByRock = true;
		door.isOnX = true;
		door.MoveInReverse = true;
		door.OpenedPosition = 0.3f;
		Engine.Step ();
		Engine.Contact (rock, door.gameObject, "OnTriggerEnter");
		Engine.Run (4);
		Assert.False (door.isOpeningDoor);
		// With MoveInReverse the wall ends between 0.3 and 0.302, on the opposite side of its
		// start from the first test's wall.
		Assert.InRange (wall.transform.position.x, 0.3f, 0.302f);
	}

	[Fact]
	public void AFlipSwitchSpringsBackAndAMultiSwitchStaysPressed ()
	{
		GameObject player = Body ("Player", "Player");
		PuzzleWallDoor flip = Button (Obj ("Wall"));
		flip.isFlipSwitch = true;
		flip.FlipSwitchTimer = 2;
		PuzzleWallDoor multi = Button (Obj ("Wall2"));
		multi.isMultiSwitch = true;
		Engine.Step ();

		Engine.Contact (player, flip.gameObject, "OnTriggerEnter");
		Engine.Contact (player, multi.gameObject, "OnTriggerEnter");
		Assert.False (flip.DoorButton.GetComponent<Collider> ().enabled);
		Assert.Equal (0.05f, flip.DoorButton.transform.position.x);
		Assert.False (multi.DoorButton.GetComponent<Collider> ().enabled);
		// The flip switch stays down at 1.9 s and is back up, with its collider on and x at 0, by
		// 2.1 s, just past FlipSwitchTimer 2. The multi switch stays down and opens no door.
		Engine.Run (1.9f);
		Assert.False (flip.DoorButton.GetComponent<Collider> ().enabled);
		Engine.Run (0.2f);
		Assert.True (flip.DoorButton.GetComponent<Collider> ().enabled);
		Assert.Equal (0f, flip.DoorButton.transform.position.x);
		Assert.False (multi.DoorButton.GetComponent<Collider> ().enabled);
		Assert.Equal (0.05f, multi.DoorButton.transform.position.x);
		Assert.False (multi.isOpeningDoor);
	}

	[Fact]
	public void ARockThrowerThrowsOnlyWhileThePlayerIsNear ()
	{
		GameObject player = Obj ("Player", "Player");
		// With DistanceFromPlayer 5, a player at x 20 keeps the thrower off and one at x 3 turns
		// it on.
		player.transform.position = new Vector3 (20, 0, 0);
		GameObject thrower = Obj ("RockThrower");
		RockThrower rocks = Add<RockThrower> (thrower);
		rocks.enabled = false;
		rocks.RockPrefab = Prefab ("Rock", "Rock");
		Add<Rigidbody> (rocks.RockPrefab).useGravity = false;
		rocks.DirectionX = 2;
		ScriptDelayFromPlayer delay = Add<ScriptDelayFromPlayer> (Obj ("Delay"));
		delay.ObjectToDelay = thrower;
		delay.DistanceFromPlayer = 5;
		delay.isRockThrower = true;
		Engine.Run (3);
		Assert.Null (GameObject.Find ("Rock(Clone)"));

		player.transform.position = new Vector3 (3, 0, 0);
		// One step enables the thrower and the next throws, which sets RockUsed.
		Engine.Step ();
		Assert.True (rocks.enabled);
		Engine.Step ();
		GameObject first = rocks.RockUsed;
		Assert.NotNull (first);
		Engine.Run (0.3f);
		// Gravity is off on the rock prefab, so its velocity stays exactly DirectionX along x.
		Assert.Equal (new Vector3 (2, 0, 0), rocks.RockUsed.GetComponent<Rigidbody> ().velocity);
		Engine.Run (0.3f);
		Assert.Null (rocks.RockUsed);
		// The first approach starts one throw loop, not two.
		int thrown = GameObject.FindGameObjectsWithTag ("Rock").Length;
		Assert.Equal (1, thrown);
		// The next throw comes between 5.3 and 5.6 s after the first: 0.6 s have run, 4.7 s more
		// finds none, and 0.3 s more finds one.
		Engine.Run (4.7f);
		Assert.Equal (thrown, GameObject.FindGameObjectsWithTag ("Rock").Length);
		Engine.Run (0.3f);
		Assert.True (GameObject.FindGameObjectsWithTag ("Rock").Length > thrown);
		Assert.NotEqual (first, rocks.RockUsed);
		thrown = GameObject.FindGameObjectsWithTag ("Rock").Length;

		player.transform.position = new Vector3 (20, 0, 0);
		Engine.Step ();
		Assert.False (rocks.enabled);
		// Away from the player the thrower makes no rocks in 12 s, more than two throw intervals.
		Engine.Run (12);
		Assert.Equal (thrown, GameObject.FindGameObjectsWithTag ("Rock").Length);

		player.transform.position = new Vector3 (3, 0, 0);
		Engine.Run (0.3f);
		// On coming back, a rock is thrown within 0.3 s instead of after a full interval.
		Assert.Equal (thrown + 1, GameObject.FindGameObjectsWithTag ("Rock").Length);
	}

	[Fact]
	public void AShockwaveBreaksARockAndRevealsWhatItHid ()
	{
		GameObject shock = Body ("ShockCollider", "ShockCollider");
		GameObject rock = Body ("Rock");
		Add<Rigidbody> (rock);
		Add<AudioSource> (rock);
		Add<DestroyOverDistance> (rock).MaxDistance = 1;
		Add<DestroyOverTime> (rock).LifeTime = 3;
		RocksToBreak breakable = Add<RocksToBreak> (rock);
		breakable.isHidingObject = true;
		breakable.isHidingLight = true;
		breakable.OriginalScale = 1;
		breakable.ObjectToHide = Obj ("HiddenLight");
		// Gravity points along +x here, so the freed rock's fall shows as a growing x.
		// Physics.gravity is a static field, so this value stays in place after the test.
		Physics.gravity = new Vector3 (1, 0, 0);
		Engine.Step ();
		// Before any shock, the light is off at a tenth of OriginalScale, and the rock is held
		// kinematic with DestroyOverTime off, so its 3 s LifeTime does not run even over 5 s.
		Assert.False (breakable.ObjectToHide.activeSelf);
		Assert.Equal (0.1f, breakable.ObjectToHide.transform.localScale.x);
		Assert.True (rock.GetComponent<Rigidbody> ().isKinematic);
		Assert.False (rock.GetComponent<DestroyOverTime> ().enabled);
		Engine.Run (5);
		Assert.Equal (Vector3.zero, rock.transform.position);

		Engine.Contact (shock, rock, "OnTriggerEnter");
		// The light appears between 0.35 and 0.85 s after the hit, when the rock is freed and its
		// lifetime starts.
		Engine.Run (0.35f);
		Assert.False (breakable.ObjectToHide.activeSelf);
		Engine.Run (0.5f);
		Assert.True (breakable.ObjectToHide.activeSelf);
		Assert.False (rock.GetComponent<Rigidbody> ().isKinematic);
		Assert.True (rock.GetComponent<DestroyOverTime> ().enabled);
		Engine.Run (0.2f);
		Assert.Equal (1.1f, breakable.ObjectToHide.transform.localScale.x, 3);
		Assert.True (rock.transform.position.x > 0);
		// A second shockwave grows the light once more, and no further.
		Engine.Contact (shock, rock, "OnTriggerEnter");
		// Falling along the level's gravity, it lies past MaxDistance before its LifeTime is up.
		Engine.Run (1.5f);
		Assert.True (rock == null);
		Assert.Equal (1.2f, breakable.ObjectToHide.transform.localScale.x, 3);
		Assert.True (breakable.ObjectToHide != null);
	}

	[Fact]
	public void AFallenRockIsRemovedOnceItMovesFarFromWhereItRested ()
	{
		GameObject rock = Body ("Rock");
		Add<DestroyOverDistance> (rock).MaxDistance = 1;
		// The first step fixes the rest point; against MaxDistance 1, a move of 0.9 keeps the rock
		// and 1.1 removes it.
		Engine.Step ();
		rock.transform.position = new Vector3 (0, -0.9f, 0);
		Engine.Step ();
		Assert.True (rock != null);
		rock.transform.position = new Vector3 (0, -1.1f, 0);
		Engine.Step ();
		Assert.True (rock == null);
	}

	[Fact]
	public void LightningBoltsHurtOnceAndFade ()
	{
		GameObject player = Body ("Player", "Player");
		PlayerHealth health = Add<PlayerHealth> (player);
		// Health is disabled so that only the bolt changes CurHealth; one hit takes it from 50 to
		// 38.
		health.enabled = false;
		health.CurHealth = 50;
		GameObject source = Obj ("LightningSource");
		Add<AudioSource> (source);
		LightningSelect select = Add<LightningSelect> (source);
		select.isLightningSource = true;
		select.LightningPrefab = Prefab ("Bolt", "Bolt");
		Add<Renderer> (select.LightningPrefab);
		Add<Collider> (select.LightningPrefab);
		Add<LightningSelect> (select.LightningPrefab).isLightningBolt = true;
		select.LightningPrefab.GetComponent<LightningSelect> ().LightningHitPrefab = Prefab ("Hit");
		Engine.Step ();

		RunUntil (() => GameObject.Find ("Bolt(Clone)") != null, 5.1f);
		GameObject bolt = GameObject.Find ("Bolt(Clone)");
		Engine.Step ();
		LightningSelect shape = bolt.GetComponent<LightningSelect> ();
		Assert.InRange (shape.LightningCounter, 1, 4);
		// LightningCounter picks one of four shapes and its y offset; a counter of 3, for example,
		// gives 0.52.
		Assert.Equal (new[] { 0, 0.25f, 0.52f, 0.76f } [shape.LightningCounter - 1], shape.offsetY);
		Assert.True (shape.myColor.a < 1);

		Engine.Contact (player, bolt, "OnTriggerEnter");
		Assert.Equal (38f, health.CurHealth);
		Assert.Equal (player.transform, GameObject.Find ("Hit(Clone)").transform.parent);
		Engine.Contact (player, bolt, "OnTriggerEnter");
		Assert.Equal (38f, health.CurHealth);
		// A second touch did no damage. Within a second the collider turns off and the color fades
		// to fully clear.
		RunUntil (() => !bolt.GetComponent<Collider> ().enabled, 1);
		Assert.Equal (Color.clear, shape.myColor);

		// The source keeps spawning: within another 5.1 s, two objects carry the Bolt tag.
		RunUntil (() => GameObject.FindGameObjectsWithTag ("Bolt").Length == 2, 5.1f);
	}
}
