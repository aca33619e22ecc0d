/*
 * Runs the scripted story of level 5. Start restores saved progress (which evolution body parts
 * show and the audio volume), turns gravity sideways, records this level as current, picks the
 * power buttons and then plays an opening dialogue. Each public L5 method stops this script's
 * running coroutines and starts one dialogue coroutine. Every dialogue step shares DialogueText,
 * TextWindow and Message: it writes the line, copies it to Message, clears the box and starts
 * LetterProgress to type it back. The NPC steps switch on the next trigger object in turn: alive,
 * bury spot, tell, then thank you.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameScriptLevel5 : MonoBehaviour {  

	public Text DialogueText;
	/// <summary>
	/// Full text of the line being typed; LetterProgress reads it while DialogueText holds only the
	/// letters typed so far.
	/// </summary>
	public string Message;
	public GameObject TextWindow;
	/// <summary>
	/// Saved as a percentage and divided by 100 for AudioListener.volume, so a stored 75 gives
	/// 0.75; PlayerPrefs returns 0 for a missing key, which leaves the scene silent.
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
	/// Start indexes up to element 16 when the saved evolution level is 4, so the array needs at
	/// least 17 entries or Start throws before it sets up the rest of the scene.
	/// </summary>
	public GameObject[] EvolutionParts;

	public GameObject VirtualJoy;
	public GameObject GameOverScreen;
	public GameObject Fader;

	/// <summary>
	/// Decides how many leading parts show: 1 shows parts 0 to 2, 2 shows 0 to 4, 3 shows 0 to 7
	/// and 4 shows 0 to 16; any other value, including 0 from an unset key, leaves every part
	/// hidden.
	/// </summary>
	public int CurrentEvLevel;
	public int PeopleConvinced;
	public int PeopleTotal;

	public GameObject NPCAlive;
	public GameObject NPCGraveStone;
	public GameObject EnchantmentReward;
	public GameObject TriggerNPCAlive;
	public GameObject TriggerNPCBurySpot;
	public GameObject TriggerNPCTell;
	public GameObject TriggerNPCThankYou;
	public GameObject NPCBuryPosition;
	public GameObject PlayerBuryPosition;
	
	void Start () {
		NPCAlive.SetActive (true);
		NPCGraveStone.SetActive (false);
		// Kept off until NPCFoundTalk enables it after the NPC's first line, so the NPC stays
		// still until it speaks.
		NPCAlive.GetComponent<RandomAnimationPlay> ().enabled = false;
		EnchantmentReward.SetActive (false);
		// Each trigger stays hidden until the step before it in the NPC sequence switches it on,
		// which keeps the player from skipping ahead.
		TriggerNPCAlive.SetActive (false);
		TriggerNPCBurySpot.SetActive (false);
		TriggerNPCTell.SetActive (false);
		TriggerNPCThankYou.SetActive (false);
		// Seeds Message from whatever text the scene starts with, before the box is hidden.
		Message = DialogueText.text;

		PeopleConvinced = 0;
		// PeopleTotal takes the saved count stored under "PeopleConvinced", while PeopleConvinced
		// itself restarts at zero in each scene.
		PeopleTotal = PlayerPrefs.GetInt ("PeopleConvinced");
		CurrentEvLevel = PlayerPrefs.GetInt ("Evolution");
		VolumeLevel = PlayerPrefs.GetFloat ("AudioVolume");
		AudioListener.volume = VolumeLevel / 100;

		// disable all evolution parts when scene loads and allow them to show when they have been obtained during game play
		foreach (GameObject Part in EvolutionParts)
		{
			Part.SetActive(false);
		}
		
		// load all eloution body parts that have been obtained into the current scene
		if (CurrentEvLevel == 1) 
		{
			EvolutionParts[0].SetActive(true);
			EvolutionParts[1].SetActive(true);
			EvolutionParts[2].SetActive(true);
		}
		
		if (CurrentEvLevel == 2) 
		{
			EvolutionParts[0].SetActive(true);
			EvolutionParts[1].SetActive(true);
			EvolutionParts[2].SetActive(true);
			EvolutionParts[3].SetActive(true);
			EvolutionParts[4].SetActive(true);
		}
		
		if (CurrentEvLevel == 3) 
		{
			EvolutionParts[0].SetActive(true);
			EvolutionParts[1].SetActive(true);
			EvolutionParts[2].SetActive(true);
			EvolutionParts[3].SetActive(true);
			EvolutionParts[4].SetActive(true);
			EvolutionParts[5].SetActive(true);
			EvolutionParts[6].SetActive(true);
			EvolutionParts[7].SetActive(true);
		}
		if (CurrentEvLevel == 4) 
		{
			EvolutionParts[0].SetActive(true);
			EvolutionParts[1].SetActive(true);
			EvolutionParts[2].SetActive(true);
			EvolutionParts[3].SetActive(true);
			EvolutionParts[4].SetActive(true);
			EvolutionParts[5].SetActive(true);
			EvolutionParts[6].SetActive(true);
			EvolutionParts[7].SetActive(true);
			EvolutionParts[8].SetActive(true);
			EvolutionParts[9].SetActive(true);
			EvolutionParts[10].SetActive(true);
			EvolutionParts[11].SetActive(true);
			EvolutionParts[12].SetActive(true);
			EvolutionParts[13].SetActive(true);
			EvolutionParts[14].SetActive(true);
			EvolutionParts[15].SetActive(true);
			EvolutionParts[16].SetActive(true);
		}

		// Replaces any Player set in the inspector; NPCThankYou uses this object for its health
		// and its final position.
		Player = GameObject.FindWithTag ("Player");
		// Physics.gravity is a global setting, so this sideways pull along +x stays in force for
		// later scenes until something resets it.
		Physics.gravity = new Vector3 (1, 0, 0);
		PlayerPrefs.SetInt ("CurrentLevel", 5);
		// *******   Power Set 2   ***********
		ButtonGravity.SetActive (true);
		ButtonShockWave.SetActive (true);
		ButtonDarkShield.SetActive (true);
		ButtonLightBoost.SetActive (false);
		ButtonEcholocation.SetActive (false);
									  
		
		// The dialogue stays hidden until Forgotten shows its first line four seconds later.
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
		StartCoroutine(Forgotten());
	}

	public void L5NPCFoundAlive()
	{
		// Stops only coroutines started on this script, including an unfinished LetterProgress, so
		// letters from the old line don't interleave with the new one.
		StopAllCoroutines ();
		StartCoroutine (NPCFoundAlive ());
	}

	public void L5NPCFoundTalk()
	{
		StopAllCoroutines ();
		StartCoroutine (NPCFoundTalk ());
	}

	public void L5NPCBurySpot()
	{
		StopAllCoroutines ();
		StartCoroutine (NPCBurySpot ());
	}

	public void L5NPCTell()
	{
		StopAllCoroutines ();
		// The moves to the grave run on the fader they drive, so a later trigger cannot stop them
		// mid-fade and leave the screen black.
		VirtualJoy.GetComponent<FadeInAndOut>().StartCoroutine (NPCTell ());
	}

	public void L5NPCThankYou()
	{
		StopAllCoroutines ();
		// NPCThankYou runs on the fader as well, so the health gain, teleport and grave swap
		// finish even if another L5 method fires. Its LetterProgress is started on this script,
		// though, so that call can still cut off the typing.
		VirtualJoy.GetComponent<FadeInAndOut>().StartCoroutine (NPCThankYou ());
	}

	public void L5HereLies()
	{
		StopAllCoroutines ();
		StartCoroutine (HereLies ());
	}

	public void L5ThisLooksBad()
	{
		StopAllCoroutines ();
		StartCoroutine (ThisLooksBad ());
	}

	public void L5SoManyBodies()
	{
		StopAllCoroutines ();
		StartCoroutine (SoManyBodies ());
	}

	public void L5WhereDidTheBodies()
	{
		StopAllCoroutines ();
		StartCoroutine (WhereDidTheBodies ());
	}

	public void L5OhMy()
	{
		StopAllCoroutines ();
		StartCoroutine (OhMy ());
	}
	
	/// <summary>
	/// Appends one character every 0.015 seconds, so a 90-character line finishes in about 1.35
	/// seconds, well inside every caller's wait. It relies on the caller clearing the box first;
	/// otherwise it adds to the old text. An empty Message ends at once.
	/// </summary>
	IEnumerator LetterProgress ()
	{
		foreach(char letter in Message.ToCharArray()) 
			{
			DialogueText.text += letter;
			yield return new WaitForSeconds(0.015F);
			}
	}

	/// <summary>
	/// Four seconds after the scene loads, shows two lines: the first for 8 seconds, then a
	/// 1-second gap, then the second for 7 seconds.
	/// </summary>
	IEnumerator Forgotten ()
	{
		yield return new WaitForSeconds(4F);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "The Darkness knows you are trying to escape, you must try to sneak by without being noticed.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(8F);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
		yield return new WaitForSeconds(1F);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "This place is called 'Forgotten', no one ever comes here.  Not even the darkness.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(7F);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}

	/// <summary>
	/// The clip names must exist on the NPC's Animation component. The trigger is switched on only
	/// after the eyes have opened and closed, 1.3 seconds in.
	/// </summary>
	IEnumerator NPCFoundAlive ()
	{
		NPCAlive.GetComponent<Animation> ().Play ("EyesOpen");

		yield return new WaitForSeconds(1F);
		NPCAlive.GetComponent<Animation> ().Play ("EyesClose");

		yield return new WaitForSeconds(0.3F);
		TriggerNPCAlive.SetActive(true);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Young One, wait.  Did you see that?";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(4F);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}

	/// <summary>
	/// Enables the bury-spot trigger half a second in, so the player can move on while the six
	/// lines still play. Each line follows the same pattern: show, type, wait, hide, then a
	/// 1-second gap before the next.
	/// </summary>
	IEnumerator NPCFoundTalk ()
	{
		yield return new WaitForSeconds(0.5F);
		NPCAlive.GetComponent<Animation> ().Play ("EyesOpen");
		TriggerNPCBurySpot.SetActive(true);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "OW!  'cough' 'cough', stop already you've found me.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(5F);
		NPCAlive.GetComponent<RandomAnimationPlay> ().enabled = true;
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
		yield return new WaitForSeconds(1F);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "I don't know why you're here 'cough', only the dead pass though here.  And I am one of them.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(9F);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		yield return new WaitForSeconds(1F);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "So many of us die in the darkness.  Nobody cares.  Nobody knows.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(7F);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
		yield return new WaitForSeconds(1F);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "We are the lucky ones, the bodies that go to the factory...I dont even want to think about.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(8F);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
		yield return new WaitForSeconds(1F);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "'Cough' 'cough', I don't have long left.  I just wish I could be buried.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(7F);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
		yield return new WaitForSeconds(1F);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "But the graveyards are so full, there is just no space to rest.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(6F);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
		yield return new WaitForSeconds(1F);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Just go 'cough' 'cough' leave while you still can 'cough' forget about us.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(7F);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}

	/// <summary>
	/// Switches on the tell trigger as the line starts, so the next step is open before the
	/// 8-second line has finished.
	/// </summary>
	IEnumerator NPCBurySpot ()
	{
		TriggerNPCTell.SetActive(true);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "This appears to be a good resting place, in the warmth of the light.  I will let him know.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(8F);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}

	/// <summary>
	/// One remark with no trigger change, like SoManyBodies, OhMy, WhereDidTheBodies and HereLies;
	/// the wait of 4 to 6 seconds is how long the window stays up.
	/// </summary>
	IEnumerator ThisLooksBad ()
	{
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Now we know why it is the forgotten.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(4F);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}

	IEnumerator SoManyBodies ()
	{
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "So many unmarked stones.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(4F);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}

	IEnumerator OhMy ()
	{
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Oh no, It can't be.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(4F);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}

	IEnumerator WhereDidTheBodies ()
	{
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "I don't understand where they all came from.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(5F);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}

	/// <summary>
	/// Enables the thank-you trigger first, then plays three lines with 1-second gaps, about 22
	/// seconds in all, before starting the fade.
	/// </summary>
	IEnumerator NPCTell ()
	{
		TriggerNPCThankYou.SetActive(true);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "'Cough' you found a place for me?!  I...I don't know what to say.  Thank you.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(8F);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
		yield return new WaitForSeconds(1F);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "I think I can make it but could you help me one last time.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(6F);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
		yield return new WaitForSeconds(1F);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Meet me there and...when I die, please bury me.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(6F);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
		// Asks the fader to go to black at speed 1.0; the NPC is moved 2 seconds later, between
		// this request and the fade back at speed 1.5.
		VirtualJoy.GetComponent<FadeInAndOut>().fadeSpeed = 1.0F;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoBlack = true;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoGame = false;
		yield return new WaitForSeconds(2F);
		NPCAlive.transform.position = NPCBuryPosition.transform.position;
		NPCAlive.transform.rotation = NPCBuryPosition.transform.rotation;
		VirtualJoy.GetComponent<FadeInAndOut>().fadeSpeed = 1.5F;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoBlack = false;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoGame = true;
	}
	
	/// <summary>
	/// Adds 15 to the player's health at once, before the line plays; this code applies no upper
	/// limit.
	/// </summary>
	IEnumerator NPCThankYou ()
	{
		Player.GetComponent<PlayerHealth>().CurHealth += 15;
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Thank you friend, sit with me and let's talk.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(5F);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
		VirtualJoy.GetComponent<FadeInAndOut>().fadeSpeed = 1.0F;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoBlack = true;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoGame = false;
		yield return new WaitForSeconds(2F);
		// The fade back is requested in the same frame as the teleport and the grave swap below,
		// so they take effect while the fade-in is still under way.
		VirtualJoy.GetComponent<FadeInAndOut>().fadeSpeed = 1.5F;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoBlack = false;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoGame = true;
		Player.transform.position = PlayerBuryPosition.transform.position;
		Player.transform.rotation = PlayerBuryPosition.transform.rotation;
		// The living NPC is replaced by its gravestone, and the reward appears only at the end of
		// this sequence.
		NPCAlive.SetActive(false);
		NPCGraveStone.SetActive(true);
		EnchantmentReward.SetActive(true);
	}

	IEnumerator HereLies ()
	{
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "'Here lies the forgotten and so it remains'.  This doesn't feel right.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(6F);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}

	/// <summary>
	/// Random.Range with integers excludes the upper bound, so WordChoice is 1, 2 or 3. Choice 3
	/// plays its own two lines and ends with yield break; choices 1 and 2 fall through to the
	/// shared typing code below.
	/// </summary>
	IEnumerator NPCDontDisturbMe ()
	{
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		int WordChoice = Random.Range (1, 4);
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
		yield return new WaitForSeconds(5F);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
		yield return new WaitForSeconds(1F);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Too bad the darkness blocks our way, I got work to do.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(5F);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
		yield break;
		}
		// Reached only for choices 1 and 2, whose line is already in DialogueText; it is typed out
		// and shown for 4 seconds.
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(4F);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}
}
