/*
 * Ends a level when an object tagged Player enters this trigger. The final portal saves the score
 * and loads the win scene at once. Any other portal hides the player, plays a warp effect and,
 * after two seconds, fades the screen to black. Update then waits for the Fader alpha to reach
 * 0.95 and acts on whichever level flag is set. It loads the demo end scene, or it stores the next
 * CurrentLevel, usually adds that level's PeopleConvinced to the saved total, and loads level
 * select.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PortalFunction : MonoBehaviour {

	/// <summary>
	/// Set by LevelTransition after its two-second delay; until then Update does nothing, even if
	/// the screen is dark.
	/// </summary>
	public bool NextLevelTime;

	public bool isDemo;
	public bool isLevel1to2;
	public bool isLevel2to3;
	public bool isLevel3to4;
	public bool isLevel4to5;
	public bool isLevel5to6;
	public bool isLevel6to7;
	public bool isLevel7to8;
	public bool isLevel8to9;
	public bool isLevel9to10;
	public bool isLevel10toWin;
	public AudioClip Warping;
	public GameObject GameScript;
	public GameObject WarpingLevelEffect;
	public GameObject Player;
	public GameObject PlayerBody;
	public GameObject Eyelashes;
	public GameObject[] EvolutionParts;
	public Canvas CanvasUsed;
	public GameObject MoveJoystick;
	public UnityEngine.UI.Image Fader;

	// Use this for initialization
	void Start () {
		NextLevelTime = false;
		// OnTriggerEnter disables this collider so the portal fires once, so it is turned back on
		// at scene start.
		gameObject.GetComponent<Collider> ().enabled = true;
		Player = GameObject.FindWithTag ("Player");
		PlayerBody = GameObject.FindWithTag ("PlayerBody");
		Eyelashes = GameObject.FindWithTag ("Eyelashes");
	}

	void EvolutionPartsHidden ()
	{
		foreach (GameObject Part in EvolutionParts) {
			Part.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (NextLevelTime == true) {
			// The scene change waits for a nearly black screen, so the cut happens behind the
			// fade.
			if (Fader.color.a >= 0.95f) {
				
				if (isDemo) {
					
					SceneManager.LoadScene ("DemoEnd");
				}
				// Leaving level 1 only records CurrentLevel 2; no PeopleConvinced is added.
				if (isLevel1to2) {
					PlayerPrefs.SetInt ("CurrentLevel", 2);
					SceneManager.LoadScene ("LevelSelect");

				}

				if (isLevel2to3) {
					// Adds the finished level's count to the saved total, e.g. a stored 12 plus 5
					// saves 17. GameScript must carry the GameScriptLevel component that matches
					// the flag.
					PlayerPrefs.SetInt ("PeopleConvinced", PlayerPrefs.GetInt ("PeopleConvinced") + GameScript.GetComponent<GameScriptLevel2> ().PeopleConvinced);
					PlayerPrefs.SetInt ("CurrentLevel", 3);
					SceneManager.LoadScene ("LevelSelect");

				}

				if (isLevel3to4) {
					PlayerPrefs.SetInt ("PeopleConvinced", PlayerPrefs.GetInt ("PeopleConvinced") + GameScript.GetComponent<GameScriptLevel3> ().PeopleConvinced);
					PlayerPrefs.SetInt ("CurrentLevel", 4);
					SceneManager.LoadScene ("LevelSelect");

				}

				if (isLevel4to5) {
					PlayerPrefs.SetInt ("PeopleConvinced", PlayerPrefs.GetInt ("PeopleConvinced") + GameScript.GetComponent<GameScriptLevel4> ().PeopleConvinced);
					PlayerPrefs.SetInt ("CurrentLevel", 5);
					SceneManager.LoadScene ("LevelSelect");

				}

				if (isLevel5to6) {
					PlayerPrefs.SetInt ("PeopleConvinced", PlayerPrefs.GetInt ("PeopleConvinced") + GameScript.GetComponent<GameScriptLevel5> ().PeopleConvinced);
					PlayerPrefs.SetInt ("CurrentLevel", 6);
					SceneManager.LoadScene ("LevelSelect");

				}

				if (isLevel6to7) {
					PlayerPrefs.SetInt ("PeopleConvinced", PlayerPrefs.GetInt ("PeopleConvinced") + GameScript.GetComponent<GameScriptLevel6> ().PeopleConvinced);
					PlayerPrefs.SetInt ("CurrentLevel", 7);
					SceneManager.LoadScene ("LevelSelect");

				}

				if (isLevel7to8) {
					// Leaving level 7 also refills health to 100.
					Player.GetComponent<PlayerHealth> ().CurHealth = 100;
					PlayerPrefs.SetInt ("PeopleConvinced", PlayerPrefs.GetInt ("PeopleConvinced") + GameScript.GetComponent<GameScriptLevel7> ().PeopleConvinced);
					PlayerPrefs.SetInt ("CurrentLevel", 8);
					SceneManager.LoadScene ("LevelSelect");

				}

				if (isLevel8to9) {
					PlayerPrefs.SetInt ("PeopleConvinced", PlayerPrefs.GetInt ("PeopleConvinced") + GameScript.GetComponent<GameScriptLevel8> ().PeopleConvinced);
					PlayerPrefs.SetInt ("CurrentLevel", 9);
					SceneManager.LoadScene ("LevelSelect");

				}

				if (isLevel9to10) {
					PlayerPrefs.SetInt ("PeopleConvinced", PlayerPrefs.GetInt ("PeopleConvinced") + GameScript.GetComponent<GameScriptLevel9> ().PeopleConvinced);
					PlayerPrefs.SetInt ("CurrentLevel", 10);
					SceneManager.LoadScene ("LevelSelect");

				}
			}
		}
	}

	/// <summary>
	/// Freezes and hides the player, zeroes the joystick input so no movement carries on, and
	/// spawns the warp effect at the portal. After 2 seconds it sets NextLevelTime and starts a
	/// fade to black at speed 1.
	/// </summary>
	IEnumerator LevelTransition ()
	{
		Player.GetComponent<PlayerHealth> ().FreezeMovement = true;
		PlayerBody.GetComponent<Renderer> ().enabled = false;
		Eyelashes.GetComponent<Renderer> ().enabled = false;
		MoveJoystick.GetComponent<VirtualJoystick> ().InputDirection = Vector3.zero;
		Instantiate (WarpingLevelEffect, gameObject.transform.position, gameObject.transform.rotation);
		yield return new WaitForSeconds (2);
		NextLevelTime = true;
		CanvasUsed.GetComponent<FadeInAndOut> ().fadeSpeed = 1f;
		CanvasUsed.GetComponent<FadeInAndOut> ().FadeIntoGame = false;
		CanvasUsed.GetComponent<FadeInAndOut> ().FadeIntoBlack = true;
	}

	void OnTriggerEnter (Collider hit)
	{
		// The final portal skips the fade and effect and switches scene on contact. It reads the
		// count from the GameScriptLevel9 component and keeps CurrentLevel at 10.
		if (hit.gameObject.tag == "Player" && isLevel10toWin == true) {
			PlayerPrefs.SetInt ("PeopleConvinced", PlayerPrefs.GetInt ("PeopleConvinced") + GameScript.GetComponent<GameScriptLevel9> ().PeopleConvinced);
			PlayerPrefs.SetInt ("CurrentLevel", 10);
			SceneManager.LoadScene ("WinScene");
		}

		if (hit.gameObject.tag == "Player" && isLevel10toWin == false) {
			// A loss rate of 0 stops health from draining during the transition, and the disabled
			// collider blocks repeated triggers.
			Player.GetComponent<PlayerHealth> ().CurHealthLossRate = 0;
			gameObject.GetComponent<Collider> ().enabled = false;
			GetComponent<AudioSource> ().PlayOneShot (Warping);
			EvolutionPartsHidden ();
			StartCoroutine (LevelTransition ());
		}

		
	}
		



}
