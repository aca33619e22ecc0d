using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameScriptLevel8 : MonoBehaviour
{
    //Variables For TextWindow
    public Text       DialogueText;
    public string     Message;
    public GameObject TextWindow;

    //Variables For Settings, like volume level
    public float VolumeLevel;

    //Variables for gravity assignment
    public GameObject Player;


    //gravity button, used to activate the buttons when certain actions happen in the first level.
    public GameObject ButtonGravity;
    public GameObject ButtonShockWave;

    //Variables for Darkness Shield dialogue text
    public GameObject ButtonDarkShield;

    //Variables for Light Boost dialogue text
    public GameObject ButtonLightBoost;

    //Variables for Echolocation resource added for level 8
    public GameObject ButtonEcholocation;

    //Variables for Special Ability Unlocked Prefab
    public GameObject SOAUnlockedPrefab;

    //Variables for NPC objects and evolution because they share a prefab
    public GameObject[]  EvolutionParts;

    //For VirtualJoystick/touch screen controls
    public GameObject VirtualJoy;

    //For GameObject GameOverScreen
    public GameObject GameOverScreen;

    //To make the screen fade from black at the beginning of the level
    public GameObject Fader;

    //Variables for Evolution level
    public int CurrentEvLevel;

    //Variables for PeopleConvinced
    public int PeopleConvinced;
    public int PeopleTotal;

    void Start()
    {
        //Variable Settings

        Message = DialogueText.text;

        //Variables for evolution level
        PeopleConvinced = 0;
        // The total comes from the saved key "PeopleConvinced", while the count for this level
        // starts again at 0.
        PeopleTotal = PlayerPrefs.GetInt("PeopleConvinced");

        // A missing key reads as 0, and any value other than 1 to 4 leaves every companion hidden.
        CurrentEvLevel = PlayerPrefs.GetInt("Evolution");

        //Variables for greatest volume
        VolumeLevel = PlayerPrefs.GetFloat("AudioVolume");
        // The saved volume is on a 0 to 100 scale and AudioListener takes 0 to 1, so 75 becomes
        // 0.75. A missing key reads as 0, which mutes the level.
        AudioListener.volume = VolumeLevel/100;

        //Reset NPC evolution triggers
        foreach (GameObject Part in EvolutionParts)
        {
            Part.SetActive(false);
        }

        //Level 1
        if (CurrentEvLevel == 1)
        {
            // Level 1 shows the first 3 companions.
            EvolutionParts[0].SetActive(true);
            EvolutionParts[1].SetActive(true);
            EvolutionParts[2].SetActive(true);
        }

        //Level 2
        if (CurrentEvLevel == 2)
        {
            // Level 2 shows the first 5, so EvolutionParts needs at least 5 entries.
            EvolutionParts[0].SetActive(true);
            EvolutionParts[1].SetActive(true);
            EvolutionParts[2].SetActive(true);
            EvolutionParts[3].SetActive(true);
            EvolutionParts[4].SetActive(true);
        }

        //Level 3
        if (CurrentEvLevel == 3)
        {
            // Level 3 shows the first 8.
            EvolutionParts[0].SetActive(true);
            EvolutionParts[1].SetActive(true);
            EvolutionParts[2].SetActive(true);
            EvolutionParts[3].SetActive(true);
            EvolutionParts[4].SetActive(true);
            EvolutionParts[5].SetActive(true);
            EvolutionParts[6].SetActive(true);
            EvolutionParts[7].SetActive(true);
        }

        //Level 4 The End
        if (CurrentEvLevel == 4)
        {
            // Level 4 shows the first 17, so EvolutionParts needs at least 17 entries or this
            // throws.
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




        //Assign Player GameObject
        Player = GameObject.FindWithTag("Player");

        //Set the gravity for the character in-level
        Physics.gravity = new Vector3(1, 0, 0);

        //set PlayerPref.
        PlayerPrefs.SetInt("CurrentLevel", 8);

        // Earlier abilities are shown; the echolocation button stays hidden until it is found in
        // this level.
        ButtonGravity.SetActive(true);
        ButtonShockWave.SetActive(true);
        ButtonDarkShield.SetActive(true);
        ButtonLightBoost.SetActive(true);
        ButtonEcholocation.SetActive(false);

        // Both are hidden so nothing shows during the 4 second wait before the first dialogue.
        DialogueText.enabled = false;
        TextWindow.SetActive(false);

        //Start the first dialogue when level starts
        StartCoroutine(LostCaves());
    }

    //Used to activate coroutines within different triggers on the level.

    public void L8EcholocationFound()
    {
        // Stopping all coroutines also stops any LetterProgress still typing, so letters of the
        // old line are never appended to the new one. Keep the stop before the start, or the new
        // dialogue is stopped as well.
        StopAllCoroutines();
        StartCoroutine(EcholocationFound());
    }

    public void L8RandomNPCFound()
    {
        StopAllCoroutines();
        StartCoroutine(RandomNPCFound());
    }

    public void L8TryToRemember()
    {
        StopAllCoroutines();
        StartCoroutine(TryToRemember());
    }

    public void L8TunnelsAreSmall()
    {
        StopAllCoroutines();
        StartCoroutine(TunnelsAreSmall());
    }

    public void L8Supplies()
    {
        StopAllCoroutines();
        StartCoroutine(Supplies());
    }

    public void L8FoundPeople()
    {
        StopAllCoroutines();
        StartCoroutine(FoundPeople());
    }

    //Dialogue Progression

    IEnumerator LetterProgress()
    {
        // ToCharArray takes a copy when the loop starts, so a later change to Message does not
        // alter a line already being typed. Each letter waits 0.015 s, so a line of about 95
        // characters takes roughly 1.4 s, well inside the hold time of every dialogue step.
        foreach (char AddLetter in Message.ToCharArray())
        {
            DialogueText.text += AddLetter;
            yield return new WaitForSeconds(0.015f);
        }
    }

    IEnumerator LostCaves()
    {
        // Holds back the first line for 4 seconds after the level loads.
        yield return new WaitForSeconds(4);

        DialogueText.enabled = true;

        TextWindow.SetActive(true);

        //Type Words
        DialogueText.text = "Young One, the darkness is trying to stop you, you have no choice but to travel the lost caves.";
        // Message must be set before the text is cleared, because LetterProgress types from
        // Message into the emptied box.
        Message = DialogueText.text;

        //Clear the Textbox
        DialogueText.text = string.Empty;

        //Display the Textbox Slow
        StartCoroutine(LetterProgress());


        //Time before next line of speaking
        yield return new WaitForSeconds(8);


        // The text and the window are switched off together so no empty box is left on screen.
        DialogueText.enabled = false;

        TextWindow.SetActive(false);

        //Pause between text
        yield return new WaitForSeconds(1);

        DialogueText.enabled = true;

        TextWindow.SetActive(true);

        //Type Words
        DialogueText.text = "The path is long and the tunnels are very narrow, conserve your light and remember your path.";
        Message = DialogueText.text;

        //Clear the Textbox
        DialogueText.text = string.Empty;

        //Display the Textbox Slow
        StartCoroutine(LetterProgress());


        //Time before next line of speaking
        yield return new WaitForSeconds(8);


        DialogueText.enabled = false;

        TextWindow.SetActive(false);
    }

    /// <summary>
    /// Single line shown for 6 seconds.
    /// </summary>
    IEnumerator TryToRemember()
    {
        DialogueText.enabled = true;

        TextWindow.SetActive(true);

        //Type Words
        DialogueText.text = "Try to remember the direction you are going if you need to turn back.";
        Message = DialogueText.text;

        //Clear the Textbox
        DialogueText.text = string.Empty;

        //Display the Textbox Slow
        StartCoroutine(LetterProgress());


        //Time before next line of speaking
        yield return new WaitForSeconds(6);


        DialogueText.enabled = false;

        TextWindow.SetActive(false);
    }

    /// <summary>
    /// Single line shown for 7 seconds.
    /// </summary>
    IEnumerator TunnelsAreSmall()
    {
        DialogueText.enabled = true;

        TextWindow.SetActive(true);

        //Type Words
        DialogueText.text = "These tunnels are long and narrow, try to remain calm and keep going.";
        Message = DialogueText.text;

        //Clear the Textbox
        DialogueText.text = string.Empty;

        //Display the Textbox Slow
        StartCoroutine(LetterProgress());


        //Time before next line of speaking
        yield return new WaitForSeconds(7);


        DialogueText.enabled = false;

        TextWindow.SetActive(false);
    }

    /// <summary>
    /// Single line shown for 7 seconds.
    /// </summary>
    IEnumerator Supplies()
    {
        DialogueText.enabled = true;

        TextWindow.SetActive(true);

        //Type Words
        DialogueText.text = "There appears to be supplies scattered at crosspoints, how did they get here?";
        Message = DialogueText.text;

        //Clear the Textbox
        DialogueText.text = string.Empty;

        //Display the Textbox Slow
        StartCoroutine(LetterProgress());


        //Time before next line of speaking
        yield return new WaitForSeconds(7);


        DialogueText.enabled = false;

        TextWindow.SetActive(false);
    }

    /// <summary>
    /// Single line shown for 6 seconds.
    /// </summary>
    IEnumerator FoundPeople()
    {
        DialogueText.enabled = true;

        TextWindow.SetActive(true);

        //Type Words
        DialogueText.text = "Some of the others seem to be hiding from the darkness here.";
        Message = DialogueText.text;

        //Clear the Textbox
        DialogueText.text = string.Empty;

        //Display the Textbox Slow
        StartCoroutine(LetterProgress());


        //Time before next line of speaking
        yield return new WaitForSeconds(6);


        DialogueText.enabled = false;

        TextWindow.SetActive(false);
    }

    /// <summary>
    /// Three lines in turn, held 4, 7 and 7 seconds with a one second gap between them.
    /// </summary>
    IEnumerator EcholocationFound()
    {
        DialogueText.enabled = true;

        TextWindow.SetActive(true);

        //Type Words
        DialogueText.text = "Special Ability Unlocked:  'Echolocation'.";
        Message = DialogueText.text;

        //Clear the Textbox
        DialogueText.text = string.Empty;

        //Display the Textbox Slow
        StartCoroutine(LetterProgress());


        //Time before next line of speaking
        yield return new WaitForSeconds(4);


        DialogueText.enabled = false;

        TextWindow.SetActive(false);

        //Pause between text
        yield return new WaitForSeconds(1);

        DialogueText.enabled = true;

        TextWindow.SetActive(true);

        //Type Words
        DialogueText.text = "You can now emit a sound wave to help you find the location of warp portals.";
        Message = DialogueText.text;

        //Clear the Textbox
        DialogueText.text = string.Empty;

        //Display the Textbox Slow
        StartCoroutine(LetterProgress());


        //Time before next line of speaking
        yield return new WaitForSeconds(7);


        DialogueText.enabled = false;

        TextWindow.SetActive(false);

        //Pause between text
        yield return new WaitForSeconds(1);

        DialogueText.enabled = true;

        TextWindow.SetActive(true);

        //Type Words
        DialogueText.text = "The closer you are to a warp portal the stronger the signal will bounce back.";
        Message = DialogueText.text;

        //Clear the Textbox
        DialogueText.text = string.Empty;

        //Display the Textbox Slow
        StartCoroutine(LetterProgress());


        //Time before next line of speaking
        yield return new WaitForSeconds(7);


        DialogueText.enabled = false;

        TextWindow.SetActive(false);
    }

    /// <summary>
    /// One of three three-line conversations is picked at random each time a group is found.
    /// </summary>
    IEnumerator RandomNPCFound()
    {
        // The count is raised before any waiting, so it still rises if another trigger stops this
        // dialogue part way.
        PeopleConvinced += 3;

        // The integer overload excludes the upper bound, so this gives 1, 2 or 3, one value for
        // each branch below.
        int WordChoice = Random.Range(1, 4);

        if (WordChoice == 1)
        {
            DialogueText.enabled = true;

            TextWindow.SetActive(true);

            //Type Words
            DialogueText.text = "Hey look!  It's the one searching for the light.";
            Message = DialogueText.text;

            //Clear the Textbox
            DialogueText.text = string.Empty;

            //Display the Textbox Slow
            StartCoroutine(LetterProgress());


            //Time before next line of speaking
            yield return new WaitForSeconds(5);


            DialogueText.enabled = false;

            TextWindow.SetActive(false);

            //Pause between text
            yield return new WaitForSeconds(1);

            DialogueText.enabled = true;

            TextWindow.SetActive(true);

            //Type Words
            DialogueText.text = "We escaped from 'The Condemned'.  Others were not so lucky.";
            Message = DialogueText.text;

            //Clear the Textbox
            DialogueText.text = string.Empty;

            //Display the Textbox Slow
            StartCoroutine(LetterProgress());


            //Time before next line of speaking
            yield return new WaitForSeconds(5);


            DialogueText.enabled = false;

            TextWindow.SetActive(false);

            //Pause between text
            yield return new WaitForSeconds(1);

            DialogueText.enabled = true;

            TextWindow.SetActive(true);

            //Type Words
            DialogueText.text = "Ok we will follow you but try to help the others in the condemned.";
            Message = DialogueText.text;

            //Clear the Textbox
            DialogueText.text = string.Empty;

            //Display the Textbox Slow
            StartCoroutine(LetterProgress());


            //Time before next line of speaking
            yield return new WaitForSeconds(6);


            DialogueText.enabled = false;

            TextWindow.SetActive(false);
        }

        // Only one branch runs per call, because WordChoice is drawn once.
        if (WordChoice == 2)
        {
            DialogueText.enabled = true;

            TextWindow.SetActive(true);

            //Type Words
            DialogueText.text = "Hey there, we escaped from 'The Condenmed' only to be trapped here.";
            Message = DialogueText.text;

            //Clear the Textbox
            DialogueText.text = string.Empty;

            //Display the Textbox Slow
            StartCoroutine(LetterProgress());


            //Time before next line of speaking
            yield return new WaitForSeconds(6);


            DialogueText.enabled = false;

            TextWindow.SetActive(false);

            //Pause between text
            yield return new WaitForSeconds(1);

            DialogueText.enabled = true;

            TextWindow.SetActive(true);

            //Type Words
            DialogueText.text = "I hope you can help the others, no one deserves what happens there.";
            Message = DialogueText.text;

            //Clear the Textbox
            DialogueText.text = string.Empty;

            //Display the Textbox Slow
            StartCoroutine(LetterProgress());


            //Time before next line of speaking
            yield return new WaitForSeconds(6);


            DialogueText.enabled = false;

            TextWindow.SetActive(false);

            //Pause between text
            yield return new WaitForSeconds(1);

            DialogueText.enabled = true;

            TextWindow.SetActive(true);

            //Type Words
            DialogueText.text = "If you make it, we will see you there.";
            Message = DialogueText.text;

            //Clear the Textbox
            DialogueText.text = string.Empty;

            //Display the Textbox Slow
            StartCoroutine(LetterProgress());


            //Time before next line of speaking
            yield return new WaitForSeconds(4);


            DialogueText.enabled = false;

            TextWindow.SetActive(false);
        }

        if (WordChoice == 3)
        {
            DialogueText.enabled = true;

            TextWindow.SetActive(true);

            //Type Words
            DialogueText.text = "It's you isn't it?  I'm surprised you came to help us.";
            Message = DialogueText.text;

            //Clear the Textbox
            DialogueText.text = string.Empty;

            //Display the Textbox Slow
            StartCoroutine(LetterProgress());


            //Time before next line of speaking
            yield return new WaitForSeconds(5);


            DialogueText.enabled = false;

            TextWindow.SetActive(false);

            //Pause between text
            yield return new WaitForSeconds(1);

            DialogueText.enabled = true;

            TextWindow.SetActive(true);

            //Type Words
            DialogueText.text = "We escaped 'The Condemned', us and a few others here.";
            Message = DialogueText.text;

            //Clear the Textbox
            DialogueText.text = string.Empty;

            //Display the Textbox Slow
            StartCoroutine(LetterProgress());


            //Time before next line of speaking
            yield return new WaitForSeconds(5);


            DialogueText.enabled = false;

            TextWindow.SetActive(false);

            //Pause between text
            yield return new WaitForSeconds(1);

            DialogueText.enabled = true;

            TextWindow.SetActive(true);

            //Type Words
            DialogueText.text = "There is no other way out of here, if you make it we will follow.";
            Message = DialogueText.text;

            //Clear the Textbox
            DialogueText.text = string.Empty;

            //Display the Textbox Slow
            StartCoroutine(LetterProgress());


            //Time before next line of speaking
            yield return new WaitForSeconds(6);


            DialogueText.enabled = false;

            TextWindow.SetActive(false);
        }
    }
}
