/*
 * Runs level 9: it restores saved state, plays timed dialogue, and scripts three trap rescues plus
 * random NPC finds. Start reads the evolution level, volume and saved rescue total from
 * PlayerPrefs and shows the matching body parts. It also sets gravity along +x, records level 9
 * and plays the intro, then starts two half-second polls that watch the processor trap and the
 * crystal cannon. The public L9 methods are entry points: each stops this behaviour's coroutines
 * and starts one dialogue sequence. Every line is typed out by LetterProgress and hidden after a
 * fixed wait. Rescues add to PeopleConvinced, fade to black and back, and three of them hide the
 * freed NPC.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameScriptLevel9 : MonoBehaviour {

/// <summary>
/// The one Text every sequence here writes into. Sequences don't queue, so whichever one writes
/// last wins.
/// </summary>
public Text DialogueText;
/// <summary>
/// Holds the full line LetterProgress is typing, while DialogueText holds only the letters shown so
/// far.
/// </summary>
public string Message;
public GameObject TextWindow;

/// <summary>
/// Saved on a 0 to 100 scale and divided by 100 for AudioListener.volume, so a saved 75 becomes
/// 0.75.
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
/// Start indexes this up to 16, so at evolution level 4 it needs at least 17 entries or it throws.
/// </summary>
public GameObject[] EvolutionParts;

public GameObject VirtualJoy;

public GameObject GameOverScreen;
public GameObject Fader;

/// <summary>
/// Read from the "Evolution" key; only values 1 to 4 reveal any parts.
/// </summary>
public int CurrentEvLevel;
/// <summary>
/// Counts rescues made in this level, from 0. Each rescue coroutine adds one at its start, before
/// any wait.
/// </summary>
public int PeopleConvinced;
/// <summary>
/// Loaded from the same "PeopleConvinced" key, so it holds the saved count from earlier levels, not
/// a count for this one.
/// </summary>
public int PeopleTotal;

public GameObject NPCCrusher;
public GameObject Crusher;

public GameObject NPCProcessor;
public GameObject Processor;
public GameObject ProcessorSwitchOn;
public GameObject PowerPanel;
public bool isSwitchedOn;

public GameObject NPCShocker;
public GameObject PunisherShocker;

public GameObject ButtonCrystalCannon;
public GameObject[] NPCNormals;

void Start ()
{
// Both polls begin half a second after load and repeat until their method cancels itself. Each
// does that once its trap is solved or the processor is dead, so each polled event fires at most
// once.
InvokeRepeating("ProcessorSolved", 0.5f, 0.5f);
InvokeRepeating("CrystalCannonCharge", 0.5f, 0.5f);

isSwitchedOn = false;

NPCCrusher.SetActive(true);
NPCProcessor.SetActive(true);

// These two colliders stay off until the dialogue that mentions them. ProcessorHelp turns the
// switch on, and ProcessorOn turns the cannon button on.
ProcessorSwitchOn.GetComponent<Collider>().enabled = false;
ButtonCrystalCannon.GetComponent<Collider>().enabled = false;

// Keeps whatever text the scene's Text held, though Condemned overwrites Message before anything
// types it.
Message = DialogueText.text;

PeopleConvinced = 0;
// If the key was never saved, GetInt returns 0, so the total starts at zero.
PeopleTotal = PlayerPrefs.GetInt("PeopleConvinced");
CurrentEvLevel = PlayerPrefs.GetInt("Evolution");

VolumeLevel = PlayerPrefs.GetFloat("AudioVolume");
		// Float division, so fractional volumes survive. A missing key reads as 0 and mutes audio.
		AudioListener.volume = VolumeLevel / 100;

//Evolution Base Parts

foreach (GameObject evolutionPart in EvolutionParts)	{
// Hides every part first, so an evolution level outside 1 to 4 leaves the body bare.
evolutionPart.SetActive(false);
}

// Each level shows a longer run from index 0: level 1 shows 3 parts, level 2 shows 5, and level 3
// shows 8.
if (CurrentEvLevel == 1) {
EvolutionParts[0].SetActive(true);
EvolutionParts[1].SetActive(true);
EvolutionParts[2].SetActive(true);
}

if (CurrentEvLevel == 2) {
EvolutionParts[0].SetActive(true);
EvolutionParts[1].SetActive(true);
EvolutionParts[2].SetActive(true);
EvolutionParts[3].SetActive(true);
EvolutionParts[4].SetActive(true);
}

if (CurrentEvLevel == 3) {
EvolutionParts[0].SetActive(true);
EvolutionParts[1].SetActive(true);
EvolutionParts[2].SetActive(true);
EvolutionParts[3].SetActive(true);
EvolutionParts[4].SetActive(true);
EvolutionParts[5].SetActive(true);
EvolutionParts[6].SetActive(true);
EvolutionParts[7].SetActive(true);
}

// Level 4 shows indices 0 to 16, 17 parts in all.
if (CurrentEvLevel == 4) {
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

//Get Main Player
Player = GameObject.FindWithTag("Player");

// Physics.gravity is global, so every rigidbody in the scene now falls along +x at 1 unit per
// second squared.
Physics.gravity = new Vector3(1f,0,0);

// Saved so later scenes can read which level was last entered.
PlayerPrefs.SetInt("CurrentLevel", 9);

ButtonGravity.SetActive(true);
ButtonShockWave.SetActive(true);
ButtonDarkShield.SetActive(true);
ButtonLightBoost.SetActive(true);
ButtonEcholocation.SetActive(true);

DialogueText.enabled = false;
TextWindow.SetActive(false);

// The intro runs on this behaviour, so any L9 trigger during its 24 seconds cuts it off.
StartCoroutine(Condemned());
}

public void L9RandomNPCFound()
	{
		// Stopping every coroutine on this behaviour first means a new dialogue cuts off whatever
		// line was still typing or waiting, so two sequences never write into DialogueText at
		// once. Every L9 entry point below follows this pattern. It also stops a running
		// AnotherCrystalHit line. The rescues run on the fader they drive instead, so a later
		// trigger cannot stop one mid-fade and leave the screen black or the NPC in place.
		StopAllCoroutines();
		VirtualJoy.GetComponent<FadeInAndOut>().StartCoroutine(RandomNPCFound());
	}

public void L9CrusherTime()
	{
		StopAllCoroutines();
		// Crusher dialogue runs on this behaviour, so a later trigger can stop it. The crusher's
		// own CanMove flag stays set either way.
		StartCoroutine(CrusherTime());
	}

public void L9CrusherTime2()
	{
		StopAllCoroutines();
		StartCoroutine(CrusherTime2());
	}

public void L9isDeadNPC()
	{
		StopAllCoroutines();
		StartCoroutine(isDeadNPC());
	}

public void L9CrusherSolved()
	{
		StopAllCoroutines();
		VirtualJoy.GetComponent<FadeInAndOut>().StartCoroutine(CrusherSolved());
	}

public void L9ProcessorHelp()
	{
		StopAllCoroutines();
		StartCoroutine(ProcessorHelp());
	}

public void L9ProcessorOn()
	{
		StopAllCoroutines();
		StartCoroutine(ProcessorOn());
	}

public void L9LastMessage()
	{
		StopAllCoroutines();
		StartCoroutine(LastMessage());
	}

public void L9ShockerHelp()
	{
		StopAllCoroutines();
		StartCoroutine(ShockerHelp());
	}

public void L9ShockerExplained()
	{
		StopAllCoroutines();
		StartCoroutine(ShockerExplained());
	}

public void L9ShockerSaved()
	{
		StopAllCoroutines();
		VirtualJoy.GetComponent<FadeInAndOut>().StartCoroutine(ShockerSaved());
	}

public void L9ShockerWarning()
	{
		StopAllCoroutines();
		StartCoroutine(ShockerWarning());
	}

public void L9SwitchesExplained()
	{
		StopAllCoroutines();
		StartCoroutine(SwitchesExplained());
	}

IEnumerator LetterProgress()
	{
			// ToCharArray snapshots Message, so a new line written to Message while this runs does
			// not change the letters already queued.
			foreach (char letter in Message.ToCharArray())
			{
			// Appends to the text, which is why every caller clears DialogueText first; otherwise
			// the typed letters would follow the full line. Two of these running at once would
			// interleave their letters.
			DialogueText.text += letter;
		 // Waits about 15 ms per letter, limited to one frame at least, so an 80-letter line takes
		 // roughly 1.2 seconds or more.
		 yield return new WaitForSeconds (0.015f);
			}
	}

IEnumerator Condemned()
	{
		yield return new WaitForSeconds (4.0f);

		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "You're almost there Young One but you must now make it past 'The Condemned'.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		// Timeline: a 4 s pause, then lines showing for 6, 5 and 7 s with 1 s gaps, 24 s in all.
		StartCoroutine(LetterProgress());

		yield return new WaitForSeconds (6f);

		DialogueText.enabled = false;
		TextWindow.SetActive(false);

		yield return new WaitForSeconds (1f);

		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Many are brought here to be punished and few survive.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());

		yield return new WaitForSeconds (5f);

		DialogueText.enabled = false;
		TextWindow.SetActive(false);

		yield return new WaitForSeconds (1f);


		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Several obsticles block you way and many here need your help.  Find a way though.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());

		yield return new WaitForSeconds (7f);

		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}

IEnumerator RandomNPCFound()
	{
	PeopleConvinced += 1;

	// The int overload excludes the upper bound, so this returns 1, 2 or 3 and exactly one branch
	// below runs.
	var WordChoice = Random.Range(1,4);


	if (WordChoice == 1) {
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Am I glad to see you, we gotta get out of here!";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		// Called from inside a coroutine that runs on the fader, this StartCoroutine still starts
		// the typing on this behaviour. A later L9 trigger can therefore stop the typing while the
		// rescue's fade keeps going.
		StartCoroutine(LetterProgress());
	}

	if (WordChoice == 2) {
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "I guess I am one of the lucky ones.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
	}

	if (WordChoice == 3) {
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "It was asking about you, it knows your coming.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
	}

	// The window stays up 5 s whichever line was picked. The fade starts half a second after it
	// closes.
	yield return new WaitForSeconds (5f);

		DialogueText.enabled = false;
		TextWindow.SetActive(false);

	yield return new WaitForSeconds (0.5f);

	// The two flags are always set as an opposite pair, and fading to black uses speed 1.0.
	VirtualJoy.GetComponent<FadeInAndOut>().fadeSpeed = 1.0f;
	VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoBlack = true;
	VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoGame = false;

	yield return new WaitForSeconds (2f);

	// Two seconds later the direction flips, and the return fade uses the faster speed 1.5.
	VirtualJoy.GetComponent<FadeInAndOut>().fadeSpeed = 1.5f;
	VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoBlack = false;
	VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoGame = true;
	}

IEnumerator CrusherTime()
	{
	// The crusher is released before the first line, so it is already moving while the NPC calls
	// for help.
	Crusher.GetComponent<PunisherCrusher>().CanMove = true;

		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "HEY!  DOWN HERE, HELP ME PLEASE!!!";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());

		yield return new WaitForSeconds (4f);

		DialogueText.enabled = false;
		TextWindow.SetActive(false);

		yield return new WaitForSeconds (1f);

		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Don't touch anything, just get down here...QUICK!";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());

		yield return new WaitForSeconds (4f);

		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}

IEnumerator CrusherTime2()
	{
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Stop this thing!  One button on the side will stop it, the others will crush me.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());

		yield return new WaitForSeconds (6f);

		DialogueText.enabled = false;
		TextWindow.SetActive(false);

		yield return new WaitForSeconds (1f);

		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "If you know which one it is please stop this thing.  DO SOMETHING!!!";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());

		yield return new WaitForSeconds (5f);

		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}

IEnumerator isDeadNPC()
	{
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		// Only dialogue: this sequence changes no counters and moves no objects.
		DialogueText.text = "I don't think that was the right button!";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());

		yield return new WaitForSeconds (3f);

		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}

IEnumerator CrusherSolved()
	{
	// Counted at once, so the total rises even if the player leaves before the fade.
	PeopleConvinced += 1;

		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Thank you friend, that was close but I am so glad you came along.  I'm out of here.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());

		yield return new WaitForSeconds (7f);

		DialogueText.enabled = false;
		TextWindow.SetActive(false);

	yield return new WaitForSeconds (0.5f);

	VirtualJoy.GetComponent<FadeInAndOut>().fadeSpeed = 1.0f;
	VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoBlack = true;
	VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoGame = false;

	yield return new WaitForSeconds (2f);

	// Removed between the fade-to-black and fade-back calls, so the NPC is hidden while the screen
	// goes dark.
	NPCCrusher.SetActive(false);

	VirtualJoy.GetComponent<FadeInAndOut>().fadeSpeed = 1.5f;
	VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoBlack = false;
	VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoGame = true;
	}


IEnumerator ProcessorHelp()
	{
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Hey there, um...would you mind getting me out of here before they come back?";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());

		yield return new WaitForSeconds (6f);

		DialogueText.enabled = false;
		TextWindow.SetActive(false);

		yield return new WaitForSeconds (1f);

	// The release switch becomes usable only now, 7 s into the sequence, after the first line and
	// its 1 s gap.
	ProcessorSwitchOn.GetComponent<Collider>().enabled = true;

		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Use the switch on the side to release me.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());

		yield return new WaitForSeconds (4f);

		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}


IEnumerator ProcessorOn()
	{
		// The cannon button becomes usable as soon as this sequence starts, before the processor
		// begins moving.
		ButtonCrystalCannon.GetComponent<Collider>().enabled = true;

		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "NOT THAT SWITCH!  DAMMIT!!!";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
	yield return new WaitForSeconds (0.5f);

	// The half-second delay lets the shouted line start typing before the processor starts.
	Processor.GetComponent<PunisherProcessor>().CanMove = true;
	yield return new WaitForSeconds (2.5f);
		DialogueText.enabled = false;
		TextWindow.SetActive(false);

		yield return new WaitForSeconds (1f);
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "HURRY!  Find a way to stop this thing.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());

		yield return new WaitForSeconds (4f);

		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}


/// <summary>
/// Polled every 0.5 s from Start. The threshold check below fires once, then this poll cancels
/// itself.
/// </summary>
void CrystalCannonCharge()
	{
	// Example: health drops from 60 to 45 while the processor is alive. At the next poll this
	// cancels itself, and the line appears 2 s later. If the processor dies first, the second
	// branch only stops polling.
	if (ButtonCrystalCannon.GetComponent<CrystalCannon>().ObjectToBreakHealth < 50 && !Processor.GetComponent<PunisherProcessor>().isDead) {
		CancelInvoke("CrystalCannonCharge");
		StartCoroutine(AnotherCrystalHit());
		}
	else if (Processor.GetComponent<PunisherProcessor>().isDead) {
		CancelInvoke("CrystalCannonCharge");
		}
	}

/// <summary>
/// Runs on this behaviour, so an L9 trigger during its 4 s cuts it off.
/// </summary>
IEnumerator AnotherCrystalHit()
	{
		yield return new WaitForSeconds (2f);

				DialogueText.enabled = true;
				TextWindow.SetActive(true);
				DialogueText.text = "HIT IT AGAIN!!!";
				Message = DialogueText.text;
				DialogueText.text = string.Empty;
				StartCoroutine(LetterProgress());

				yield return new WaitForSeconds (2f);

				DialogueText.enabled = false;
				TextWindow.SetActive(false);
	}


void ProcessorSolved()
	{
	// Unity's overloaded == also counts a destroyed object as null, so this fires once the panel
	// is destroyed. If the field was never assigned, it fires at the first poll.
	if (PowerPanel == null && !Processor.GetComponent<PunisherProcessor>().isDead) {
	CancelInvoke("ProcessorSolved");
	// Started on the fader, so L9 triggers that stop this behaviour's coroutines cannot cut the
	// rescue mid-fade.
	VirtualJoy.GetComponent<FadeInAndOut>().StartCoroutine(ProcessorNPCSaved());
	}
	else if (Processor.GetComponent<PunisherProcessor>().isDead) {
	CancelInvoke("ProcessorSolved");
	}
	}

IEnumerator ProcessorNPCSaved()
	{
		PeopleConvinced += 1;

		// Clearing CanMove and calling StopAllFunctions both happen before the first wait, so the
		// processor halts the moment the panel is gone.
		Processor.GetComponent<PunisherProcessor>().CanMove = false;

	//Stop Everything

	Processor.GetComponent<PunisherProcessor>().StopAllFunctions();

	        yield return new WaitForSeconds (2f);

		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "That was too close, thank you friend.  I hope you can help the others too.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());

		yield return new WaitForSeconds (7f);

		DialogueText.enabled = false;
		TextWindow.SetActive(false);

		yield return new WaitForSeconds (0.5f);

		VirtualJoy.GetComponent<FadeInAndOut>().fadeSpeed = 1.0f;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoBlack = true;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoGame = false;

		yield return new WaitForSeconds (2f);

		// Hidden between the fade-to-black and fade-back calls, like the other named rescues.
		NPCProcessor.SetActive(false);

		VirtualJoy.GetComponent<FadeInAndOut>().fadeSpeed = 1.5f;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoBlack = false;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoGame = true;
	}

IEnumerator LastMessage()
	{

	DialogueText.enabled = true;
		TextWindow.SetActive(true);
		// A two-second prompt with no side effects.
		DialogueText.text = "Now would be a good time!";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds (2f);

		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}

//Shocker

IEnumerator ShockerHelp()
	{
		// Both calls happen before the line is shown, so the shocker is started as soon as this
		// trigger fires.
		this.PunisherShocker.GetComponent<PunisherShocker>().InvokeOneCall();
		this.PunisherShocker.GetComponent<PunisherShocker>().canStart = true;

		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "HELP ME!  UP HERE!";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());

		yield return new WaitForSeconds (3f);

		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}

IEnumerator ShockerExplained()
	{
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "Get me out of this!  All those switches need to be activated to stop the machine.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());

		yield return new WaitForSeconds (7f);

		DialogueText.enabled = false;
		TextWindow.SetActive(false);

		yield return new WaitForSeconds (1f);

		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		// Two 7 s lines with a 1 s gap, 15 s in all. Any other trigger in that time cuts them off.
		DialogueText.text = "Each switch is on a timer, try to figure out which ones to press first...QUICK!";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());

		yield return new WaitForSeconds (7f);

		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}

IEnumerator ShockerSaved()
	{
	// Like the other rescues, the count rises at the start, before any wait.
	PeopleConvinced += 1;

		yield return new WaitForSeconds (2f);

		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		DialogueText.text = "You came just in time I almost fried.  Thank you so much, lets get out of here.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());

		yield return new WaitForSeconds (7f);

		DialogueText.enabled = false;
		TextWindow.SetActive(false);

	yield return new WaitForSeconds (0.5f);

	VirtualJoy.GetComponent<FadeInAndOut>().fadeSpeed = 1.0f;
	VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoBlack = true;
	VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoGame = false;

	yield return new WaitForSeconds (2f);

	// Hidden between the fade-to-black and fade-back calls, matching the crusher and processor
	// rescues.
	NPCShocker.SetActive(false);

	VirtualJoy.GetComponent<FadeInAndOut>().fadeSpeed = 1.5f;
	VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoBlack = false;
	VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoGame = true;
	}

IEnumerator ShockerWarning()
	{
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		// A four-second prompt; it changes nothing else in the level.
		DialogueText.text = "HURRY!  I can't take this much longer!";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());

		yield return new WaitForSeconds (4f);

		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}

IEnumerator SwitchesExplained()
	{
		DialogueText.enabled = true;
		TextWindow.SetActive(true);
		// Only shows a line; it opens nothing itself.
		DialogueText.text = "The Darkness has sealed the way, you need to find an override to open the doors.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());

		yield return new WaitForSeconds (7f);

		DialogueText.enabled = false;
		TextWindow.SetActive(false);
	}

}
