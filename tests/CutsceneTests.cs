/*
 * Plays the teaser and ending cutscenes and two small platform scripts in the test engine,
 * checking state at set moments of simulated time. Each cutscene test builds its objects, takes
 * one Engine.Step so the scripts start, then calls Engine.Run with durations that add up along one
 * timeline. Every check is therefore tied to the total time since that first step, and changing
 * one Run shifts every later check. The ending tests set the static PlayerPrefs values they need
 * before building the scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CutsceneTests : Scene
{
	/// <summary>
	/// Gives a camera the saturation effect with a material and a starting value; both cutscenes
	/// are expected to drop it to 0 on their first step and then raise it again.
	/// </summary>
	static void Camera (GameObject camera, float saturation)
	{
		RenderImage effect = Add<RenderImage> (camera);
		effect.SaturationMaterial = new Material ();
		effect.saturationAmount = saturation;
	}

	[Fact]
	public void TheTeaserPlaysItsTimelineAndReturnsToTheMenu ()
	{
		Cursor.visible = true;
		TeaserPlay teaser = Fill (Add<TeaserPlay> (Obj ("Teaser")));
		Clips (teaser.PlayerTeaser, "Move");
		teaser.PlayerTeaser.transform.position = new Vector3 (5, 0, 0);
		// Each effect field is read by name through reflection and passed to Engine.Prefab; the
		// later finds of names ending in (Clone) look for copies of these. A renamed field makes
		// GetField return null, and the loop throws.
		foreach (string effect in new[] { "Sonar", "Gravity", "Shock", "EvolveUp" })
			Engine.Prefab ((GameObject)typeof (TeaserPlay).GetField (effect).GetValue (teaser));
		LookAtTheTarget look = Add<LookAtTheTarget> (teaser.Camera1);
		look.isBoss = true;
		look.Target = teaser.PlayerTeaser.transform;
		Camera (teaser.Camera1, 0.7f);
		FadeInAndOut fade = Add<FadeInAndOut> (teaser.CanvasUsed.gameObject);
		fade.Fader = teaser.Fader;
		teaser.Fader.color = Color.black;
		fade.FadeIntoGame = true;
		RenderImage image = teaser.Camera1.GetComponent<RenderImage> ();

		Engine.Step ();
		Assert.False (Cursor.visible);
		Assert.Equal (0f, image.saturationAmount);
		Assert.False (look.enabled);
		Assert.Equal (4f, teaser.PlayerTeaser.GetComponent<Animation> () ["Move"].speed);
		Assert.False (teaser.Whatis.activeSelf);
		// Times add up from the first step: 1, 5, 6, 11.1, 17.1, 29.1, 31.3, 41.2 and 43.1 s.
		Engine.Run (1);
		Assert.True (teaser.Whatis.activeSelf);
		Assert.True (teaser.Fader.color.a < 0.2f);
		Engine.Run (4);
		Assert.True (look.enabled);
		Assert.True (teaser.AudioMusic.activeSelf);
		Engine.Run (1);
		Assert.False (teaser.Whatis.activeSelf);
		Assert.NotEqual (Quaternion.identity, teaser.Camera1.transform.rotation);
		// At 6 s the saturation has only reached about 0.011, and the material's _Saturation
		// mirrors the field.
		Assert.InRange (image.saturationAmount, 0.01f, 0.012f);
		Assert.Equal (image.saturationAmount, image.SaturationMaterial.GetFloat ("_Saturation"));

		Engine.Run (5.1f);
		Assert.Equal (teaser.PlayerTeaser.transform, GameObject.Find ("EvolveUp(Clone)").transform.parent);
		Engine.Run (6);
		Assert.NotNull (GameObject.Find ("Sonar(Clone)"));
		Engine.Run (12);
		Assert.NotNull (GameObject.Find ("Shock(Clone)"));
		Engine.Run (2.2f);
		Assert.NotNull (GameObject.Find ("Gravity(Clone)"));
		// At 41.2 s the fade back has begun at speed 7, but no scene has loaded yet, so the active
		// name is still empty.
		Engine.Run (9.9f);
		Assert.False (look.enabled);
		Assert.True (fade.FadeIntoOriginal);
		Assert.Equal (7f, fade.fadeSpeed);
		float saturation = image.saturationAmount;
		Assert.InRange (saturation, 0.7f, 1);
		Assert.Equal ("", SceneManager.GetActiveScene ().name);
		// At 43.1 s the screen is nearly black, saturation has risen past its 41.2 s value, and
		// MainMenu is active.
		Engine.Run (1.9f);
		Assert.True (teaser.Fader.color.a > 0.95f);
		Assert.True (image.saturationAmount > saturation);
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
	}

	/// <summary>
	/// Builds an ending with three NPCs, each with a Move clip and a renderer. NPCRenderers is the
	/// same array as NPCGroup, so index 0 is the same object in both.
	/// </summary>
	WinnerPlay BuildEnding ()
	{
		WinnerPlay ending = Fill (Add<WinnerPlay> (Obj ("Ending")));
		Clips (ending.PlayerTeaser, "Move");
		Add<Renderer> (ending.PlayerBody);
		foreach (GameObject part in ending.EvolutionParts)
			Add<Renderer> (part);
		Add<Animator> (ending.Camera1);
		Camera (ending.CameraItself, 0.5f);
		Add<FadeInAndOut> (ending.CanvasUsed.gameObject).Fader = Add<Image> (ending.Fader);
		ending.NPCGroup = ending.NPCGroup.Take (3).ToArray ();
		foreach (GameObject npc in ending.NPCGroup)
			Clips (npc, "Move");
		ending.NPCRenderers = ending.NPCGroup;
		foreach (GameObject npc in ending.NPCRenderers)
			Add<Renderer> (npc);
		Engine.Prefab (ending.Sona);
		return ending;
	}

	[Fact]
	public void TheEndingShowsTheResultsThenCreditsAndButtons ()
	{
		// These are set before BuildEnding so the first step reads them: 20 people shows as 60%,
		// evolution 3 as 75%, and a volume of 80 becomes a listener volume of 0.8.
		PlayerPrefs.SetInt ("PeopleConvinced", 20);
		PlayerPrefs.SetInt ("Evolution", 3);
		PlayerPrefs.SetFloat ("AudioVolume", 80);
		WinnerPlay ending = BuildEnding ();
		RenderImage image = ending.CameraItself.GetComponent<RenderImage> ();
		Engine.Step ();
		Assert.Equal ("60%", ending.OthersPercentage.text);
		Assert.Equal ("75%", ending.EvolutionPercentage.text);
		Assert.Equal ("100%", ending.SpecialPercentage.text);
		Assert.False (ending.OthersPercentage.enabled);
		Assert.False (ending.OthersText.activeSelf);
		Assert.True (ending.EvolutionParts [7].activeSelf);
		Assert.False (ending.EvolutionParts [8].activeSelf);
		Assert.Equal (0.8f, AudioListener.volume, 3);
		Assert.Equal (0f, image.saturationAmount);
		Assert.False (ending.NPCRenderers [0].GetComponent<Renderer> ().enabled);
		Engine.Run (1);
		Assert.InRange (ending.NPCGroup [0].transform.position.z, 4.9f, 5.2f);

		// Totals: 10.1 s when the NPCs appear and Sona is attached, 34.3 s still before the
		// results, 34.6 s when they show, and 38.6 s with the credits and buttons.
		Engine.Run (9.1f);
		Assert.True (ending.NPCRenderers [0].GetComponent<Renderer> ().enabled);
		Assert.Equal (ending.PlayerTeaser.transform, GameObject.Find ("Sona(Clone)").transform.parent);
		Assert.InRange (image.saturationAmount, 0.1f, 0.25f);
		Assert.Equal (image.saturationAmount, image.SaturationMaterial.GetFloat ("_Saturation"));
		Engine.Run (24.2f);
		Assert.False (ending.GameCompleted.activeSelf);
		Engine.Run (0.3f);
		Assert.True (ending.GameCompleted.activeSelf);
		Assert.True (ending.OthersPercentage.enabled);
		Assert.True (ending.EvolutionText.activeSelf);
		Assert.False (ending.PlayerBody.GetComponent<Renderer> ().enabled);
		Assert.False (ending.Camera1.GetComponent<Animator> ().enabled);
		Assert.True (Cursor.visible);
		Assert.Equal (1f, image.saturationAmount);
		Assert.False (ending.Credits.activeSelf);
		Engine.Run (4);
		Assert.True (ending.Credits.activeSelf);
		Assert.True (ending.ButtonMainMenu.activeSelf);
		Assert.True (ending.ButtonYoutube.activeSelf);

		// The scene name changes right after the call, with no step in between.
		ending.MainMenu ();
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void AFullyEvolvedEndingShowsEveryPart ()
	{
		PlayerPrefs.SetInt ("PeopleConvinced", 33);
		PlayerPrefs.SetInt ("Evolution", 4);
		WinnerPlay ending = BuildEnding ();
		Engine.Step ();
		Assert.Equal ("100%", ending.OthersPercentage.text);
		Assert.Equal ("100%", ending.EvolutionPercentage.text);
		Assert.All (ending.EvolutionParts, p => Assert.True (p.activeSelf));
		Assert.Equal (100, ending.CurEvolution);
	}
}

public class PlatformTests : Scene
{
	[Fact]
	public void SteamLogsThePersonaNameOnlyWhenSignedIn ()
	{
		// SteamManager reads this variable each time it is asked, so it must be set before the
		// step that starts SteamScript.
		System.Environment.SetEnvironmentVariable ("STEAM_PERSONA_NAME", "Young One");
		try {
			Add<SteamScript> (Obj ("Steam"));
			Assert.Contains ("Young One", Printed (Engine.Step));
		} finally {
			// It is cleared in finally so that a failed assertion does not leave Steam counted as
			// started for later code.
			System.Environment.SetEnvironmentVariable ("STEAM_PERSONA_NAME", null);
		}
		Add<SteamScript> (Obj ("Steam"));
		Assert.Equal ("", Printed (Engine.Step));
	}

	[Fact]
	public void InteractionFindsTheMapAndThePlayerByTag ()
	{
		// One Interaction is made before the tagged map and player and one after; both find them
		// on the same first step.
		Interaction found = Add<Interaction> (Obj ("Interaction"));
		GameObject map = Obj ("Map", "Map");
		GameObject player = Obj ("Player", "Player");
		Interaction missing = Add<Interaction> (Obj ("Interaction"));
		Engine.Step ();
		Assert.Equal (map, found.Map);
		Assert.Equal (player, found.Player);

		map.SetActive (false);
		Object.Destroy (player);
		Engine.Step ();
		missing.Start ();
		Assert.Null (missing.Map);
		// The test uses == instead of Assert.Null, so a destroyed object that is still referenced
		// counts as null.
		Assert.True (missing.Player == null);
	}
}
