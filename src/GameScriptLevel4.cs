using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameScriptLevel4 : MonoBehaviour {

	//MESSAGE TEXT AND TEXT BOX
	public Text DialogueText;
	public string Message;
	public GameObject TextWindow;
	public float VolumeLevel;
	//LOOKING FOR PLAYER
	public GameObject Player;
	//BUTTONS TO ACTIVATE OR NOT AS PER THE LEVEL
	public GameObject ButtonGravity;
	public GameObject ButtonShockWave;
	public GameObject ButtonDarkShield;
	public GameObject ButtonLightBoost;
	public GameObject ButtonEcholocation;
	//SUPPORTING ART TO SHOW WHEN UNLOCKING BUTTONS
	public GameObject SOAUnlockedPrefab;
	public GameObject[] EvolutionParts;

	public GameObject VirtualJoy;
	public GameObject GameOverScreen;
	public GameObject Fader;

	public GameObject SecretDoorButton;

	public GameObject EvolutionPodSecret;

	public GameObject[] SecretRocks;

	public GameObject TriggerSecretTask;
	public GameObject TriggerSecretOpening;

	public bool isOnSecret;

	public GameObject[] ConvinceTriggers;
	public GameObject NPCUnitSecret;

	public int CurrentEvLevel;
	public int PeopleConvinced;
	public int PeopleTotal;


	void Start()
	{
		isOnSecret = false;

		// The rocks and follower triggers stay off until SecretDoorTask and DarkShieldFound switch
		// them on, so those areas cannot be used early.
		foreach (GameObject Rock in SecretRocks)
		{
			Rock.SetActive(false);
		}

		foreach (GameObject TrigNPCGo in ConvinceTriggers)
		{
			TrigNPCGo.SetActive(false);
		}
		
		// The pod only appears once the secret task has been explained, and the secret NPC stays
		// visible until the door opening removes it.
		EvolutionPodSecret.SetActive(false);
		NPCUnitSecret.SetActive(true);

		//THE SECRET DOOR THAT WILL NOT OPEN AT FIRST
		SecretDoorButton.GetComponent<PuzzleWallDoor>().isOpeningDoor = false;



		// MESSAGE RECIEVED
		Message = DialogueText.text;
		//SET THE NUMBER OF PEOPLE CONVINCED
		PeopleConvinced = 0;
		// PeopleTotal holds the saved total from earlier levels, while PeopleConvinced starts at
		// zero and counts only this level.
		PeopleTotal = PlayerPrefs.GetInt("PeopleConvinced");
		
		// The saved evolution level picks which body parts are shown below; any value other than 1
		// to 4, including 0 when nothing is saved, leaves all of them hidden.
		CurrentEvLevel = PlayerPrefs.GetInt("Evolution");

		VolumeLevel = PlayerPrefs.GetFloat("AudioVolume");
		
		// The saved volume is on a 0 to 100 scale and the listener expects 0 to 1, so 75 becomes
		// 0.75. With no saved value GetFloat returns 0 and the game starts silent.
		AudioListener.volume = VolumeLevel/100;
		
		//THIS FIRST BLOCK WITH THE FOREACH ARE GOING TO TURN OFF THE PREFABS INSIDE THE ARRAY

		
		foreach (GameObject go in EvolutionParts)
		{
			go.SetActive(false);
		}
		// Each level shows a growing prefix of the array: 3 parts at level 1, 5 at level 2, 8 at
		// level 3 and 17 at level 4, so the array needs at least 17 entries for level 4.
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
		




		//STARTING GRAVITY IS PUSH RIGHT
		Player = GameObject.FindWithTag("Player");
		// Gravity pushes along +X rather than down. It is a global physics setting, so it stays in
		// force until another scene changes it.
		Physics.gravity = new Vector3(1,0,0);
		// Saving the level number here lets other scenes, such as game over or continue, know
		// which level to reload.
		PlayerPrefs.SetInt("CurrentLevel", 4);
		//TURN ON SPECIAL ABILITY BUTTONS AS PER THE GAME LEVEL
		ButtonGravity.SetActive(true);
		ButtonShockWave.SetActive(true);
		ButtonDarkShield.SetActive(false);
		ButtonLightBoost.SetActive(false);
		ButtonEcholocation.SetActive(false);
		
		//TURN OFF MESSAGE TEXT TO BEGIN WITH
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		// The opening dialogue starts with a 4 second wait; a trigger method that fires before
		// then stops it, and the intro is never shown.
		StartCoroutine( DarkHome() );
	}
	//TRIGGER THE OTHER WAY OF ALREADY IN PROGRESS COROUTINE	
	public void L4DarkShieldFound()
	{
		//DO THIS INSTEAD
		StopAllCoroutines();
		StartCoroutine( DarkShieldFound() );
	}
	public void L4CrystalSparks()
	{
		//DO THIS INSTEAD
		StopAllCoroutines();
		StartCoroutine( CrystalSpark() );
	}
	public void L4DeepDarkness()
	{
		//DO THIS INSTEAD
		StopAllCoroutines();
		StartCoroutine( DeepDarkness() );
	}
	public void L4NPCDontDisturbMe()
	{
		//DO THIS INSTEAD
		StopAllCoroutines();
		StartCoroutine( NPCDontDisturbMe() );
	}
	public void L4SecretDoorTask()
	{
		//DO THIS INSTEAD
		StopAllCoroutines();
		StartCoroutine( SecretDoorTask() );
	}
	public void L4SecretDoorOpening()
	{
		//DO THIS INSTEAD
		StopAllCoroutines();
		// The door sequence runs on the fader it drives, so a later trigger cannot stop it and
		// leave the screen black and the door shut.
		VirtualJoy.GetComponent<FadeInAndOut>().StartCoroutine( SecretDoorOpening() );
	}
	public void L4ActivateSecretTrig()
	{
		// This swaps which trigger is live, so the task dialogue cannot replay once the player can
		// report the pod.
		TriggerSecretOpening.SetActive(true);
		TriggerSecretTask.SetActive(false);
	}

	public void L4NPCLetsGo()
	{
		//DO THIS INSTEAD
		StopAllCoroutines();
		StartCoroutine( ConvincePeople() );
	}

	//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
	IEnumerator LetterProgress() 
	{
		// Each character waits 0.015 s, so a 90-character line takes about 1.35 s to type out,
		// well inside the 4 to 8 second waits the callers hold the window open for.
		foreach (char letter in Message.ToCharArray())
		{
			DialogueText.text += letter;
			yield return new WaitForSeconds(0.015f);
		}
	}
	IEnumerator NPCDontDisturbMe() 
	{
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		// Random.Range with int arguments excludes the upper bound, so this yields 1, 2 or 3 and
		// each of the three branches below is reachable.
		int WordChoice = Random.Range(1,4);   //(1, 4) Random number between 1 and 3 AND pick the sentences just underneath ie.. (1,4) need 3 'if' statements. DONT FORGET BRACKETS ON THE VALUES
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
			//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
			Message = DialogueText.text;
			DialogueText.text = string.Empty;   //ZEROS THE TEXT
			StartCoroutine( LetterProgress() );
			yield return new WaitForSeconds(5);

			DialogueText.enabled = false;
			TextWindow.SetActive(false);
			yield return new WaitForSeconds(1);

			DialogueText.enabled = true;
			TextWindow.SetActive(true);
			DialogueText.text = "Too bad the darkness blocks our way, I got work to do.";
			//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
			Message = DialogueText.text;
			DialogueText.text = string.Empty;   //ZEROS THE TEXT
			StartCoroutine( LetterProgress() );
			// After the second line of choice 3 the window closes and the talk ends here, before
			// the shared block below that types the other choices.
			yield return new WaitForSeconds(5);

			DialogueText.enabled = false;
			TextWindow.SetActive(false);
			yield break;
		}
		//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
		Message = DialogueText.text;
		DialogueText.text = string.Empty;   //ZEROS THE TEXT
		StartCoroutine( LetterProgress() );
		yield return new WaitForSeconds(4);
		
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}
	IEnumerator SecretDoorOpening() 
	{
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "YOU FOUND ONE?!  That's so cool, as soon as I get it I would love to follow you to the light.";
		//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
		Message = DialogueText.text;
		DialogueText.text = string.Empty;   //ZEROS THE TEXT
		StartCoroutine( LetterProgress() );
		yield return new WaitForSeconds(8);
		
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		yield return new WaitForSeconds(1);

		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Give me a few moments to open the door, I guess this could work afterall.";
		//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
		Message = DialogueText.text;
		DialogueText.text = string.Empty;   //ZEROS THE TEXT
		StartCoroutine( LetterProgress() );
		yield return new WaitForSeconds(6);
		
		DialogueText.enabled = false;
		TextWindow.SetActive(false);

		yield return new WaitForSeconds(0.5f);

		// Fade out at speed 1, then wait 2 seconds so the NPC and pod are hidden while the screen
		// is dark.
		VirtualJoy.GetComponent<FadeInAndOut>().fadeSpeed = 1.0f;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoBlack = true;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoGame = false;
		yield return new WaitForSeconds(2);



		NPCUnitSecret.SetActive(false);
		EvolutionPodSecret.SetActive(false);

		// Fade back in a little faster; the 4.5 second wait lets the fade finish before the door
		// starts moving.
		VirtualJoy.GetComponent<FadeInAndOut>().fadeSpeed = 1.5f;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoBlack = false;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoGame = true;
		yield return new WaitForSeconds(4.5f);
		//HA OPENS LATE SO PLAY THIS HERE
		SecretDoorButton.GetComponent<PuzzleWallDoor>().isOpeningDoor = true;
	}

	//START NEW IENUMERATORS
	IEnumerator SecretDoorTask() 
	{
		// Showing the rocks and the pod at the start of the task is what makes the hidden pod
		// findable.
		foreach (GameObject Rock in SecretRocks)
		{
			Rock.SetActive(true);
		}

		EvolutionPodSecret.SetActive(true);

		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Hey there, did you notice the darkness is getting a little thicker recently?";
		//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
		Message = DialogueText.text;
		DialogueText.text = string.Empty;   //ZEROS THE TEXT
		StartCoroutine( LetterProgress() );
		yield return new WaitForSeconds(6);
		
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		yield return new WaitForSeconds(1);
		
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Word was spreading that one of us was trying to find the light, brave soul.";
		//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
		Message = DialogueText.text;
		DialogueText.text = string.Empty;   //ZEROS THE TEXT
		StartCoroutine( LetterProgress() );
		yield return new WaitForSeconds(6);
		
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		yield return new WaitForSeconds(1);
		
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Convincing others to follow you might be hard, but maybe I can help you.";
		//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
		Message = DialogueText.text;
		DialogueText.text = string.Empty;   //ZEROS THE TEXT
		StartCoroutine( LetterProgress() );
		yield return new WaitForSeconds(6);
		
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		yield return new WaitForSeconds(1);
		
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Behind this door is something that can help you with the darkness, only I can open the door.";
		//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
		Message = DialogueText.text;
		DialogueText.text = string.Empty;   //ZEROS THE TEXT
		StartCoroutine( LetterProgress() );
		yield return new WaitForSeconds(8);
		
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		yield return new WaitForSeconds(1);
		
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "But I want something in return, I've heard hidden somewhere here is a BLUE Evolution Pod.";
		//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
		Message = DialogueText.text;
		DialogueText.text = string.Empty;   //ZEROS THE TEXT
		StartCoroutine( LetterProgress() );
		yield return new WaitForSeconds(8);
		
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		yield return new WaitForSeconds(1);
		
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "If you find it, let me know where it is and I will open the door.";
		//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
		Message = DialogueText.text;
		DialogueText.text = string.Empty;   //ZEROS THE TEXT
		StartCoroutine( LetterProgress() );
		yield return new WaitForSeconds(7);
		
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}

	/// <summary>
	/// Intro dialogue for the level, played once from Start.
	/// </summary>
	IEnumerator DarkHome() 
	{
		// The opening trigger is kept off from here, so the door sequence cannot start before the
		// task trigger exists. Both are set before the wait, so a trigger that stops this
		// coroutine early cannot leave the task trigger off.
		TriggerSecretOpening.SetActive(false);
		TriggerSecretTask.SetActive(true);

		yield return new WaitForSeconds(4);

		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "You are about to pass through the home of The Darkness Young One.";
		//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
		Message = DialogueText.text;
		DialogueText.text = string.Empty;   //ZEROS THE TEXT
		StartCoroutine( LetterProgress() );
		yield return new WaitForSeconds(6);

		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		yield return new WaitForSeconds(1);

		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Remember the different types of darkness you will face, and choose your methods carefully.";   
		//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
		Message = DialogueText.text;
		DialogueText.text = string.Empty;   //ZEROS THE TEXT
		StartCoroutine( LetterProgress() );
		yield return new WaitForSeconds(7);
		
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}
	
	IEnumerator DarkShieldFound() 
	{
		// The follower triggers turn on only once the shield is found, so no NPC can be convinced
		// before the player has it. They turn on before the wait, so a trigger that stops this
		// coroutine early cannot leave them off.
		foreach (GameObject TrigNPCGo in ConvinceTriggers)
		{
			TrigNPCGo.SetActive(true);
		}
		yield return new WaitForSeconds(1);

		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Special Ability Unlocked:  'Dark Shield'.";
		//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
		Message = DialogueText.text;
		DialogueText.text = string.Empty;   //ZEROS THE TEXT
		StartCoroutine( LetterProgress() );
		yield return new WaitForSeconds(4);
		
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		yield return new WaitForSeconds(1);
		
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "The Dark Shield can protect you from the darkness and maybe other hazards for a limited time.";
		//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
		Message = DialogueText.text;
		DialogueText.text = string.Empty;   //ZEROS THE TEXT
		StartCoroutine( LetterProgress() );
		yield return new WaitForSeconds(7);
		
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		yield return new WaitForSeconds(1);
		
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "If the darkness does not sense your presents, the shield will protect you.";
		//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
		Message = DialogueText.text;
		DialogueText.text = string.Empty;   //ZEROS THE TEXT
		StartCoroutine( LetterProgress() );
		yield return new WaitForSeconds(6);
		
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		yield return new WaitForSeconds(1);
		
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Be sure to use the Dark Shield 'BEFORE' you enter the darkness.";
		//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
		Message = DialogueText.text;
		DialogueText.text = string.Empty;   //ZEROS THE TEXT
		StartCoroutine( LetterProgress() );
		yield return new WaitForSeconds(7);
		
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}
	IEnumerator CrystalSpark() 
	{
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Careful Young One, these crystals are charged and release bolts of energy that can injure you.";
		//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
		Message = DialogueText.text;
		DialogueText.text = string.Empty;   //ZEROS THE TEXT
		StartCoroutine( LetterProgress() );
		yield return new WaitForSeconds(8);
		
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}
	IEnumerator DeepDarkness() 
	{
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "The Darkness knows what you are trying to do Young One, they are blocking your path.";
		//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
		Message = DialogueText.text;
		DialogueText.text = string.Empty;   //ZEROS THE TEXT
		StartCoroutine( LetterProgress() );
		yield return new WaitForSeconds(7);
		
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		yield return new WaitForSeconds(1);
		
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "It is too strong for you to pass through, you need to find another way.";
		//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
		Message = DialogueText.text;
		DialogueText.text = string.Empty;   //ZEROS THE TEXT
		StartCoroutine( LetterProgress() );
		yield return new WaitForSeconds(6);
		
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
		yield return new WaitForSeconds(1);
		
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "The others must know a way though, see if any of them can help you.";
		//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
		Message = DialogueText.text;
		DialogueText.text = string.Empty;   //ZEROS THE TEXT
		StartCoroutine( LetterProgress() );
		yield return new WaitForSeconds(7);
		
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}
	
	IEnumerator ConvincePeople() 
	{
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		// The count goes up each time this coroutine starts, so a trigger that fires twice counts
		// the same follower twice.
		PeopleConvinced ++;
		// Same rule as the other dialogue: Random.Range(1,4) gives 1 to 3, one per sentence below,
		// so adding a sentence means raising the 4.
		int WordChoice = Random.Range(1,4);   //(1, 4) Random number between 1 and 3 AND pick the sentences just underneath ie.. (1,4) need 3 'if' statements. DONT FORGET BRACKETS ON THE VALUES
		if (WordChoice == 1)
		{
			DialogueText.text = "I dont like the risk but it's worth a try.  I will follow you.";
		}
		if (WordChoice == 2)
		{
			DialogueText.text = "If you pass the darkness with that shield, it might clear the way out.  I'm in.";
		}
		if (WordChoice == 3)
		{
			DialogueText.text = "Maybe with that shield there is strength in numbers.  Ok, let's go.";
		}
		//PUT MESSAGE INTO TEXT BOX RATHER THAN INSTANT, LIKE A TYPEWRITER EFFECT
		Message = DialogueText.text;
		DialogueText.text = string.Empty;   //ZEROS THE TEXT
		StartCoroutine( LetterProgress() );
		yield return new WaitForSeconds(6);
		
		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}
}
