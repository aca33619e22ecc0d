/*
 * Runs level 2. It sets up audio, physics, abilities and evolution parts from saved values, then
 * plays timed narration lines. Public calls each start a scripted talk. Every talk writes its line
 * into DialogueText, copies it into Message, clears the text and starts LetterProgress to type it
 * back. Helper talks fade the screen to black and move the helper unit for each trigger whose
 * collider is disabled, then fade back in. Once all four original triggers are disabled, the exit
 * colliders come back on. Finishing the level starts a second round that moves the waiting units
 * the same way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameScriptLevel2 : MonoBehaviour {

	//UI////////////////////////////////////////////////
	public Text DialogueText;
	/// <summary>
	/// The full line that LetterProgress types out. It must be set before LetterProgress starts,
	/// since the visible text is cleared and rebuilt from it.
	/// </summary>
	public string Message;
	public GameObject TextWindow;
	/// <summary>
	/// Saved as a percent: a stored 50 gives AudioListener.volume 0.5, and 100 gives full volume.
	/// </summary>
	public float VolumeLevel;
	//You///////////////////////////////////////////////
	public GameObject Player;
	//Abilities/////////////////////////////////////////
	public GameObject ButtonGravity;
	public GameObject ButtonShockWave;
	public GameObject ButtonDarkShield;
	public GameObject ButtonLightBoost;
	public GameObject ButtonEcholocation;
	//Evolution Unlocked/////////////////////////////////
	public GameObject SOAUnlockedPrefab;
	/// <summary>
	/// All parts are hidden in Start. At least three entries are needed when the saved evolution
	/// level is 1, because indexes 0 to 2 are then shown.
	/// </summary>
	public GameObject[] EvolutionParts;
	//Level Uniques
	public GameObject WarpDoorSwitch;	
	public GameObject VirtualJoy;
	public GameObject GameOverScreen;
	public GameObject Fader;
	public GameObject Trigger1;
	public GameObject Trigger2;
	public GameObject Trigger3;
	public GameObject Trigger4;
	/// <summary>
	/// Their colliders are all turned off by FinishingLevel.
	/// </summary>
	public GameObject[] AllOriginalTriggers;
	public GameObject TriggerComplete;
	public GameObject Unit1;
	public GameObject Unit2;
	public GameObject Unit3;
	public GameObject Unit4;
	public GameObject WaitingUnit1;
	public GameObject WaitingUnit2;
	public GameObject WaitingUnit3;
	public GameObject WaitingUnit4;
	/// <summary>
	/// Both warp rounds share these spots. Helper unit N and waiting unit N go to the same location
	/// N.
	/// </summary>
	public Transform Location1;
	public Transform Location2;
	public Transform Location3;
	public Transform Location4;
	public GameObject EvolvePods;
	/// <summary>
	/// Needs at least four entries, indexed 0 to 3. They are inactive until FinishingLevel, and
	/// each one's collider state decides whether its waiting unit is moved.
	/// </summary>
	public GameObject[] NowConvincedTriggers;
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so (1,3) gives only 1 or 2.
	/// </summary>
	public int WordChoice;
	public int CurrentEvLevel;
	/// <summary>
	/// Reset to 0 each load. NPCWillHelp, ConvincedPeople and a fully finished FlipSwitching each
	/// add one.
	/// </summary>
	public int PeopleConvinced;
	public int TotalPeopleConvinced;
	
	// Use this for initialization
	void Start () {
	
		// Keeps whatever text the label holds in the scene until the first narration overwrites
		// it.
		Message = DialogueText.text;
		PeopleConvinced = 0;
		WordChoice = 0;
		// PlayerPrefs.GetInt gives 0 when the key was never saved, so a fresh save starts at 0 and
		// at evolution level 0.
		TotalPeopleConvinced = PlayerPrefs.GetInt("PeopleConvinced");
		
		CurrentEvLevel = PlayerPrefs.GetInt("Evolution");
		VolumeLevel = PlayerPrefs.GetFloat("AudioVolume");
		AudioListener.volume = VolumeLevel / 100;
		
		foreach(GameObject Trigger in NowConvincedTriggers)
		{
			Trigger.SetActive(false);
		}
		foreach(GameObject Part in EvolutionParts)
		{
			Part.SetActive(false);
		}		
		// Only level 1 shows parts. Any other value, including the default 0, leaves them all
		// hidden.
		if(CurrentEvLevel == 1)
		{
			EvolutionParts[0].SetActive(true);
			EvolutionParts[1].SetActive(true);
			EvolutionParts[2].SetActive(true);
		}
										
		// Overrides any inspector value with the first active object tagged Player.
		Player = GameObject.FindWithTag("Player");	
									
		// Physics.gravity is global, so gravity stays pointing along +x for every scene loaded
		// after this until something else sets it.
		Physics.gravity = new Vector3(1,0,0);						
		PlayerPrefs.SetInt("CurrentLevel", 2);						
		
		// Only the gravity ability is offered in this level.
		ButtonGravity.SetActive(true);
		ButtonShockWave.SetActive(false);
		ButtonDarkShield.SetActive(false);
		ButtonLightBoost.SetActive(false);
		ButtonEcholocation.SetActive(false);

		// The dialogue stays hidden until TheCells shows its first line four seconds in.
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		
		StartCoroutine(TheCells());
	}
	// CALL FUNCTION /////////////////////////////////////////////////////////////////////////////
	public void L2NPCNoHelp()
	{
		// Every public entry stops all coroutines first, so a new talk cuts off any narration
		// still running, including a text still being typed by LetterProgress. The warps run on
		// the fader instead, so they carry on.
		StopAllCoroutines();
		StartCoroutine(NPCNotHelp());
	}
	public void L2NPCWillHelp()
	{
		StopAllCoroutines();
		// The warp runs on the fader it drives, so a later talk cannot stop it and leave the
		// screen black, the helpers unmoved or the exit shut.
		VirtualJoy.GetComponent<FadeInAndOut>().StartCoroutine(NPCWillHelp());
	}
	/// <summary>
	/// PeopleConvinced goes up only if the whole 17 seconds of this narration play out. Any later
	/// talk stops it first.
	/// </summary>
	public void L2FlipSwitchTask()
	{
		StopAllCoroutines();
		StartCoroutine(FlipSwitching());
	}
	public void L2TaskComplete()
	{
		StopAllCoroutines();
		StartCoroutine(FinishingLevel());
	}
	public void L2YourCell()
	{
		StopAllCoroutines();
		StartCoroutine(AboutYourCell());
	}
	public void L2NowConvinced()
	{
		StopAllCoroutines();
		// This runs on the fader for the same reason as NPCWillHelp. The LetterProgress it starts
		// inside still runs on this component, so only the typing can be cut off.
		VirtualJoy.GetComponent<FadeInAndOut>().StartCoroutine(ConvincedPeople());
	}	
	public void L2Evolve()
	{
		// Unity compares a destroyed object as null, so once the pods object is gone these calls
		// do nothing.
		if(EvolvePods != null)
		{
			StopAllCoroutines();
			StartCoroutine(EvolvePod());
		}		
	}
	//LETTER BY LETTER/////////////////////////////////////////////////////////////////////////////
	IEnumerator LetterProgress()
	{
		// Adds one character every 0.015 s, so a 60-character line takes about 0.9 s. Callers
		// clear the text first, or the new line would be appended to the old one.
		foreach(char letter in Message.ToCharArray())
		{
			DialogueText.text += letter;
			yield return new WaitForSeconds(0.015f);
		}
	}

	//LEVEL COMPONENTS///////////////////////////////////////////////////////////////////////////
	IEnumerator TheCells()
	{
		// The exit switch and completion trigger stay disabled from here until NPCWillHelp sees
		// all four triggers used. They go off one frame in, after their own Start has switched
		// them on, but before the wait, so a talk that stops this coroutine early cannot leave
		// them on.
		yield return null;
		WarpDoorSwitch.GetComponent<Collider>().enabled = false;
		TriggerComplete.GetComponent<Collider>().enabled = false;
		
		// Lines are shown for 4, 5 and 8 seconds with 1-second gaps, so the intro ends about 23
		// seconds after load.
		yield return new WaitForSeconds(4);
		
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		// Every line follows the same steps: set the full text, copy it to Message, clear the
		// label, then type it back.
		DialogueText.text = "If you are to escape the darkness, you will need help.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		//Saying
		yield return new WaitForSeconds(4);
		
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Before you was born you were already a prisoner.  Here in The Cells.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		//Saying
		yield return new WaitForSeconds(5);
		
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Talk to the others, convince them to help you.  You cannot escape without their help.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		//Saying
		yield return new WaitForSeconds(8);
		
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}
	IEnumerator NPCNotHelp()
	{
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		// This gives 1 or 2, so one of the two lines is always chosen.
		WordChoice = Random.Range(1,3);
		if(WordChoice == 1)
		{
			DialogueText.text = "You're not the first one to try to leave...just leave me alone.";
			Message = DialogueText.text;
			DialogueText.text = string.Empty;
			StartCoroutine(LetterProgress());
		}
		else if(WordChoice == 2)
		{
			DialogueText.text = "The Darkness is safe, you should stay with us.";
			Message = DialogueText.text;
			DialogueText.text = string.Empty;
			StartCoroutine(LetterProgress());
		}
		
		// The line stays up for 6 seconds after the talk starts, whether or not typing has
		// finished.
		yield return new WaitForSeconds(6);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}
	IEnumerator NPCWillHelp()
	{
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		// Counted as soon as the talk starts.
		PeopleConvinced++;
		WordChoice = Random.Range(1,3);
		if(WordChoice == 1)
		{
			DialogueText.text = "I KNEW IT!  There must be more than just darkness, I will help open the door.";
			Message = DialogueText.text;
			DialogueText.text = string.Empty;
			StartCoroutine(LetterProgress());
		}
		else if(WordChoice == 2)
		{
			DialogueText.text = "The light is so warm.  Ok I will help, maybe we can follow if you make it.";
			Message = DialogueText.text;
			DialogueText.text = string.Empty;
			StartCoroutine(LetterProgress());
		}
		
		yield return new WaitForSeconds(8);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		//WARP TO NEW AREAS
		yield return new WaitForSeconds(0.5f);
		// The screen is set to fade to black at speed 1. Units move only after the 2-second wait,
		// so the jump happens while the screen is dark.
		VirtualJoy.GetComponent<FadeInAndOut>().fadeSpeed = 1f;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoBlack = true;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoGame = false;
		
		yield return new WaitForSeconds(2);
		// A disabled collider marks a trigger as used, and its unit is placed on the matching
		// location. A later talk places an already moved unit on the same spot again.
		if(!Trigger1.GetComponent<Collider>().enabled)
		{
			Unit1.transform.position = Location1.transform.position;
			Unit1.transform.rotation = Location1.transform.rotation;
		}
		
		if(!Trigger2.GetComponent<Collider>().enabled)
		{
			Unit2.transform.position = Location2.transform.position;
			Unit2.transform.rotation = Location2.transform.rotation;
		}
		if(!Trigger3.GetComponent<Collider>().enabled)
		{
			Unit3.transform.position = Location3.transform.position;
			Unit3.transform.rotation = Location3.transform.rotation;
		}
		if(!Trigger4.GetComponent<Collider>().enabled)
		{
			Unit4.transform.position = Location4.transform.position;
			Unit4.transform.rotation = Location4.transform.rotation;
		}
		// The fade back to the game is faster, at speed 1.5.
		VirtualJoy.GetComponent<FadeInAndOut>().fadeSpeed = 1.5f;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoBlack = false;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoGame = true;
		// The exit switch and completion trigger come back only when all four are disabled at the
		// same check. If fewer are disabled, they stay off until a later talk runs this check
		// again.
		if(!Trigger1.GetComponent<Collider>().enabled && !Trigger2.GetComponent<Collider>().enabled && !Trigger3.GetComponent<Collider>().enabled && !Trigger4.GetComponent<Collider>().enabled)
		{
			TriggerComplete.GetComponent<Collider>().enabled = true;
			WarpDoorSwitch.GetComponent<Collider>().enabled = true;
		}
	}
		
	IEnumerator FlipSwitching()
	{
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "All these connectors need to be turned on to open the door.  But they need to be held in place.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		
		yield return new WaitForSeconds(8);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		yield return new WaitForSeconds(1);
		
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "If enough of the others agree to help you, they can hold down these switches to open the door.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		
		yield return new WaitForSeconds(8);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		// Added only after both lines have finished, so a talk that cuts this off earlier counts
		// nothing.
		PeopleConvinced++;
	}
	
	IEnumerator AboutYourCell()
	{
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "This was your cell Young One.  Your mother gave you life here.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		
		yield return new WaitForSeconds(6);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		yield return new WaitForSeconds(1);
		
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Even she knew the darkness was not for you.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		
		yield return new WaitForSeconds(4);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}
	IEnumerator EvolvePod()
	{
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Well done Young One, you appear to have found an Evolution Pod.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		
		yield return new WaitForSeconds(6);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		yield return new WaitForSeconds(1);
		
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "They are rare but if you find one, you can evolve with stronger special abilities.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		
		yield return new WaitForSeconds(7);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}
	IEnumerator FinishingLevel()
	{
		// With the original triggers' colliders off, the earlier helper round cannot fire again.
		// The four NowConvincedTriggers, hidden since Start, take over for the second round.
		foreach(GameObject OriginalTriggers in AllOriginalTriggers)
		{
			OriginalTriggers.GetComponent<Collider>().enabled = false;
		}
		NowConvincedTriggers[0].SetActive(true);
		NowConvincedTriggers[1].SetActive(true);
		NowConvincedTriggers[2].SetActive(true);
		NowConvincedTriggers[3].SetActive(true);
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Well done Young One, you managed to convince enough of the others to help you escape.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		
		yield return new WaitForSeconds(7);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		yield return new WaitForSeconds(1);
		
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Before you leave you should go back and convince those who didn't help to follow you.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		
		yield return new WaitForSeconds(7);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		yield return new WaitForSeconds(1);
		
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Maybe they will choose to follow you'r path and seek the light as well.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		
		yield return new WaitForSeconds(7);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		yield return new WaitForSeconds(1);
		
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "You should convince as many others as possible to join you while on your journey.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		
		yield return new WaitForSeconds(7);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}
	IEnumerator ConvincedPeople()
	{
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		PeopleConvinced++;
		// This local choice is separate from the WordChoice field. It still gives only 1 or 2, so
		// exactly one of the two checks matches.
		int ChoiceWords = Random.Range(1,3);
		if(ChoiceWords == 1)
		{
			DialogueText.text = "They are going with you it seems.  Ok I will come too.";
			Message = DialogueText.text;
			DialogueText.text = string.Empty;
			StartCoroutine(LetterProgress());
		}
		if(ChoiceWords == 2)
		{
			DialogueText.text = "Maybe I was wrong, ok let's find the light together.";
			Message = DialogueText.text;
			DialogueText.text = string.Empty;
			StartCoroutine(LetterProgress());
		}
		
		yield return new WaitForSeconds(6);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		
		// The same fade timing as NPCWillHelp: half a second after the text hides, fade to black
		// at speed 1, then move the units 2 seconds later.
		yield return new WaitForSeconds(0.5f);
		VirtualJoy.GetComponent<FadeInAndOut>().fadeSpeed = 1f;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoBlack = true;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoGame = false;
		
		yield return new WaitForSeconds(2);
		// Translate defaults to the unit's own axes. It runs before the rotation is copied, so the
		// 0.1, 0.2, 0.2 nudge off Location N follows the unit's old facing, not the location's.
		if(!NowConvincedTriggers[0].GetComponent<Collider>().enabled)
		{
			WaitingUnit1.transform.position = Location1.transform.position;
			WaitingUnit1.transform.Translate(0.1f,0.2f,0.2f);
			WaitingUnit1.transform.rotation = Location1.transform.rotation;
		}		
		if(!NowConvincedTriggers[1].GetComponent<Collider>().enabled)
		{
			WaitingUnit2.transform.position = Location2.transform.position;
			WaitingUnit2.transform.Translate(0.1f,0.2f,0.2f);
			WaitingUnit2.transform.rotation = Location2.transform.rotation;
		}
		if(!NowConvincedTriggers[2].GetComponent<Collider>().enabled)
		{
			WaitingUnit3.transform.position = Location3.transform.position;
			WaitingUnit3.transform.Translate(0.1f,0.2f,0.2f);
			WaitingUnit3.transform.rotation = Location3.transform.rotation;
		}		
		if(!NowConvincedTriggers[3].GetComponent<Collider>().enabled)
		{
			WaitingUnit4.transform.position = Location4.transform.position;
			WaitingUnit4.transform.Translate(0.1f,0.2f,0.2f);
			WaitingUnit4.transform.rotation = Location4.transform.rotation;
		}
		// Fades back in at 1.5 whether or not any waiting unit was moved.
		VirtualJoy.GetComponent<FadeInAndOut>().fadeSpeed = 1.5f;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoBlack = false;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoGame = true;
	}
}
