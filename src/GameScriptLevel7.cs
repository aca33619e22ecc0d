/*
 * Runs level 7: Start restores the saved volume and evolution stage, shows that stage's parts,
 * sets sideways gravity, adds the light boost button, hides the warp portal and plays a
 * power-plant intro. GeneratorNumbers starts at 0 and is read by GeneratorCharged. A count of 1
 * plays a short message, and a count of 4 runs EscapeTime, which toggles the fader's flags,
 * reveals the portal and announces it. All talk goes through one Text and the shared Message field
 * typed by LetterProgress, so each sequence sets Message before typing and each trigger stops the
 * running talk first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

public class GameScriptLevel7 : MonoBehaviour
{
	public Text DialogueText;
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
	
	public int CurrentEvLevel;
	public int PeopleConvinced;
	public int PeopleTotal;
	/// <summary>
	/// Reset to 0 in Start; this class only reads it, in GeneratorCharged.
	/// </summary>
	public int GeneratorNumbers;
	
	/// <summary>
	/// Hidden first thing in Start and shown only by EscapeTime, about 4 s after the fourth charge.
	/// </summary>
	public GameObject WarpPortal;
	
	void Start()
	{
		
		GeneratorNumbers = 0;
		WarpPortal.SetActive(false);
		
		//Text setup
		Message = DialogueText.text;
		PeopleConvinced = 0;
		PeopleTotal = PlayerPrefs.GetInt("PeopleConvinced");
		CurrentEvLevel = PlayerPrefs.GetInt("Evolution");
		VolumeLevel = PlayerPrefs.GetFloat("AudioVolume");
		// Percentage scale: a saved 40 sets the listener to 0.4. An unsaved value reads as 0 and
		// mutes the level.
		AudioListener.volume = (VolumeLevel / 100);
		
		// All parts are hidden first, then the stage's cumulative set is shown as in level 6: 3,
		// 5, 8 or 17 parts for stages 1 to 4. Other stages show none.
		foreach (GameObject Part in EvolutionParts)
		{
			
			Part.SetActive(false);
		}
		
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

		
		Player = GameObject.FindWithTag ("Player");
		// Gravity pulls along +x with strength 1.
		Physics.gravity = new Vector3(1, 0, 0);
		
		//Gravity Button On Screen
		PlayerPrefs.SetInt("CurrentLevel", 7);
		ButtonGravity.SetActive(true);
		ButtonShockWave.SetActive (true);
		ButtonDarkShield.SetActive (true);
		// Unlike level 6, the light boost button is shown here; echolocation stays hidden.
		ButtonLightBoost.SetActive (true);
		ButtonEcholocation.SetActive (false);
		
		
		//Tutorial Level Setup
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		
		//Script Start up
		StartCoroutine(PowerPlant());
		
	}
	
	//Unlocking Abilities
	
	public void L7SourcesOfLight()
	{
		// Ends any running talk and typing so its letters don't mix into this message. The escape
		// runs on the fader and carries on.
		StopAllCoroutines();
		StartCoroutine(SourcesOfLight());
	}
	
	/// <summary>
	/// Reacts only when the count is exactly 1 (first-generator message) or 4 (portal opens). Other
	/// values do nothing. Like the other triggers it first stops the running talk, so two lines
	/// never type into the same text. The escape runs on the fader it drives, so a later trigger
	/// cannot stop it before the portal opens.
	/// </summary>
	public void GeneratorCharged()
	{
		
		if (GeneratorNumbers == 1)
			
		{
			StopAllCoroutines();
			StartCoroutine(Gen01());
		}
		
		if (GeneratorNumbers == 4)
		{
			StopAllCoroutines();
			// This coroutine is started on the fader component, so it belongs to that object while
			// still reading this script's fields. Disabling the fader's GameObject would stop it.
			VirtualJoy.GetComponent<FadeInAndOut>().StartCoroutine(EscapeTime());
		}
		
	}	
	
	
	
	
	
	
	IEnumerator LetterProgress()
	{
		// Types a copy of Message one character per 0.015 s; a 100-character line takes about 1.5
		// s, well inside the shortest 6 s hold used here.
		foreach(char letter in Message.ToCharArray())
		{
			DialogueText.text += letter;
			yield return new WaitForSeconds(0.015F);
		}
	}
	
	IEnumerator PowerPlant()
	{
		// Intro: a 4 s lead-in, then three lines held 6, 7 and 7 s with 1 s gaps, done about 26 s
		// after load.
		yield return new WaitForSeconds(4);
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		
		
		// Set, copy to Message, clear, then type: LetterProgress appends to the label, so it must
		// start blank.
		DialogueText.text = "The Darkness has sealed all the links to escape to the light by shutting off power.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(6);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		
		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Each chamber contains a power generator to send crystal energy directly to the central collector.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(7);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		
		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Go to each one and reactivate the generators, watch out for hazards and the darkness.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(7);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);	
		
	}
	
	//Level 7 Specific Abilities!
	IEnumerator SourcesOfLight()
	{
		// One hint, shown at once and held 8 s.
		DialogueText.enabled = true;
		TextWindow.SetActive(true);

		DialogueText.text = "There is little source of light you can use to restore health, be resourceful with what you find.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(8);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}
	
	IEnumerator Gen01()
	{
		// Two lines held 6 and 7 s with a 1 s gap; a later trigger's StopAllCoroutines can cut it
		// short.
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		
		DialogueText.text = "Well done Young One, the first generator is powered and switched on.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(6);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		
		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Keep your distance from the electric charges or you risk losing your light source.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(7);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);

		
	}
	
	IEnumerator EscapeTime()
	{
		// From the fourth charge: at 2 s the fader's flags switch to FadeIntoOriginal at speed 3,
		// and at 3 s back to FadeIntoGame at speed 3. At 4 s the speed returns to 1 and the portal
		// appears. The two flags are always set opposite to each other.
		yield return new WaitForSeconds(2.0f);
		VirtualJoy.GetComponent<FadeInAndOut>().fadeSpeed = 3;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoGame = false;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoOriginal = true;
		yield return new WaitForSeconds(1.0f);
		VirtualJoy.GetComponent<FadeInAndOut>().fadeSpeed = 3;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoGame = true;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoOriginal = false;
		yield return new WaitForSeconds(1.0f);
		VirtualJoy.GetComponent<FadeInAndOut>().fadeSpeed = 1;
		WarpPortal.SetActive(true);
		
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		
		DialogueText.text = "Well done Young One, a warp portal has opened somewhere in the power station.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		// The typing is started on this script, not the fader, so a later StopAllCoroutines here
		// can cut off the letters while this coroutine still hides the window 6 s later.
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(6);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		
		
	}
	
	IEnumerator NPCDontDisturbMe()
	{
		
		// Same three-way reply as in level 6: choices 1 and 2 share the typing at the end, while
		// choice 3 has its own two lines.
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		int WordChoice;
		// Integer Random.Range excludes 4, so the choice is 1, 2 or 3.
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
			// Stops here so the shared tail does not retype the last line.
			yield break;
		}
		
		// Only choices 1 and 2 reach this point; the reply is held 4 s.
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(4);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		
		
	}	
	
}
