/*
 * Runs the final level. Start restores the player's saved evolution visuals and volume, shows four
 * ability buttons, keeps the boss, its music and a set of objects hidden, and plays the opening
 * dialogue. L10OpeningDoors starts a sequence that reveals the hidden objects, switches to boss
 * music, slides two doors apart through Update while the OpenDoors flag is set, and then tells the
 * boss to begin its attack. WinningPlayer shakes the camera, starts a fade on the joystick object
 * and loads the ending scene. Dialogue lines are typed letter by letter from the shared Message
 * field, as in the level 1 script.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameScriptLevel10 : MonoBehaviour 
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
	public GameObject[] HideAllObjects;

	public GameObject[] EvolutionParts;

	public GameObject VirtualJoy;
	public GameObject GameOverScreen;
	public GameObject Fader;

	public int CurrentEvLevel;

	public int PeopleConvinced;
	public int PeopleTotal;

	public AudioClip RockGrinding;
	public AudioClip Explosion;
	public GameObject FinalBossMusic;
	public GameObject MusicObject;
	public GameObject FinalBoss;
	public GameObject WarpPortalEndGame;

	public GameObject DoorLeft;
	public GameObject DoorRight;
	public bool OpenDoors;

	void Start () 
	{
		FinalBoss.SetActive(false);
		FinalBoss.GetComponent<CameraShake> ().enabled = false;
		FinalBossMusic.SetActive (false);
		MusicObject.SetActive (true);

		OpenDoors = false;
		WarpPortalEndGame.SetActive(false);
		Message = DialogueText.text;

		PeopleConvinced = 0;
		// PeopleTotal is loaded from the saved "PeopleConvinced" key, while the PeopleConvinced
		// field itself starts at 0.
		PeopleTotal = PlayerPrefs.GetInt("PeopleConvinced");

		CurrentEvLevel = PlayerPrefs.GetInt("Evolution");
		//set volume
		VolumeLevel = PlayerPrefs.GetFloat("AudioVolume");
		AudioListener.volume = VolumeLevel / 100;
		//hide all objects
		foreach (GameObject hide in HideAllObjects)
		{
			hide.SetActive(false);
		}
		//set all evolution animations to false
		foreach (GameObject EvolveParts in EvolutionParts)
		{
			EvolveParts.SetActive(false);
		}
		//turns on evolution animation if completed
		if (CurrentEvLevel == 1)
		{
			EvolutionParts[0].SetActive(true); EvolutionParts[1].SetActive(true); EvolutionParts[2].SetActive(true);
		}
		if (CurrentEvLevel == 2)
		{
			EvolutionParts[0].SetActive(true); EvolutionParts[1].SetActive(true); EvolutionParts[2].SetActive(true);
			EvolutionParts[3].SetActive(true); EvolutionParts[4].SetActive(true); 
		}
		if (CurrentEvLevel == 3)
		{
			EvolutionParts[0].SetActive(true); EvolutionParts[1].SetActive(true); EvolutionParts[2].SetActive(true);
			EvolutionParts[3].SetActive(true); EvolutionParts[4].SetActive(true); EvolutionParts[5].SetActive(true);
			EvolutionParts[6].SetActive(true); EvolutionParts[7].SetActive(true); 
		}
		if (CurrentEvLevel == 4)
		{
			EvolutionParts[0].SetActive(true); EvolutionParts[1].SetActive(true); EvolutionParts[2].SetActive(true);
			EvolutionParts[3].SetActive(true); EvolutionParts[4].SetActive(true); EvolutionParts[5].SetActive(true);
			EvolutionParts[6].SetActive(true); EvolutionParts[7].SetActive(true); EvolutionParts[8].SetActive(true);
			EvolutionParts[9].SetActive(true); EvolutionParts[10].SetActive(true); EvolutionParts[11].SetActive(true);
			EvolutionParts[12].SetActive(true); EvolutionParts[13].SetActive(true); EvolutionParts[14].SetActive(true);
			EvolutionParts[15].SetActive(true); EvolutionParts[16].SetActive(true);
		}

		Player = GameObject.FindWithTag("Player");
		Physics.gravity = new Vector3(1,0,0);
		PlayerPrefs.SetInt("CurrentLevel",10);
		//Show ALL special buttons
		ButtonGravity.SetActive(true);
		ButtonShockWave.SetActive(true);
		ButtonDarkShield.SetActive(true);
		ButtonLightBoost.SetActive(true);
		// Four abilities are shown here and echolocation stays hidden.
		ButtonEcholocation.SetActive (false);

		//Disable voicing 
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		StartCoroutine(TheDarkness());
	}

	void Update()
	{
		if (OpenDoors)
		{
			// Translate works in each door's own space, moving the doors in opposite directions
			// along their local Z at 0.8 units per second. The flag is set for about 7 s in
			// OpeningDoors, so each door travels roughly 5.6 units.
			DoorLeft.transform.Translate(0, 0, -0.8f * Time.deltaTime);
			DoorRight.transform.Translate(0, 0, 0.8f * Time.deltaTime);
		}
	}

	public void L10OpeningDoors()
	{
		// Stopping all coroutines also ends any opening dialogue still playing, along with its
		// typing.
		StopAllCoroutines();
		StartCoroutine(OpeningDoors());
	}
	public void WinningPlayer()
	{
		StopAllCoroutines();
		StartCoroutine(WinningTime());
	}
	IEnumerator LetterProgress()
	{
		foreach (char letter in Message.ToCharArray())
		{
			DialogueText.text += letter;
			yield return new WaitForSeconds(0.015f);
		}
	}
	IEnumerator TheDarkness()
	{
		yield return new WaitForSeconds(4);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Hello Young One, so you finally made it here...and you seek the light?";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(7);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "You should have turned back to your cell and stayed there.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(5);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "I cannot allow you or any others to pass.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(4);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);

		yield return new WaitForSeconds(1);
		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Now I must deal with you myself.";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(4);
		DialogueText.enabled = false;
		TextWindow.SetActive (false);
	}
	IEnumerator OpeningDoors()
	{
		// Reverses the hiding done in Start, so every object in HideAllObjects becomes active.
		foreach (GameObject show in HideAllObjects)
		{
			show.SetActive(true);
		}

		MusicObject.SetActive (false);

		yield return new WaitForSeconds(1);
		FinalBossMusic.SetActive (true);

		yield return new WaitForSeconds(1);
		// OpenDoors is cleared only at the end of this coroutine. If StopAllCoroutines runs during
		// the 7 s wait, the flag stays set and Update keeps moving the doors.
		OpenDoors = true;
		// Each door plays the grinding on its own AudioSource.
		DoorLeft.GetComponent<AudioSource>().PlayOneShot(RockGrinding);
		DoorRight.GetComponent<AudioSource>().PlayOneShot(RockGrinding);
		FinalBoss.SetActive(true);

		DialogueText.enabled = true;
		TextWindow.SetActive (true);
		DialogueText.text = "Now you will feel the pain of darkness...FROM DARKNESS ITSELF!";
		Message = DialogueText.text;
		DialogueText.text = string.Empty;
		StartCoroutine(LetterProgress());
		yield return new WaitForSeconds(7);
		OpenDoors = false;

		DialogueText.enabled = false;
		TextWindow.SetActive (false);
		// The attack starts only after the 7 s line has been shown and the window hidden.
		FinalBoss.GetComponent<FinalBoss> ().BeginAttack ();
	}
	IEnumerator WinningTime()
	{
		// The camera shake that Start disabled runs for 3 s before the fade begins. The scene
		// loads 2 s later, 5 s after the win.
		FinalBoss.GetComponent<CameraShake> ().enabled = true;
		yield return new WaitForSeconds(3);
		VirtualJoy.GetComponent<FadeInAndOut>().fadeSpeed = 2f;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoOriginal = true;
		VirtualJoy.GetComponent<FadeInAndOut>().FadeIntoGame = false;

		yield return new WaitForSeconds(2);
		// "ENDING" must be included in the build for LoadScene to find it by name.
		PlayerPrefs.SetInt("CurrentLevel",10);
		SceneManager.LoadScene("ENDING");
	}
}
