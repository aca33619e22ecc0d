/*
 * Runs the end-of-game scene. Start reads the saved people count, evolution level and volume,
 * fills the three result texts and shows the evolution parts for that level. It hides the result
 * UI, buttons and NPC renderers before starting StartingScene. Update walks every NPC forward each
 * frame, independent of the coroutine. StartingScene then ramps saturation, spawns Sona effects,
 * reveals the NPCs, hides the player and finally shows the results, credits and buttons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WinnerPlay : MonoBehaviour {

	//scene script
	public Canvas CanvasUsed;
	public GameObject Fader;
	public GameObject Tinted;
	public GameObject GameCompleted;
	public GameObject AudioMusic;
	public GameObject PlayerTeaser;
	public GameObject PlayerBody;
	public GameObject[] EvolutionParts;
	public GameObject Camera1;
	public GameObject CameraItself;
	public GameObject[] NPCGroup;
	public GameObject NPCChoice;
	public int NPCIndex;
	public GameObject[] NPCRenderers;
	public GameObject Sona;
	public GameObject ButtonMainMenu;
	public GameObject ButtonYoutube;
	public GameObject ButtonLogo;
	public GameObject Credits;
	public int CurrentEvLevel;
	public int PeopleConvinced;
	public int PeopleTotal;
	public float VolumeLevel;
	public GameObject OthersText;
	public Text OthersPercentage;
	public GameObject EvolutionText;
	public Text EvolutionPercentage;
	public GameObject SpecialText;
	public Text SpecialPercentage;
	public int MaxOthers;
	public int CurOthers;
	public int CurEvolution;
	public int CurSpecial;

	public void Awake () {
		
		Cursor.lockState = CursorLockMode.Confined;
		Cursor.visible = false;
		
	}
	
	// Use this for initialization
	void Start () {
		
		Credits.SetActive (false);
		ButtonMainMenu.SetActive (false);
		ButtonYoutube.SetActive (false);
		ButtonLogo.SetActive (false);
		
		PlayerBody.GetComponent<Renderer> ().enabled = true;
		
		Camera1.GetComponent<Animator> ().enabled = true;
		CameraItself.GetComponent<RenderImage> ().saturationAmount = 0;
		
		GameCompleted.SetActive (false);
		Tinted.SetActive (false);
		
		Camera1.SetActive (true);
		
		CanvasUsed.GetComponent<FadeInAndOut> ().fadeSpeed = 2;

		PlayerTeaser.GetComponent<Animation> ()["Move"].speed = 4f;

		PeopleTotal = PlayerPrefs.GetInt ("PeopleConvinced");
		CurrentEvLevel = PlayerPrefs.GetInt ("Evolution");
		VolumeLevel = PlayerPrefs.GetFloat ("AudioVolume");
		AudioListener.volume = VolumeLevel/100;
		
		MaxOthers = 33;
		CurSpecial = 100;	
		// Integer arithmetic, multiplied before dividing so small counts are not truncated to 0:
		// 20 people gives 2000 / 33 = 60, shown as 60%. Counts above 33 give values over 100, and
		// a missing key reads as 0.
		CurOthers = 100 * PeopleTotal / MaxOthers;
							
		// Evolution levels 0 to 4 map to 0 to 100 percent in steps of 25, so level 3 shows 75%.
		// This text is computed from the level itself, not from CurEvolution.
		EvolutionPercentage.text = CurrentEvLevel * 25 + "%";
		SpecialPercentage.text = CurSpecial + "%";
		OthersPercentage.text = CurOthers + "%";	
						
		OthersPercentage.GetComponent<Text> ().enabled = false;	
		EvolutionPercentage.GetComponent<Text> ().enabled = false;
		SpecialPercentage.GetComponent<Text> ().enabled = false;
		SpecialText.SetActive (false);
		EvolutionText.SetActive (false);
		OthersText.SetActive (false);
								
		// All parts are hidden first, and the branches below re-enable a cumulative prefix: 3
		// parts at level 1, 5 at level 2, 8 at level 3 and 17 at level 4. Level 4 therefore needs
		// at least 17 entries. Any other level leaves every part hidden and CurEvolution at its
		// existing value.
		foreach(GameObject Part in EvolutionParts){
			Part.SetActive (false);
		}
		
		if(CurrentEvLevel == 0){
			CurEvolution = 0;			
		}		
		if(CurrentEvLevel == 1){
			EvolutionParts[0].SetActive (true);
			EvolutionParts[1].SetActive (true);
			EvolutionParts[2].SetActive (true);			
			CurEvolution = 25;
		}		
		if(CurrentEvLevel == 2){
			EvolutionParts[0].SetActive (true);
			EvolutionParts[1].SetActive (true);
			EvolutionParts[2].SetActive (true);
			EvolutionParts[3].SetActive (true);	
			EvolutionParts[4].SetActive (true);	
			CurEvolution = 50;
		}		
		if(CurrentEvLevel == 3){
			EvolutionParts[0].SetActive (true);
			EvolutionParts[1].SetActive (true);
			EvolutionParts[2].SetActive (true);
			EvolutionParts[3].SetActive (true);	
			EvolutionParts[4].SetActive (true);	
			EvolutionParts[5].SetActive (true);
			EvolutionParts[6].SetActive (true);	
			EvolutionParts[7].SetActive (true);	
			CurEvolution = 75;
		}		
		if(CurrentEvLevel == 4){
			EvolutionParts[0].SetActive (true);
			EvolutionParts[1].SetActive (true);
			EvolutionParts[2].SetActive (true);
			EvolutionParts[3].SetActive (true);	
			EvolutionParts[4].SetActive (true);	
			EvolutionParts[5].SetActive (true);
			EvolutionParts[6].SetActive (true);	
			EvolutionParts[7].SetActive (true);	
			EvolutionParts[8].SetActive (true);	
			EvolutionParts[9].SetActive (true);	
			EvolutionParts[10].SetActive (true);	
			EvolutionParts[11].SetActive (true);
			EvolutionParts[12].SetActive (true);	
			EvolutionParts[13].SetActive (true);	
			EvolutionParts[14].SetActive (true);	
			EvolutionParts[15].SetActive (true);	
			EvolutionParts[16].SetActive (true);	
			CurEvolution = 100;
		}
			
		foreach(GameObject NPCUse in NPCGroup){
			NPCUse.GetComponent<Animation> ()["Move"].speed = 4f;	
		}
		
		// The NPCs stay invisible until StartingScene re-enables these renderers 10 seconds in,
		// though Update moves them from the first frame.
		foreach(GameObject NPCRenderer in NPCRenderers){
			NPCRenderer.GetComponent<Renderer> ().enabled = false;	
		}

		StartCoroutine (StartingScene ());		
	}
	
	/// <summary>
	/// Moves each NPC 5 units per second along its own forward axis. Scaling by frame time keeps
	/// that speed at any frame rate. It also calls Play on the Move clip every frame.
	/// </summary>
	void Update () {
		
		foreach (GameObject NPCUse in NPCGroup) {
		
			NPCUse.transform.Translate(0, 0, 5 * Time.deltaTime);
			NPCUse.GetComponent<Animation>().Play("Move");
			
		}
		
	}
	
	public void MainMenu (){
		SceneManager.LoadScene ("MainMenu");			
	}

	public void YoutubeChannel (){
		Application.OpenURL ("https://www.youtube.com/channel/UC0000000000000000000000");			
	}
	
	void StartSat (){
		InvokeRepeating ("ChangingSatuation",0.5f,0.5f);		
	}
	
	/// <summary>
	/// Called by name every 0.5 s from StartSat. It adds 0.018 per tick while saturation is at most
	/// 1, and the first tick that finds it above 1 clamps it and cancels itself. From 0 that is 56
	/// increments to about 1.008, roughly 28.5 seconds.
	/// </summary>
	void ChangingSatuation () {
		
		
		if(CameraItself.GetComponent<RenderImage> ().saturationAmount <= 1){
			
			CameraItself.GetComponent<RenderImage> ().saturationAmount+= 0.018f;
						
		}else if(CameraItself.GetComponent<RenderImage> ().saturationAmount > 1){
			CameraItself.GetComponent<RenderImage> ().saturationAmount = 1;
			CancelInvoke("ChangingSatuation");
		}
		
	}
	
	/// <summary>
	/// Timeline in scaled seconds. Saturation starts at 4, and Sona spawns on the player at 7, at
	/// 10 (when the NPCs appear) and at 23. Seven spawns on random NPCs follow every half second
	/// from 24.5. The camera animation stops at 29.5, the player hides at 30.5, the results show at
	/// 34.5, and the credits and buttons appear at 38.5.
	/// </summary>
	IEnumerator StartingScene() {
		
		yield return new WaitForSeconds (4);

		StartSat ();
		
		yield return new WaitForSeconds (3);
		
		Instantiate (Sona, PlayerTeaser.transform.position, PlayerTeaser.transform.rotation).transform.parent = PlayerTeaser.transform;
			
		yield return new WaitForSeconds (3);
		
		Instantiate (Sona, PlayerTeaser.transform.position, PlayerTeaser.transform.rotation).transform.parent = PlayerTeaser.transform;
		
		foreach(GameObject NPCRenderer in NPCRenderers){
			NPCRenderer.GetComponent<Renderer> ().enabled = true;	
		}
		
		yield return new WaitForSeconds (13);
		
		Instantiate (Sona, PlayerTeaser.transform.position, PlayerTeaser.transform.rotation).transform.parent = PlayerTeaser.transform;
		
		yield return new WaitForSeconds (1.5f);
		
		// The integer Random.Range excludes its upper bound, so the index runs from 0 to Length -
		// 1. Each draw is independent, so one NPC can be picked several times. An empty NPCGroup
		// makes the indexing throw.
		NPCIndex = Random.Range(0, NPCGroup.Length);
		NPCChoice = NPCGroup[NPCIndex];	
		
		Instantiate (Sona, NPCChoice.transform.position, NPCChoice.transform.rotation).transform.parent = NPCChoice.transform;
		
		yield return new WaitForSeconds (0.5f);
		
		NPCIndex = Random.Range(0, NPCGroup.Length);
		NPCChoice = NPCGroup[NPCIndex];	
		
		Instantiate (Sona, NPCChoice.transform.position, NPCChoice.transform.rotation).transform.parent = NPCChoice.transform;
		
		yield return new WaitForSeconds (0.5f);
		
		NPCIndex = Random.Range(0, NPCGroup.Length);
		NPCChoice = NPCGroup[NPCIndex];	
		
		Instantiate (Sona, NPCChoice.transform.position, NPCChoice.transform.rotation).transform.parent = NPCChoice.transform;
				
		yield return new WaitForSeconds (0.5f);
		
		NPCIndex = Random.Range(0, NPCGroup.Length);
		NPCChoice = NPCGroup[NPCIndex];	
		
		Instantiate (Sona, NPCChoice.transform.position, NPCChoice.transform.rotation).transform.parent = NPCChoice.transform;
		
		yield return new WaitForSeconds (0.5f);
		
		NPCIndex = Random.Range(0, NPCGroup.Length);
		NPCChoice = NPCGroup[NPCIndex];	
		
		Instantiate (Sona, NPCChoice.transform.position, NPCChoice.transform.rotation).transform.parent = NPCChoice.transform;

		yield return new WaitForSeconds (0.5f);
		
		NPCIndex = Random.Range(0, NPCGroup.Length);
		NPCChoice = NPCGroup[NPCIndex];	
		
		Instantiate (Sona, NPCChoice.transform.position, NPCChoice.transform.rotation).transform.parent = NPCChoice.transform;

		yield return new WaitForSeconds (0.5f);
		
		NPCIndex = Random.Range(0, NPCGroup.Length);
		NPCChoice = NPCGroup[NPCIndex];	
		
		Instantiate (Sona, NPCChoice.transform.position, NPCChoice.transform.rotation).transform.parent = NPCChoice.transform;
		
		yield return new WaitForSeconds (2);
		
		// Stops Camera1's Animator, leaving the camera at the pose the animation last set.
		Camera1.GetComponent<Animator> ().enabled = false;

		yield return new WaitForSeconds (1);
		
		// Hides the player and its evolution parts by disabling renderers rather than deactivating
		// the objects, so every part needs a Renderer.
		PlayerBody.GetComponent<Renderer> ().enabled = false;

		foreach(GameObject Part in EvolutionParts){
			Part.GetComponent<Renderer> ().enabled = false;	
		}
				
		yield return new WaitForSeconds (4);
		
		// The cursor hidden in Awake is shown again as the results appear, so the buttons enabled
		// 4 seconds later can be clicked.
		Cursor.lockState = CursorLockMode.Confined;
		Cursor.visible = true;

		GameCompleted.SetActive (true);
		Tinted.SetActive (true);
		OthersPercentage.GetComponent<Text> ().enabled = true;	
		EvolutionPercentage.GetComponent<Text> ().enabled = true;
		SpecialPercentage.GetComponent<Text> ().enabled = true;
		SpecialText.SetActive (true);
		EvolutionText.SetActive (true);
		OthersText.SetActive (true);
		
		yield return new WaitForSeconds (4);

		Credits.SetActive (true);
		ButtonMainMenu.SetActive (true);
		ButtonYoutube.SetActive (true);
		ButtonLogo.SetActive (true);
					
		yield return new WaitForSeconds (3);
	}
}
