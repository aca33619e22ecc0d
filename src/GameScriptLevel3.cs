/*
 * Runs level three's setup and its scripted dialogue. Start restores the saved volume, evolution
 * level and people count, shows the evolution parts for that level, sets sideways gravity, records
 * the current level and shows only the gravity button, then starts the opening dialogue. Each
 * public L3 method stops every coroutine on this component and starts one dialogue sequence, so a
 * new event cuts off whatever line was playing. A sequence puts a line in DialogueText, copies it
 * into Message, clears the text and starts LetterProgress, which types Message back in; the window
 * then hides after a fixed wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class GameScriptLevel3 : MonoBehaviour
{
    public Text DialogueText;
    /// <summary>
    /// Text that LetterProgress types out; every sequence overwrites it just before starting
    /// LetterProgress.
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
    /// <summary>
    /// Start hides all of these, then shows a prefix by level: 1 shows indices 0–2, 2 shows 0–4, 3
    /// shows 0–7 and 4 shows 0–16, so level 4 needs at least 17 elements. Any other level leaves
    /// all of them hidden.
    /// </summary>
    public GameObject[] EvolutionParts;

    public GameObject VirtualJoy;
    public GameObject GameOverScreen;
    public GameObject Fader;

    public int CurrentEvLevel;

    /// <summary>
    /// Rescues made in this level. Start sets it to zero, and the two rescue sequences each add
    /// one.
    /// </summary>
    public int PeopleConvinced;
    public int PeopleTotal;

    // Use this for initialization
    void Start()
    {
        Message = DialogueText.text;
        PeopleConvinced = 0;

        // Loaded from the "PeopleConvinced" key. If the key is missing, GetInt returns 0.
        PeopleTotal = PlayerPrefs.GetInt("PeopleConvinced");

        CurrentEvLevel = PlayerPrefs.GetInt("Evolution");
        VolumeLevel = PlayerPrefs.GetFloat("AudioVolume");
        // The stored volume uses a 0–100 scale and the listener uses 0–1, so 75 becomes 0.75. If
        // the key is missing, the value is 0 and the game is silent.
        AudioListener.volume = VolumeLevel / 100;


        // Hiding every part first means only the saved level's prefix ends up visible.
        foreach (GameObject Part in EvolutionParts)
        {
            Part.SetActive(false);
        }


        if (CurrentEvLevel == 1) { EvolutionParts[0].SetActive(true); EvolutionParts[1].SetActive(true); EvolutionParts[2].SetActive(true); }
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

        // Replaces any Player set in the inspector with the object tagged "Player".
        Player = GameObject.FindWithTag("Player");

        // Physics.gravity is global, so every rigidbody in the scene now falls along +x at 1
        // unit/s² instead of downward.
        Physics.gravity = new Vector3(1f, 0, 0);
        PlayerPrefs.SetInt("CurrentLevel", 3);

        // Only the gravity ability starts available. Other buttons stay hidden until something
        // else turns them on.
        ButtonGravity.SetActive(true);
        ButtonShockWave.SetActive(false);
        ButtonDarkShield.SetActive(false);
        ButtonLightBoost.SetActive(false);
        ButtonEcholocation.SetActive(false);

        // The dialogue stays hidden until the first sequence opens it four seconds later.
        DialogueText.enabled = false;
        TextWindow.SetActive(false);

        StartCoroutine(AbandonedCrystalMines());

    }

    /// <summary>
    /// Stopping all coroutines also stops any LetterProgress still typing. The old, possibly
    /// half-typed line and the open window stay as they are until the new sequence changes them;
    /// the cave-in sequence waits four seconds before doing so.
    /// </summary>
    public void L3ACaveIn()
    {
        StopAllCoroutines();
        StartCoroutine(ThereIsACavein());
    }

    public void L3ShockwaveFound()
    {
        StopAllCoroutines();
        StartCoroutine(ShockwaveFound());
    }

    public void L3NPCInCave()
    {
        StopAllCoroutines();
        StartCoroutine(NPCFoundInCave());
    }

    public void L3UnderRocks()
    {
        StopAllCoroutines();
        StartCoroutine(NPCUnderRocks());
    }

    public void L3NPCCallForHelp()
    {
        StopAllCoroutines();
        StartCoroutine(NPCHelp());
    }

    /// <summary>
    /// Appends one character of Message every 0.015 s. For example, a 70-character line takes about
    /// 1.05 s, well inside the 5–8 s each line is shown. WaitForSeconds lasts at least one frame,
    /// so low frame rates type more slowly. An empty Message finishes at once.
    /// </summary>
    IEnumerator LetterProgress()
    {

        foreach (char letter in Message.ToCharArray())
        {
            DialogueText.text += letter;
            yield return new WaitForSeconds(0.015f);
        }
    }

    /// <summary>
    /// Timeline: 4 s delay, first line shown for 6 s, 1 s gap, second line shown for 8 s, so the
    /// window closes at about 19 s unless another event interrupts.
    /// </summary>
    IEnumerator AbandonedCrystalMines()
    {
        yield return new WaitForSeconds(4.0f);
        DialogueText.enabled = true;
        TextWindow.SetActive(true);
        DialogueText.text = "You are passing though the old crystal mines Young One, be careful.";
        Message = DialogueText.text;
        DialogueText.text = string.Empty;
        // LetterProgress runs as its own coroutine. This sequence keeps timing in parallel rather
        // than waiting for typing to end.
        StartCoroutine(LetterProgress());
        yield return new WaitForSeconds(6.0f);
        DialogueText.enabled = false;
        TextWindow.SetActive(false);
        yield return new WaitForSeconds(1f);
        DialogueText.enabled = true;
        TextWindow.SetActive(true);
        DialogueText.text = "Cave-ins are common here, if large rocks hit you with enough force they will injure you.";
        Message = DialogueText.text;
        DialogueText.text = string.Empty;
        StartCoroutine(LetterProgress());
        yield return new WaitForSeconds(8f);
        DialogueText.enabled = false;
        TextWindow.SetActive(false);
    }

    /// <summary>
    /// Uses the same 4 s / 6 s / 1 s / 8 s timing as the opening sequence, so it ends about 19 s
    /// after the trigger.
    /// </summary>
    IEnumerator ThereIsACavein()
    {
        yield return new WaitForSeconds(4.0f);
        DialogueText.enabled = true;
        TextWindow.SetActive(true);
        DialogueText.text = "A pile of rocks block your path, you need to find a way to pass though.";
        Message = DialogueText.text;
        DialogueText.text = string.Empty;
        StartCoroutine(LetterProgress());
        yield return new WaitForSeconds(6.0f);
        DialogueText.enabled = false;
        TextWindow.SetActive(false);
        yield return new WaitForSeconds(1f);
        DialogueText.enabled = true;
        TextWindow.SetActive(true);
        DialogueText.text = "When this mine was used they had ways to clear passages, maybe you can find something to use.";
        Message = DialogueText.text;
        DialogueText.text = string.Empty;
        StartCoroutine(LetterProgress());
        yield return new WaitForSeconds(8f);
        DialogueText.enabled = false;
        TextWindow.SetActive(false);
    }

    /// <summary>
    /// Opens after only 1 s. The two lines are shown for 5 s and 8 s, so the sequence closes at
    /// about 15 s.
    /// </summary>
    IEnumerator ShockwaveFound()
    {
        yield return new WaitForSeconds(1f);
        DialogueText.enabled = true;
        TextWindow.SetActive(true);
        DialogueText.text = "Special Ability Unlocked:  'Shockwave'.";
        Message = DialogueText.text;
        DialogueText.text = string.Empty;
        StartCoroutine(LetterProgress());
        yield return new WaitForSeconds(5f);
        DialogueText.enabled = false;
        TextWindow.SetActive(false);
        yield return new WaitForSeconds(1f);
        DialogueText.enabled = true;
        TextWindow.SetActive(true);
        DialogueText.text = "You can now emit a shockwave to break apart fragile objects or clear piles of rocks.";
        Message = DialogueText.text;
        DialogueText.text = string.Empty;
        StartCoroutine(LetterProgress());
        yield return new WaitForSeconds(8f);
        DialogueText.enabled = false;
        TextWindow.SetActive(false);
    }

    /// <summary>
    /// The count goes up before the first yield, so the rescue still counts if another trigger
    /// stops this sequence right away. Four lines follow, and the last one hides after about 28 s.
    /// </summary>
    IEnumerator NPCFoundInCave()
    {
        PeopleConvinced++;
        DialogueText.enabled = true;
        TextWindow.SetActive(true);
        DialogueText.text = "Hey there, thank you for the rescue.  I have been trapped in this cave for days.";
        Message = DialogueText.text;
        DialogueText.text = string.Empty;
        StartCoroutine(LetterProgress());
        yield return new WaitForSeconds(6f);
        DialogueText.enabled = false;
        TextWindow.SetActive(false);
        yield return new WaitForSeconds(1f);
        DialogueText.enabled = true;
        TextWindow.SetActive(true);
        DialogueText.text = "These mines are abandoned but a few of us sneak out here to mine a bit extra for ourselves.";
        Message = DialogueText.text;
        DialogueText.text = string.Empty;
        StartCoroutine(LetterProgress());
        yield return new WaitForSeconds(7f);
        DialogueText.enabled = false;
        TextWindow.SetActive(false);
        yield return new WaitForSeconds(1f);
        DialogueText.enabled = true;
        TextWindow.SetActive(true);
        // The line mentions crystals, but this method does nothing beyond showing the dialogue
        // text.
        DialogueText.text = "I owe you one, help yourself to the crystals I was able to collect.";
        Message = DialogueText.text;
        DialogueText.text = string.Empty;
        StartCoroutine(LetterProgress());
        yield return new WaitForSeconds(5f);
        DialogueText.enabled = false;
        TextWindow.SetActive(false);
        yield return new WaitForSeconds(1f);
        DialogueText.enabled = true;
        TextWindow.SetActive(true);
        DialogueText.text = "Others here could use your help, if you find them please help them and we will follow you.";
        Message = DialogueText.text;
        DialogueText.text = string.Empty;
        StartCoroutine(LetterProgress());
        yield return new WaitForSeconds(7f);
        DialogueText.enabled = false;
        TextWindow.SetActive(false);
    }

    /// <summary>
    /// This also counts the rescue immediately and then shows three lines, closing after about 21
    /// s.
    /// </summary>
    IEnumerator NPCUnderRocks()
    {
        PeopleConvinced++;
        DialogueText.enabled = true;
        TextWindow.SetActive(true);
        DialogueText.text = "Thank you friend, I'm glad you noticed me under here I just couldn't move.";
        Message = DialogueText.text;
        DialogueText.text = string.Empty;
        StartCoroutine(LetterProgress());
        yield return new WaitForSeconds(6f);
        DialogueText.enabled = false;
        TextWindow.SetActive(false);
        yield return new WaitForSeconds(1f);
        DialogueText.enabled = true;
        TextWindow.SetActive(true);
        DialogueText.text = "There are others here that might need your help ever since that last cave-in.";
        Message = DialogueText.text;
        DialogueText.text = string.Empty;
        StartCoroutine(LetterProgress());
        yield return new WaitForSeconds(6f);
        DialogueText.enabled = false;
        TextWindow.SetActive(false);
        yield return new WaitForSeconds(1f);
        DialogueText.enabled = true;
        TextWindow.SetActive(true);
        DialogueText.text = "I know what is it truly like to be trapped in darkness, I will come with you.";
        Message = DialogueText.text;
        DialogueText.text = string.Empty;
        StartCoroutine(LetterProgress());
        yield return new WaitForSeconds(7f);
        DialogueText.enabled = false;
        TextWindow.SetActive(false);
    }

    /// <summary>
    /// Unlike the two rescue sequences, this one does not change PeopleConvinced.
    /// </summary>
    IEnumerator NPCHelp()
    {

        DialogueText.enabled = true;
        TextWindow.SetActive(true);
        // The integer form of Random.Range excludes its upper bound, so ChoiceWords is 1 or 2 with
        // equal chance, and one of the two branches below always runs.
        int ChoiceWords = Random.Range(1, 3);

        if (ChoiceWords == 1)
        {
            DialogueText.text = "HELLO?  ANYONE?  HELP ME!.";
            Message = DialogueText.text;
            DialogueText.text = string.Empty;
            StartCoroutine(LetterProgress());
        }
        if (ChoiceWords == 2)
        {
            DialogueText.text = "ANYONE THERE?  HELP!.";
            Message = DialogueText.text;
            DialogueText.text = string.Empty;
            StartCoroutine(LetterProgress());
        }

        // The window hides 4 s after opening whichever line was chosen, even if typing has not
        // finished.
        yield return new WaitForSeconds(4f);
        DialogueText.enabled = false;
        TextWindow.SetActive(false);
    }
}
