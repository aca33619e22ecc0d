/*
 * Plays a timed teaser cutscene and then returns to the main menu. Awake confines and hides the
 * cursor. Start hides the caption and music, disables the camera's LookAtTheTarget, sets
 * RenderImage saturation to 0, runs the player's Move animation at 4x and starts StartingScene.
 * That coroutine drives the rest on fixed waits: it shows and hides the caption, starts the
 * saturation ramp and spawns effect prefabs parented to the player so they travel with it. It then
 * fades out and loads MainMenu about 43 seconds after Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TeaserPlay : MonoBehaviour {

	//scene script

	public Canvas CanvasUsed;
	public Image Fader;
	public GameObject Whatis;
	public GameObject AudioMusic;
	public GameObject PlayerTeaser;
	public GameObject Sonar;
	public GameObject Gravity;
	public GameObject Shock;
	public GameObject Shield;
	public GameObject CrystalUp;
	public GameObject EvolveUp;
	public GameObject Camera1;
	
	public void Awake () {
		
		Cursor.lockState = CursorLockMode.Confined;
		Cursor.visible = false;
		
	}
	
	// Use this for initialization
	void Start () {

		CanvasUsed.GetComponent<FadeInAndOut> ().fadeSpeed = 2;
		
		Whatis.SetActive (false);
		AudioMusic.SetActive (false);
		
		Camera1 .GetComponent<LookAtTheTarget> ().enabled = false;
		Camera1.GetComponent<RenderImage> ().saturationAmount = 0;
		PlayerTeaser.GetComponent<Animation> ()["Move"].speed = 4f;
		StartCoroutine (StartingScene ());
	}
	
	void SatTime (){
		
		InvokeRepeating ("SatuationTime",0.9f,0.9f);
		
	}

	/// <summary>
	/// Called by name every 0.9 s. It raises saturation by 0.011 per tick up to 0.3, then by 0.04,
	/// and the first tick that finds it above 1 clamps it to 1 and stops the repeat. From 0 that is
	/// roughly 28 slow ticks, 18 fast ones and a final clamp, about 42 seconds. Renaming this
	/// method breaks the string-based InvokeRepeating and CancelInvoke calls.
	/// </summary>
	void SatuationTime () {
		
		if(Camera1.GetComponent<RenderImage> ().saturationAmount <= 1){

			if(Camera1.GetComponent<RenderImage> ().saturationAmount <= 0.3f){
				Camera1.GetComponent<RenderImage> ().saturationAmount+= 0.011f;
			}else if(Camera1.GetComponent<RenderImage> ().saturationAmount > 0.3f){
				Camera1.GetComponent<RenderImage> ().saturationAmount+= 0.04f;
			}

		}else if(Camera1.GetComponent<RenderImage> ().saturationAmount > 1){
			Camera1 .GetComponent<RenderImage> ().saturationAmount = 1;
			CancelInvoke("SatuationTime");
		}
		
	}
			
	
	IEnumerator StartingScene() {
		
		yield return new WaitForSeconds (1);
		Whatis.SetActive (true);
		
		yield return new WaitForSeconds (4);
		
		Camera1 .GetComponent<LookAtTheTarget> ().enabled = true;
		SatTime ();
		AudioMusic.SetActive (true);
		
		yield return new WaitForSeconds (1);
		Whatis.SetActive (false);

		yield return new WaitForSeconds (2);
		
		yield return new WaitForSeconds (3);
		
		Instantiate (EvolveUp, PlayerTeaser.transform.position, PlayerTeaser.transform.rotation).transform.parent = PlayerTeaser.transform;
		
		yield return new WaitForSeconds (6);

		Instantiate (Sonar, PlayerTeaser.transform.position, PlayerTeaser.transform.rotation).transform.parent = PlayerTeaser.transform;
		
		yield return new WaitForSeconds (5);
		
		yield return new WaitForSeconds (6);
		
		Instantiate (Shock, PlayerTeaser.transform.position, PlayerTeaser.transform.rotation).transform.parent = PlayerTeaser.transform;
		
		yield return new WaitForSeconds (0.5f);
		
		Instantiate (Shock, PlayerTeaser.transform.position, PlayerTeaser.transform.rotation).transform.parent = PlayerTeaser.transform;
		
		yield return new WaitForSeconds (0.5f);

		Instantiate (Shock, PlayerTeaser.transform.position, PlayerTeaser.transform.rotation).transform.parent = PlayerTeaser.transform;
		
		yield return new WaitForSeconds (2);
		
		Instantiate (Gravity, PlayerTeaser.transform.position, PlayerTeaser.transform.rotation).transform.parent = PlayerTeaser.transform;
		
		yield return new WaitForSeconds (4);

		Instantiate (Sonar, PlayerTeaser.transform.position, PlayerTeaser.transform.rotation).transform.parent = PlayerTeaser.transform;
		
		yield return new WaitForSeconds (5.8f);
		
		Camera1 .GetComponent<LookAtTheTarget> ().enabled = false;
		
		yield return new WaitForSeconds (0.2f);
		
		// The 2-second wait below gives this faster fade time to play before MainMenu loads.
		CanvasUsed.GetComponent<FadeInAndOut> ().fadeSpeed = 7;
		CanvasUsed.GetComponent<FadeInAndOut> ().FadeIntoGame = false;
		CanvasUsed.GetComponent<FadeInAndOut> ().FadeIntoOriginal = true;
	
		yield return new WaitForSeconds (2);
		
		SceneManager.LoadScene("MainMenu");
	}
}
