/*
 * Runs level 6: on load it restores the saved volume and evolution stage, shows the evolution
 * parts for that stage, sets sideways gravity, picks the ability buttons, saves 6 as the current
 * level and starts a timed intro. Every line of talk is typed letter by letter into one shared
 * Text by LetterProgress, which reads the shared Message field, so each dialogue coroutine sets
 * Message just before starting it. The public L6 methods are entry points for in-level events.
 * Each stops whatever talk is running and starts its own sequence, so one sequence at a time owns
 * the text window.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

public class GameScriptLevel6 : MonoBehaviour
{
	public Text DialogueText;
	/// <summary>
	/// Holds the line LetterProgress types. Every sequence sets it just before starting the typing,
	/// and Start's first copy of the scene text is overwritten by the intro's first line.
	/// </summary>
	public string Message;
	public GameObject TextWindow;
	public float VolumeLevel;
	
	public GameObject Player;
	public GameObject ButtonGravity;
	public GameObject ButtonShockWave;
	public GameObject ButtonDarkShield;
	public GameObject ButtonLightBoost;
	public GameObject ButtonEcholocation;
	
	public GameObject SOAUnlockedPrefab;
	public GameObject[] EvolutionParts;
	public GameObject VirtualJoy;
	public GameObject GameOverScreen;
	public GameObject Fader;
	
	/// <summary>
	/// CurrentEvLevel comes from the saved Evolution key. PeopleConvinced counts from 0 within this
	/// level, while PeopleTotal holds the saved PeopleConvinced value.
	/// </summary>
	public int CurrentEvLevel;
	public int PeopleConvinced;
	public int PeopleTotal;
	
	void Start()
	{
		//Text setup
		Message = DialogueText.text;
		PeopleConvinced = 0;
		PeopleTotal = PlayerPrefs.GetInt("PeopleConvinced");
		CurrentEvLevel = PlayerPrefs.GetInt("Evolution");
		VolumeLevel = PlayerPrefs.GetFloat("AudioVolume");
		// The saved volume is treated as a percentage: 75 sets the listener to 0.75. With no saved
		// value PlayerPrefs returns 0 and the level starts silent.
		AudioListener.volume = (VolumeLevel / 100);
		
		// Everything is hidden first so only the stage's parts stay visible. Any stage other than
		// 1 to 4, including 0 when nothing is saved, leaves all parts hidden.
		foreach (GameObject Part in EvolutionParts)
		{
			
			Part.SetActive(false);
		}
		
		// Stages are cumulative: stage 1 shows indices 0–2, stage 2 adds 3–4, stage 3 adds 5–7,
		// and stage 4 shows 0–16, so the array needs at least 17 entries for stage 4.
		if (CurrentEvLevel ==1)
		{
			EvolutionParts[0].SetActive(true);
			EvolutionParts[1].SetActive (true);
			EvolutionParts[2].SetActive (true);
		}
		if (CurrentEvLevel ==2)
		{
			EvolutionParts[0].SetActive(true);
			EvolutionParts[1].SetActive (true);
			EvolutionParts[2].SetActive (true);
			EvolutionParts[3].SetActive(true);
			EvolutionParts[4].SetActive (true);
			
		}
		if (CurrentEvLevel ==3)
		{
			EvolutionParts[0].SetActive(true);
			EvolutionParts[1].SetActive (true);
			EvolutionParts[2].SetActive (true);
			EvolutionParts[3].SetActive(true);
			EvolutionParts[4].SetActive (true);
			EvolutionParts[5].SetActive(true);
			EvolutionParts[6].SetActive (true);
			EvolutionParts[7].SetActive (true);
		}
		if (CurrentEvLevel ==4)
		{
			EvolutionParts[0].SetActive(true);
			EvolutionParts[1].SetActive (true);
			EvolutionParts[2].SetActive (true);
			EvolutionParts[3].SetActive(true);
			EvolutionParts[4].SetActive (true);
			EvolutionParts[5].SetActive(true);
			EvolutionParts[6].SetActive (true);
			EvolutionParts[7].SetActive (true);
			EvolutionParts[8].SetActive(true);
			EvolutionParts[9].SetActive (true);
			EvolutionParts[10].SetActive (true);
			EvolutionParts[11].SetActive(true);
			EvolutionParts[12].SetActive (true);
			EvolutionParts[13].SetActive (true);
			EvolutionParts[14].SetActive (true);
			EvolutionParts[15].SetActive (true);
			EvolutionParts[16].SetActive (true);
		}

		
		// Replaces any Player assigned in the Inspector with the object tagged Player.
		Player = GameObject.FindWithTag ("Player");
		// Gravity in this level pulls along +x with strength 1 rather than downward.
		Physics.gravity = new Vector3(1, 0, 0);
		
		//Gravity Button On Screen
		PlayerPrefs.SetInt("CurrentLevel", 6);
		// Level 6 offers gravity, shock wave and dark shield; the light boost and echolocation
		// buttons are hidden.
		ButtonGravity.SetActive(true);
		ButtonShockWave.SetActive (true);
		ButtonDarkShield.SetActive (true);
		ButtonLightBoost.SetActive (false);
		ButtonEcholocation.SetActive (false);
		
		
		//Tutorial Level Setup
		DialogueText.enabled = false;
		// Kept hidden until TheFactory shows it after its 4 s wait.
		TextWindow.SetActive(false);
		
		//Script Start up
		StartCoroutine(TheFactory());
		
	}
	
	//Unlocking Abilities
	
	public void L6LightBoostFound()
	{
		// StopAllCoroutines ends the intro or any earlier talk, along with its LetterProgress
		// typing, so the new sequence is the only one writing to and closing the window.
		StopAllCoroutines();
		StartCoroutine(LightBoostFound());
	}
	
	public void L6NPCFound()
	{
		StopAllCoroutines();
		StartCoroutine(NPCFound());
	}
	
	public void L6CrystalCannon()
	{
		StopAllCoroutines();
		StartCoroutine(CrystalCannonFound());
	}
	
	public void L6DarkBeam()
	{
		StopAllCoroutines();
		StartCoroutine(DarkBeam());
	}
	
	
	
	/// <summary>
	/// Appends Message one character every 0.015 s, so a 60-character line takes about 0.9 s.
	/// ToCharArray copies Message when the coroutine first runs, so a later change to Message does
	/// not alter a run already typing.
	/// </summary>
	IEnumerator LetterProgress()
	{
		foreach(char letter in Message.ToCharArray())
		{
			DialogueText.text += letter;
			yield return new WaitForSeconds(0.015F);
		}
	}
	
	IEnumerator TheFactory()
	{
		// Intro timing: a 4 s lead-in, then three lines held 6, 5 and 7 s with 1 s gaps, ending
		// about 24 s after load with the window hidden.
		yield return new WaitForSeconds(4);
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		
		
		// Sets the line, copies it into Message, then clears the label so LetterProgress types
		// onto a blank text. Without the clear the full line would show and then be appended a
		// second time.
		DialogueText.text = "You need to get though the factory to exit this horrible place.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		// The wait runs alongside the typing and has to outlast it, or the window would hide
		// before the line is fully typed.
		yield return new WaitForSeconds(6);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		
		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "There are many dangers here, be careful where you travel.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(5);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		
		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Many are sent here to work, few return.  Help the others if you choose to.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(7);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);	
		
	}
	
	//Unlocked Abilities!
	IEnumerator LightBoostFound()
	{
		// Only a 1 s lead-in here; two lines are held 4 and 8 s.
		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		
		
		DialogueText.text = "Special Ability Unlocked:  'Light Boost'.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(4);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		
		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "The darker the deep the brighter the light, get a boost of light energy when fully charged.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(8.0f);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		
		
	}
	
	//NPC
	IEnumerator NPCFound()
	{
		// The count rises before any talk, so it still counts if another trigger stops this
		// sequence partway. Each call adds 3 again.
		PeopleConvinced = PeopleConvinced + 3;
		// Five lines held 4, 6, 8, 7 and 6 s with 1 s gaps, about 35 s in all, the longest
		// sequence in this level.
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		
		DialogueText.text = "No no, go away!  They will find us!.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(4);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		
		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Wait, your the one looking for the light right?  Maybe you can help.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(6);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		
		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "The Darkness is trying to find you but it can't.  They took the workers to 'The Condemned'.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(8);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		
		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "They don't know anything.  The Darkness will punish them, you have to help save them.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(7);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		
		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "We will wait for the darkness to leave and follow you.  Good luck.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(6);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		
		
	}
	
	IEnumerator CrystalCannonFound()
	{
		// Starts at once; four lines held 5, 5, 7 and 8 s, with a longer 3 s gap before the
		// recharge explanation.
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		
		DialogueText.text = "A large rock blocks your way Young One, you cannot pass.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(5);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		
		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Use the 'Crystal Cannon' to blast the rock apart and clear a path.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(5);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		
		yield return new WaitForSeconds(3);
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "After each use the cannon must be recharged, this can be done with your light source.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(7);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		
		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Stay near the cannon to recharge the crystal, go too far away and the charge is paused.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(8);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}
	
	IEnumerator DarkBeam()
	{
		// One warning line, shown at once and held 7 s.
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		
		DialogueText.text = "Some of the Crystal Drills are still operating in the factory, avoid being hit by them.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(7);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}
	
	
	IEnumerator NPCDontDisturbMe()
	{
		
		// Choices 1 and 2 only set the text and drop to the shared typing at the end; choice 3
		// plays its own two-line exchange.
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		int WordChoice;
		// With integer arguments Random.Range excludes the upper bound, so WordChoice is 1, 2 or 3
		// with equal chance.
		WordChoice = Random.Range(1, 4);
		if (WordChoice == 1)
		{
			DialogueText.text = "I don't have time to talk.  Go away!";
			
		}
		
		if (WordChoice == 2)
		{
			DialogueText.text = "I've heard of you, sorry not interested.";
			
		}
		if (WordChoice == 3)
		{
			DialogueText.text = "Have you noticed there seems to be a little colour up here?.";
			Message = DialogueText.text;
			DialogueText.text = string.Empty;
			StartCoroutine(LetterProgress());
			yield return new WaitForSeconds(5);
			DialogueText.enabled = false;
			TextWindow.SetActive(false);
			
			yield return new WaitForSeconds(1);
			DialogueText.enabled = true;
			TextWindow.SetActive(true);
			DialogueText.text = "Too bad the darkness blocks our way, I got work to do.";
			Message = DialogueText.text;
			DialogueText.text = string.Empty;
			StartCoroutine(LetterProgress());
			yield return new WaitForSeconds(5);
			DialogueText.enabled = false;
			TextWindow.SetActive(false);
			// Leaves here so the shared tail below does not type the second line again.
			yield break;
		}
		
		// Reached only for choices 1 and 2: the single reply is typed and held 4 s.
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(4);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		
		
	}	
	
}
