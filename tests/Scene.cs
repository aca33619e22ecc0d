using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is static state, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Builds scenes for the tests as the editor would: objects, tags, components and the public fields
/// that the inspector sets. Every test starts from a reset engine.
/// </summary>
public abstract class Scene
{
	protected Scene ()
	{
		Engine.Reset ();
		UnityEngine.Random.InitState (7);
	}

	protected static GameObject Obj (string name, string tag = "Untagged", bool active = true)
	{
		GameObject go = new GameObject (name);
		go.tag = tag;
		go.SetActive (active);
		return go;
	}

	protected static T Add<T> (GameObject go) where T : Component, new()
	{
		return go.AddComponent<T> ();
	}

	// An object with a collider, that contacts reach.
	protected static GameObject Body (string name, string tag = "Untagged")
	{
		GameObject go = Obj (name, tag);
		Add<Collider> (go);
		return go;
	}

	// A story zone with one flag ticked, calling the level script on the controller.
	protected static GameObject Zone (GameObject controller, string flag)
	{
		GameObject zone = Body (flag + "Zone");
		LevelTriggers trigger = Add<LevelTriggers> (zone);
		trigger.GameController = controller;
		typeof (LevelTriggers).GetField (flag).SetValue (trigger, true);
		return zone;
	}

	// A button's PuzzleWallDoor and the wall it moves.
	protected static PuzzleWallDoor Door (GameObject button)
	{
		PuzzleWallDoor door = Add<PuzzleWallDoor> (button);
		door.DoorButton = button;
		Add<Collider> (button);
		Add<AudioSource> (button);
		door.WallDoor = Obj ("WallDoor");
		Add<AudioSource> (door.WallDoor);
		return door;
	}

	protected static GameObject Prefab (string name, string tag = "Untagged")
	{
		GameObject go = Obj (name, tag);
		Engine.Prefab (go);
		return go;
	}

	protected static Animation Clips (GameObject go, params string[] names)
	{
		Animation animation = go.GetComponent<Animation> () ?? go.AddComponent<Animation> ();
		foreach (string clip in names)
			animation.AddClip (new AnimationClip (), clip);
		return animation;
	}

	// Gives every public object field that is still empty an object of its own, as a scene does:
	// arrays get 17 entries, enough for the evolution parts.
	protected static T Fill<T> (T script) where T : MonoBehaviour
	{
		foreach (FieldInfo field in script.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
			if (field.GetValue (script) != null)
				continue;
			Type type = field.FieldType;
			if (type == typeof (GameObject))
				field.SetValue (script, Obj (field.Name));
			else if (type == typeof (GameObject[])) {
				GameObject[] items = new GameObject[17];
				for (int i = 0; i < items.Length; i++)
					items [i] = Obj (field.Name + i);
				field.SetValue (script, items);
			} else if (type == typeof (Transform))
				field.SetValue (script, Obj (field.Name).transform);
			else if (typeof (Component).IsAssignableFrom (type))
				field.SetValue (script, typeof (GameObject).GetMethod ("AddComponent").MakeGenericMethod (type).Invoke (Obj (field.Name), null));
			else if (type == typeof (Material))
				field.SetValue (script, new Material ());
			else if (type == typeof (AudioClip))
				field.SetValue (script, new AudioClip ());
			else if (type == typeof (System.Collections.Generic.List<GameObject>))
				field.SetValue (script, new System.Collections.Generic.List<GameObject> ());
			else if (type == typeof (AudioClip[]))
				field.SetValue (script, new[] { new AudioClip () });
		}
		return script;
	}

	// A level's GameController with its script, every field set, and a fader on VirtualJoy.
	protected static T Level<T> () where T : MonoBehaviour, new()
	{
		T level = Add<T> (Obj ("GameController", "GameController"));
		FieldInfo joy = typeof (T).GetField ("VirtualJoy");
		if (joy != null) {
			GameObject canvas = Obj ("VirtualJoy");
			Add<Canvas> (canvas);
			Add<FadeInAndOut> (canvas).Fader = Add<Image> (Obj ("JoyFader"));
			joy.SetValue (level, canvas);
		}
		return Fill (level);
	}

	// The player as the levels hold it: health, movement, body and eyelashes, the light charger and
	// trail, and the canvas whose fader the health script drives.
	protected sealed class Player
	{
		public GameObject Root = Obj ("Player", "Player");
		public PlayerHealth Health;
		public GameObject Body = Obj ("PlayerBody", "PlayerBody");
		public GameObject Eyelashes = Obj ("Eyelashes", "Eyelashes");
		public FadeInAndOut Fade;
		public Image Fader;

		public Player ()
		{
			Add<Collider> (Root);
			Clips (Root, "Idle", "EyesOpen", "EyesClose");
			Add<AndroidMovement> (Root);
			Health = Add<PlayerHealth> (Root);
			Add<Renderer> (Body);
			Add<Renderer> (Eyelashes);
			Add<ParticleSystem> (Obj ("PlayerLightCharger", "PlayerLightCharger"));
			Add<ParticleSystem> (Obj ("PlayerTrail", "PlayerTrail"));
			GameObject canvas = Obj ("Canvas");
			Health.CanvasUsed = Add<Canvas> (canvas);
			Fade = Add<FadeInAndOut> (canvas);
			Fader = Add<Image> (Obj ("Fader"));
			Fader.color = Color.clear;
			Fade.Fader = Fader;
			Health.Fader = Fader;
			Health.HealthBar = Obj ("HealthBar");
			Health.GameOverImage = Obj ("GameOverImage");
			Health.Quote = Add<Text> (Obj ("Quote"));
			Health.QuoteBy = Add<Text> (Obj ("QuoteBy"));
			Health.RespawnEffectPrefab = Prefab ("RespawnEffect");
		}
	}

	// Runs the frames until the condition holds, and fails past the time given.
	protected static void RunUntil (Func<bool> condition, float seconds)
	{
		for (float t = 0; !condition (); t += Engine.FrameTime) {
			Assert.True (t < seconds, "not reached within " + seconds + " s");
			Engine.Step ();
		}
	}

	protected static string Printed (Action action)
	{
		TextWriter console = Console.Out;
		StringWriter captured = new StringWriter ();
		Console.SetOut (captured);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return captured.ToString ();
	}
}
