/*
 * Runs the demo level's scripted tutorial dialogue. Start clears saved evolution progress, hides
 * the evolution parts, ability buttons and dialogue box, sets sideways gravity, then starts the
 * opening sequence. Each sequence is a coroutine that shows one line at a time in DialogueText and
 * TextWindow, holds it for a fixed number of seconds, hides it, and pauses before the next. Lines
 * are typed by LetterProgress, which reads the shared Message field, so each line sets Message
 * before clearing the text and starting it. The public Demo methods stop whatever is running on
 * this component and start a new sequence, so the new one replaces the one in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameScriptLevelDEMO : MonoBehaviour
{
	/// <summary>
	/// Each line is written here in full, copied to Message, then emptied so LetterProgress can
	/// rebuild it letter by letter.
	/// </summary>
	[SerializeField]
	public Text DialogueText;
	/// <summary>
	/// Full text of the line being typed; LetterProgress reads it when it starts, so it must be set
	/// before that coroutine is started.
	/// </summary>
	public string Message;
	public GameObject TextWindow;
	/// <summary>
	/// Saved volume on a 0–100 scale, converted in Start to the listener's 0–1 range.
	/// </summary>
	public float VolumeLevel;

	/// <summary>
	/// Filled in Start by tag lookup, replacing any Inspector value; SpecialGravity uses its
	/// transform.
	/// </summary>
	public GameObject Player;
	/// <summary>
	/// Covers the screen through the first four opening lines and is hidden just before the fifth.
	/// </summary>
	public GameObject BlockerScreen;

	/// <summary>
	/// The five ability buttons start hidden; of them, only ButtonGravity is shown again, by
	/// SpecialGravity.
	/// </summary>
	public GameObject ButtonGravity;
	public GameObject ButtonShockWave;
	public GameObject ButtonDarkShield;
	public GameObject ButtonLightBoost;
	public GameObject ButtonEcholocation;

	/// <summary>
	/// Spawned on the player when the gravity ability unlocks.
	/// </summary>
	public GameObject SOAUnlockedPrefab;

	/// <summary>
	/// Each entry is deactivated in Start, so no entry may be null.
	/// </summary>
	public GameObject[] EvolutionParts;


	void Start () 
	{
		// Seeds Message from the text the box holds in the scene; the first sequence replaces it
		// before any typing happens.
		Message = DialogueText.text;
		VolumeLevel = PlayerPrefs.GetFloat ("AudioVolume");
		// The stored value is divided by 100, e.g. 75 gives 0.75; a missing key reads as 0 and
		// mutes all audio.
		AudioListener.volume = VolumeLevel/100;

		//Kills Previous Data
		PlayerPrefs.SetInt ("EvolveUnit1", 0);
		// The four unit flags are set to 0 so the demo starts with none of them set, whatever an
		// earlier session saved.
		PlayerPrefs.SetInt ("EvolveUnit2", 0);
		PlayerPrefs.SetInt ("EvolveUnit3", 0);
		PlayerPrefs.SetInt ("EvolveUnit4", 0);

		foreach(GameObject go in EvolutionParts)
		{
			go.SetActive (false);
		}



		// Must have run before SpecialGravity, which spawns its effect at the player's transform.
		Player = GameObject.FindWithTag ("Player");
		// Replaces the global gravity with a pull of strength 1 along positive X; it stays that
		// way until something else sets Physics.gravity.
		Physics.gravity = new Vector3 (1f, 0f, 0f);

		//Kill Previous Data
		PlayerPrefs.SetInt ("Evolution", 0);

		BlockerScreen.SetActive (true);

		ButtonGravity.SetActive (false);
		ButtonShockWave.SetActive (false);
		ButtonDarkShield.SetActive (false);
		ButtonLightBoost.SetActive (false);
		ButtonEcholocation.SetActive (false);

		// The dialogue box starts hidden; TutorialBeginning first shows it after its opening
		// 4-second wait.
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		// If a Demo method runs before this sequence reaches about 29 s, the sequence is stopped
		// and BlockerScreen stays active.
		StartCoroutine(TutorialBeginning());
	}

	/// <summary>
	/// Each Demo method stops every coroutine on this component, including a half-typed
	/// LetterProgress, before starting its sequence; without that the old sequence would keep
	/// rewriting DialogueText and Message and two lines would interleave.
	/// </summary>
	public void DemoDarkness()
	{
		StopAllCoroutines ();
		StartCoroutine(DarknessStillFound());
	}

	public void DemoCrystalChamber()
	{
		StopAllCoroutines ();
		StartCoroutine(CrystalChambers());
	}

	public void DemoDarkPath()
	{
		StopAllCoroutines ();
		StartCoroutine(DarkPath());
	}

	public void DemoTheLight()
	{
		StopAllCoroutines ();
		StartCoroutine(TheLight());
	}

	public void DemoDarknessMove()
	{
		StopAllCoroutines ();
		StartCoroutine(DarknessMove());
	}

	public void DemoAlmostThere()
	{
		StopAllCoroutines ();
		StartCoroutine(AlmostThere());
	}

	public void DemoSpecialGravity()
	{
		StopAllCoroutines ();
		StartCoroutine(SpecialGravity());
	}

	public void DemoCheckPoint()
	{
		StopAllCoroutines ();
		StartCoroutine(CheckPoint());
	}


	//----Dialogue Scripting------------------------------------

	IEnumerator LetterProgress()
	{
		// ToCharArray runs once when the loop begins, so changing Message mid-loop does not affect
		// this run; its old letters would keep being appended even after another line has started.
		foreach (char letter in Message.ToCharArray())
		{
			DialogueText.text += letter;
			// Each letter waits at least 0.015 s and at least one frame, so a 60-letter line takes
			// about a second at 60 frames per second; every hold below is longer than its line's
			// typing time, which keeps one line's letters from spilling into the next.
			yield return new WaitForSeconds(0.015f);
		}
	}		


	/// <summary>
	/// Opening tutorial: after 4 s it shows four lines separated by 1 s gaps, uncovers the screen,
	/// then shows a fifth line.
	/// </summary>
	IEnumerator TutorialBeginning()
	{
		yield return new WaitForSeconds (4f);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("Welcome to the demo of Forbidden Light Young One.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (4f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds (1f);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("You'r light will shine brightly in this dark and unforgiving place.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (6f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds (1f);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("This demo will demonstrate some of the key gameplay mechanics and a view on what is to come.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (6f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds (1f);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("The controller to the bottom right lets you move around the darkness.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (5f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds (1f);
		// Reached after 4+4+1+6+1+6+1+5+1 = 29 s; the screen behind the blocker is uncovered only
		// from here.
		BlockerScreen.SetActive (false);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("Move to the light behind you to recharge you'r light, then follow the cave.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (6f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

	}

	/// <summary>
	/// As an IEnumerator it does nothing when merely called; a caller must pass it to
	/// StartCoroutine, and on this component if later Demo calls are to stop it.
	/// </summary>
	public IEnumerator WellDone()
	{
		// The hide-then-show at the start of each sequence happens within one frame, so the box
		// simply reappears with the new line.
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("Well done Young One.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (2f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}

	/// <summary>
	/// Five lines held 3–5 s with 1 s gaps, 24 s in all; a Demo call during it cuts it off
	/// mid-line.
	/// </summary>
	IEnumerator DarknessStillFound()
	{
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("Careful Young One, The Darkness lies ahead.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (3f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds (1f);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("Darkness that is 'STILL' cannot see you.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (3f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds (1f);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("If the darkness senses your presents it will drain your light source.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (5f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds (1f);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("If you cannot avoid the darkness, you must go through it.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (5f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds (1f);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("Go though the darkness...very slowly.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (4f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

	}

	/// <summary>
	/// A single line held 8 s.
	/// </summary>
	IEnumerator CrystalChambers()
	{
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("Just ahead is a Crystal Chamber, crystals that have broken free you can absorb it's light source.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (8f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}

	/// <summary>
	/// Three lines held 7 s each with 1 s gaps, 23 s in all.
	/// </summary>
	IEnumerator DarkPath()
	{
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("Ahead of you is a dark area, these areas drain your light source regardless.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (7f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds (1f);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("Do not be tempted to stray into the path of darkness, only the light is safe.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (7f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds (1f);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("If you risk these dark areas do not stay inside for long and move fast.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (7f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}

	/// <summary>
	/// Three lines held 5, 6 and 5 s with 1 s gaps, 18 s in all.
	/// </summary>
	IEnumerator TheLight()
	{
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("Well done Young One, but you have lost a little of your light.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (5f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds (1f);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("Sometimes the warmth of light will break through these walls of darkness.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (6f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds (1f);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("If you find the warm glow of light, let it heal you.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (5f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}

	/// <summary>
	/// Three lines held 5, 5 and 4 s with 1 s gaps, 16 s in all.
	/// </summary>
	IEnumerator DarknessMove()
	{
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("If the darkness finds you, escape as fast as you can Young One.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (5f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds (1f);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("If you hide your light, the darkness will pass you without harm.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (5f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds (1f);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("Find a place to rest and shelter your light.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (4f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}
		
	IEnumerator SpecialGravity()
	{
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		// Spawned at the player's position and rotation, then parented to the player so the effect
		// moves with it.
		GameObject UnlockEffect = Instantiate (SOAUnlockedPrefab, Player.transform.position, Player.transform.rotation);
		UnlockEffect.transform.parent = Player.transform;


		yield return new WaitForSeconds (0.5f);
		// The button appears 0.5 s after the effect, and the first line starts another 0.5 s
		// later; the whole sequence lasts 0.5+0.5+4+1+9 = 15 s.
		ButtonGravity.SetActive (true);

		yield return new WaitForSeconds (0.5f);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("Special Ability Unlocked:  'Reduce Gravity'.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (4f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds (1f);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("You have developed the ability to slow gravity.  Any objects affected will reduce greatly in fall.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (9f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}

	/// <summary>
	/// Its first gap is 2 s rather than the usual 1 s; 3+2+5+1+2 = 13 s in all.
	/// </summary>
	IEnumerator AlmostThere()
	{
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("You'r almost there Young One.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (3f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds (2f);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("The path ahead will be dangerous but the light will protect you.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (5f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds (1f);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("Find the light.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (2f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}
		
	/// <summary>
	/// Three lines held 4, 5 and 6 s with 1 s gaps, 17 s in all.
	/// </summary>
	IEnumerator CheckPoint()
	{
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("You have found a Source of Light Young One.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (4f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds (1f);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("Along the path you travel you may find sources of light.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (5f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds (1f);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = ("Touch these lights and if you'r light is in danger, you will be brought back here.");
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine (LetterProgress ());
		yield return new WaitForSeconds (6f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}

}
