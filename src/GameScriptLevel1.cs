/*
 * Drives the first level's scripted narration. On load it resets saved progress keys, hides the
 * evolution visuals and every special-ability button, sets gravity, and then plays an opening run
 * of timed dialogue lines. Level triggers call the public L1 methods, and each of them stops
 * whatever coroutines are running on this component and starts one narration sequence in its
 * place. Every sequence shows the text window, loads a line into the shared Message field, clears
 * the label and starts LetterProgress to type the line out, then hides the window after a fixed
 * delay. One sequence also spawns an unlock effect on the player and reveals the gravity button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The text label, the window, all five buttons and the EvolutionParts array must be assigned in
/// the Inspector, because Start dereferences each of them and a missing one fails there before the
/// opening dialogue is started.
/// </summary>
public class GameScriptLevel1 : MonoBehaviour 
{
	public Text DialogueText;
	/// <summary>
	/// Holds the line currently being typed. Each sequence writes it just before starting
	/// LetterProgress, which reads it once when it begins.
	/// </summary>
	public string Message;
	public GameObject TextWindow;

	/// <summary>
	/// Saved volume, treated as 0 to 100. Start divides it by 100 because AudioListener.volume runs
	/// from 0 to 1, so a saved 75 becomes 0.75.
	/// </summary>
	public float VolumeLevel;
	public GameObject Player;

	public GameObject ButtonGravity;
	public GameObject ButtonShockWave;
	public GameObject ButtonDarkShield;
	public GameObject ButtonLightBoost;
	public GameObject ButtonEcholocation;

	public GameObject SOAUnlockedPrefab;
	/// <summary>
	/// This level switches off every element in this array and turns none back on, matching the
	/// Evolution value of 0 it saves in Start.
	/// </summary>
	public GameObject[] EvolutionParts;


	// Use this for initialization
	void Start () 
	{
		Message = DialogueText.text;
		//set volume
		AudioListener.volume = 1;
		// A first run with no saved "AudioVolume" plays at full volume, as the menu does.
		VolumeLevel = PlayerPrefs.GetFloat("AudioVolume", 100);
		AudioListener.volume = VolumeLevel / 100;

		// Clears the four EvolveUnit flags, so each run of this level begins with none of them
		// set, whatever an earlier play saved.
		PlayerPrefs.SetInt ("EvolveUnit1", 0);
		PlayerPrefs.SetInt ("EvolveUnit2", 0);
		PlayerPrefs.SetInt ("EvolveUnit3", 0);
		PlayerPrefs.SetInt ("EvolveUnit4", 0);

		//set all evolution animations to false
		foreach (GameObject EvolveParts in EvolutionParts)
		{
			EvolveParts.SetActive(false);
		}

		// FindWithTag returns null if no active object carries the Player tag. The gravity
		// sequence later reads Player.transform, so the scene needs one.
		Player = GameObject.FindWithTag("Player");
		// Points world gravity along positive X at one unit per second squared instead of down the
		// Y axis. Physics.gravity is global, so the value stays in force after later scene loads
		// until another script sets it.
		Physics.gravity = new Vector3(1,0,0);
		// The saved Evolution value is read back by the level 10 script to decide which evolution
		// parts to show, so resetting it here starts the player at stage 0.
		PlayerPrefs.SetInt("CurrentLevel",1);
		PlayerPrefs.SetInt("Evolution",0);
		//Hide ALL special buttons
		ButtonGravity.SetActive(false);
		ButtonShockWave.SetActive(false);
		ButtonDarkShield.SetActive(false);
		ButtonLightBoost.SetActive(false);
		// Echolocation is hidden along with the other four, so every ability starts locked in this
		// level.
		ButtonEcholocation.SetActive (false);

		//Disable voicing 
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		// Starts the opening narration as a coroutine on this component, so the first L1 trigger
		// that fires cancels it part-way.
		StartCoroutine(TutorialBeginning());
	}

	public void L1Darkness()
	{
		// StopAllCoroutines halts the sequence that was playing and its LetterProgress as well.
		// The old line stops typing, its pending hide step never runs, and the new sequence takes
		// over the text and window at once.
		StopAllCoroutines();
		StartCoroutine(DarknessStillFound());
	}
	public void L1WellDone()
	{
		StopAllCoroutines();
		StartCoroutine(WellDone());
	}
	public void L1CrystalChamber()
	{
		StopAllCoroutines();
		StartCoroutine(CrystalChambers());
	}
	public void L1DarkPath()
	{
		StopAllCoroutines();
		StartCoroutine(DarkPath());
	}
	public void L1TheLight()
	{
		StopAllCoroutines();
		StartCoroutine(TheLight());
	}
	public void L1DarknessMove()
	{
		StopAllCoroutines();
		StartCoroutine(DarknessMove());
	}
	public void L1AlmostThere()
	{
		StopAllCoroutines();
		StartCoroutine(YourAlmostThere());
	}
	public void L1SpecialGravity()
	{
		StopAllCoroutines();
		StartCoroutine(SpecialAbilityGravity());
	}
	public void L1CheckPoint()
	{
		StopAllCoroutines();
		StartCoroutine(CheckpointFound());
	}
	IEnumerator LetterProgress()
	{
		// ToCharArray copies Message once when the loop begins, so later writes to Message do not
		// change the line being typed. Each letter waits at least 0.015 s and at least one frame,
		// so "Find the light." (15 characters) takes at least 0.225 s.
		foreach (char letter in Message.ToCharArray())
		{
			// Appends to the label itself, so it always shows the prefix typed so far. The
			// sequence must have emptied the label first, or the letters follow the old text.
			DialogueText.text += letter;
			yield return new WaitForSeconds(0.015f);
		}
	}
	IEnumerator TutorialBeginning()
	{
		// The opening narration waits 4 s after load and then shows four lines with 1 s gaps
		// between them. The whole run lasts 4 + 3 + 1 + 3.5 + 1 + 4 + 1 + 4 = 21.5 s.
		yield return new WaitForSeconds(4);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		// Every line uses the same pattern: set the text, copy it into Message, empty the label,
		// and start LetterProgress. The label is therefore blank when typing starts and refills
		// one character at a time.
		DialogueText.text = "Do not be afraid Young One.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		// The hold time counts from when typing starts, not when it ends. The 27-character line
		// above types in about 0.4 s and stays on screen for the rest of the 3 s.
		yield return new WaitForSeconds(3);
		// Hiding disables the label and the window but leaves the typed text in place. The next
		// line replaces that text before it is shown.
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "The light shines brightly within you.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(3.5f);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Many before you have also seeked the light.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(4);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Follow the path and find the light.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(4);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}
	public IEnumerator WellDone()
	{
		// Hiding and then showing again within the same frame leaves the window visible. It also
		// resets the label and window state that an interrupted sequence may have left behind.
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Well done Young One.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(2);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}
	IEnumerator DarknessStillFound()
	{
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Careful Young One, The Darkness lies ahead.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(3);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Darkness that is 'STILL' cannot see you.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(3);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "If the darkness senses your presents it will drain your light source.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(5);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "If you cannot avoid the darkness, you must go through it.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(5);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Go though the darkness...very slowly.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(4);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}
	IEnumerator CrystalChambers()
	{
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Just ahead is a Crystal Chamber, crystals that have broken free you can absorb it's light source.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		// The 97-character line types in about 1.5 s and then stays readable until the 8 s hold
		// ends.
		yield return new WaitForSeconds(8);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}
	IEnumerator DarkPath()
	{
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Ahead of you is a dark area, these areas drain your light source regardless.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(7);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Do not be tempted to stray into the path of darkness, only the light is safe.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(7);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "If you risk these dark areas do not stay inside for long and move fast.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(7);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}
	IEnumerator TheLight()
	{
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Well done Young One, but you have lost a little of your light.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(5);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Sometimes the warmth of light will break through these walls of darkness.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(6);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "If you find the warm glow of light, let it heal you.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(5);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}
	IEnumerator DarknessMove()
	{
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "If the darkness finds you, escape as fast as you can Young One.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(5);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "If you hide your light, the darkness will pass you without harm.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(5);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Find a place to rest and shelter your light.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(4);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}
	IEnumerator SpecialAbilityGravity()
	{
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		// Spawns the unlock effect at the player's position and rotation and parents it to the
		// player, so it moves with them. It needs the Player found in Start, and it stays in the
		// scene even if another trigger stops this sequence.
		GameObject UnlockEffect = Instantiate(SOAUnlockedPrefab,Player.transform.position,Player.transform.rotation);
		UnlockEffect.transform.parent = Player.transform;

		yield return new WaitForSeconds(0.5f);
		// The gravity button appears 0.5 s after the effect. If another trigger stops this
		// coroutine before then, the button is not shown.
		ButtonGravity.SetActive(true);

		yield return new WaitForSeconds(0.5f);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Special Ability Unlocked:  'Reduce Gravity'.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(4);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "You have developed the ability to slow gravity.  Any objects affected will reduce greatly in fall.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		// The longest hold in this level, 9 s, leaves time to read the roughly 100-character
		// ability description once typing ends.
		yield return new WaitForSeconds(9);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}
	IEnumerator YourAlmostThere()
	{
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "You'r almost there Young One.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(3);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds(2);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "The path ahead will be dangerous but the light will protect you.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(5);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Find the light.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(2);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}
	IEnumerator CheckpointFound()
	{
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "You have found a Source of Light Young One.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		// This sequence lasts 4 + 1 + 5 + 1 + 6 = 17 s unless another trigger cuts it short.
		yield return new WaitForSeconds(4);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Along the path you travel you may find sources of light.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(5);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Touch these lights and if you'r light is in danger, you will be brought back here.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(6);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}
}
