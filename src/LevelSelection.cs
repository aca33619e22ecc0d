/*
 * Builds the level-select screen from saved progress. Start reads the stored level index and
 * volume from PlayerPrefs and hides every tablet and name. LevelPick then re-shows the unlocked
 * ones, aims the OwnSmoothFollow at the chosen tablet and places the object beside it. The
 * follower is held at speed 0 and released to 0.5 one second later by DelayCameraSpeed, so it
 * first appears at the placed spot and then slides toward the tablet. StartLevel and
 * ButtonMainMenu show the loading image and switch scenes, and StartLevel picks its scene from the
 * same CurrentLevel value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {
	public GameObject[] LevelTablets;
	public GameObject[] LevelNames;
	public GameObject SelectedLevelTablet;
	public int LevelIndex;
	public float VolumeLevel;
	public GameObject LoadingImage;
	public GameObject MainCamera;
	public int CurrentLevel;
	public bool MoveOnce;
	
	void Start () {
		
		// Freezes the follower so it cannot move before LevelPick has placed the object and chosen
		// a target.
		MainCamera.GetComponent<OwnSmoothFollow>().speed = 0;
		// GetInt returns 0 for a missing key, so a player with no saved progress gets the level-0
		// layout. Values outside 0 to 10 match no branch in LevelPick or StartLevel.
		CurrentLevel = PlayerPrefs.GetInt("CurrentLevel");
		SelectedLevelTablet = null;
		MoveOnce = false;
		
		// Every tablet and name starts hidden, and LevelPick re-enables only the unlocked ones, so
		// this loop must run before it.
		foreach(GameObject Tablet in LevelTablets){
			Tablet.SetActive(false);
		}
		
		foreach(GameObject LevelName in LevelNames){
			LevelName.SetActive(false);
		}
		
		LoadingImage.SetActive (false);
		// The stored volume is on a 0 to 100 scale while AudioListener.volume takes 0 to 1, so 75
		// becomes 0.75. A missing key reads as 0 and mutes the scene.
		VolumeLevel = PlayerPrefs.GetFloat ("AudioVolume");
		AudioListener.volume = VolumeLevel/100;
		// MainCamera is replaced with this object here, so the object assigned in the inspector is
		// used only by the speed reset at the top of Start. Everything after this line expects an
		// OwnSmoothFollow on the object carrying this script.
		MainCamera = this.gameObject;
		// Must run after the reassignment above, because it looks up OwnSmoothFollow and moves the
		// transform through MainCamera.
		LevelPick();
		
		StartCoroutine (DelayCameraSpeed());
	}

	/// <summary>
	/// Waits one second of scaled time, then gives the follower a speed of 0.5 units per second, so
	/// the object holds the spot LevelPick chose before it starts sliding.
	/// </summary>
	IEnumerator DelayCameraSpeed(){
		yield return new WaitForSeconds (1);
		MainCamera.GetComponent<OwnSmoothFollow>().speed = 0.5f;
	}

	public void ButtonMainMenu () {
		// The loading image is enabled before the scene load is requested so it is on screen
		// during the switch.
		LoadingImage.SetActive (true);
		SceneManager.LoadScene ("MainMenu");
	}

	/// <summary>
	/// Only one branch can match, since each compares CurrentLevel with a different constant. For a
	/// level n from 1 to 10 it enables tablets and names 1 through n, selects tablet n and makes it
	/// the follower target. Level 0 enables entry 1 but selects tablet 0, and index 0 is never
	/// enabled here. With no match, SelectedLevelTablet stays null and nothing is shown. Both
	/// arrays need at least n+1 entries or the indexing throws.
	/// </summary>
	void LevelPick(){
		//UnLock Level 1
		if(CurrentLevel == 0){
			LevelTablets[1].SetActive(true);
			LevelNames[1].SetActive(true);
			SelectedLevelTablet = LevelTablets[0];
			MainCamera.GetComponent<OwnSmoothFollow>().Target = SelectedLevelTablet.transform;
			// For levels 0 and 1 the object is placed exactly on the tablet's x. OwnSmoothFollow
			// only moves while its x is below the target's, so it has no distance to cover here; y
			// and z are fixed at 0.07 and 0.5.
			MainCamera.transform.position = new Vector3(SelectedLevelTablet.transform.position.x,0.07f,0.5f);
		}
		
		//UnLock Level 2
		
		if(CurrentLevel == 1){
			LevelTablets[1].SetActive(true);
			LevelNames[1].SetActive(true);
			SelectedLevelTablet = LevelTablets[1];                                    					
			MainCamera.GetComponent<OwnSmoothFollow>().Target = SelectedLevelTablet.transform;
			MainCamera.transform.position = new Vector3(SelectedLevelTablet.transform.position.x,0.07f,0.5f);
		}
		
		//UnLock Level 3
		
		if(CurrentLevel == 2){
			LevelTablets[1].SetActive(true);
			LevelNames[1].SetActive(true);
			LevelTablets[2].SetActive(true);
			LevelNames[2].SetActive(true);
			SelectedLevelTablet = LevelTablets[2];                                    					
			MainCamera.GetComponent<OwnSmoothFollow>().Target = SelectedLevelTablet.transform;
			// From level 2 on, the object starts 0.35 to the left of the tablet. For example, a
			// tablet at x 2.0 places it at x 1.65, and once the speed becomes 0.5 it slides right
			// for about 0.7 seconds until its x is no longer below 2.0.
			MainCamera.transform.position = new Vector3(SelectedLevelTablet.transform.position.x-0.35f,0.07f,0.5f);
		}
		//UnLock Level 4
		
		if(CurrentLevel == 3){
			LevelTablets[1].SetActive(true);
			LevelNames[1].SetActive(true);
			LevelTablets[2].SetActive(true);
			LevelNames[2].SetActive(true);
			LevelTablets[3].SetActive(true);
			LevelNames[3].SetActive(true);
			SelectedLevelTablet = LevelTablets[3];       					                              					
			MainCamera.GetComponent<OwnSmoothFollow>().Target = SelectedLevelTablet.transform;
			MainCamera.transform.position = new Vector3(SelectedLevelTablet.transform.position.x-0.35f,0.07f,0.5f);					
		} 
		//UnLock Level 5
		
		if(CurrentLevel == 4){
			LevelTablets[1].SetActive(true);
			LevelNames[1].SetActive(true);
			LevelTablets[2].SetActive(true);
			LevelNames[2].SetActive(true);
			LevelTablets[3].SetActive(true);
			LevelNames[3].SetActive(true);
			LevelTablets[4].SetActive(true);
			LevelNames[4].SetActive(true);
			SelectedLevelTablet = LevelTablets[4];                        				
			MainCamera.GetComponent<OwnSmoothFollow>().Target = SelectedLevelTablet.transform;
			MainCamera.transform.position = new Vector3(SelectedLevelTablet.transform.position.x-0.35f,0.07f,0.5f);					
		}
		//UnLock Level 6
		
		if(CurrentLevel == 5){
			LevelTablets[1].SetActive(true);
			LevelNames[1].SetActive(true);
			LevelTablets[2].SetActive(true);
			LevelNames[2].SetActive(true);
			LevelTablets[3].SetActive(true);
			LevelNames[3].SetActive(true);
			LevelTablets[4].SetActive(true);
			LevelNames[4].SetActive(true);
			LevelTablets[5].SetActive(true);
			LevelNames[5].SetActive(true);
			SelectedLevelTablet = LevelTablets[5];           				
			MainCamera.GetComponent<OwnSmoothFollow>().Target = SelectedLevelTablet.transform;
			MainCamera.transform.position = new Vector3(SelectedLevelTablet.transform.position.x-0.35f,0.07f,0.5f);				
		}
		//UnLock Level 7
		
		if(CurrentLevel == 6){
			LevelTablets[1].SetActive(true);
			LevelNames[1].SetActive(true);
			LevelTablets[2].SetActive(true);
			LevelNames[2].SetActive(true);
			LevelTablets[3].SetActive(true);
			LevelNames[3].SetActive(true);
			LevelTablets[4].SetActive(true);
			LevelNames[4].SetActive(true);
			LevelTablets[5].SetActive(true);
			LevelNames[5].SetActive(true);
			LevelTablets[6].SetActive(true);
			LevelNames[6].SetActive(true);
			SelectedLevelTablet = LevelTablets[6];                 				
			MainCamera.GetComponent<OwnSmoothFollow>().Target = SelectedLevelTablet.transform;
			MainCamera.transform.position = new Vector3(SelectedLevelTablet.transform.position.x-0.35f,0.07f,0.5f);					
		}
		//UnLock Level 8
		
		if(CurrentLevel == 7){
			LevelTablets[1].SetActive(true);
			LevelNames[1].SetActive(true);
			LevelTablets[2].SetActive(true);
			LevelNames[2].SetActive(true);
			LevelTablets[3].SetActive(true);
			LevelNames[3].SetActive(true);
			LevelTablets[4].SetActive(true);
			LevelNames[4].SetActive(true);
			LevelTablets[5].SetActive(true);
			LevelNames[5].SetActive(true);
			LevelTablets[6].SetActive(true);
			LevelNames[6].SetActive(true);
			LevelTablets[7].SetActive(true);
			LevelNames[7].SetActive(true);
			SelectedLevelTablet = LevelTablets[7];        				
			MainCamera.GetComponent<OwnSmoothFollow>().Target = SelectedLevelTablet.transform;
			MainCamera.transform.position = new Vector3(SelectedLevelTablet.transform.position.x-0.35f,0.07f,0.5f);					
		}
		//UnLock Level 9
		
		if(CurrentLevel == 8){
			LevelTablets[1].SetActive(true);
			LevelNames[1].SetActive(true);
			LevelTablets[2].SetActive(true);
			LevelNames[2].SetActive(true);
			LevelTablets[3].SetActive(true);
			LevelNames[3].SetActive(true);
			LevelTablets[4].SetActive(true);
			LevelNames[4].SetActive(true);
			LevelTablets[5].SetActive(true);
			LevelNames[5].SetActive(true);
			LevelTablets[6].SetActive(true);
			LevelNames[6].SetActive(true);
			LevelTablets[7].SetActive(true);
			LevelNames[7].SetActive(true);
			LevelTablets[8].SetActive(true);
			LevelNames[8].SetActive(true);
			SelectedLevelTablet = LevelTablets[8];               				
			MainCamera.GetComponent<OwnSmoothFollow>().Target = SelectedLevelTablet.transform;
			MainCamera.transform.position = new Vector3(SelectedLevelTablet.transform.position.x-0.35f,0.07f,0.5f);					
		} 
		//UnLock Level 10
		
		if(CurrentLevel == 9){
			LevelTablets[1].SetActive(true);
			LevelNames[1].SetActive(true);
			LevelTablets[2].SetActive(true);
			LevelNames[2].SetActive(true);
			LevelTablets[3].SetActive(true);
			LevelNames[3].SetActive(true);
			LevelTablets[4].SetActive(true);
			LevelNames[4].SetActive(true);
			LevelTablets[5].SetActive(true);
			LevelNames[5].SetActive(true);
			LevelTablets[6].SetActive(true);
			LevelNames[6].SetActive(true);
			LevelTablets[7].SetActive(true);
			LevelNames[7].SetActive(true);
			LevelTablets[8].SetActive(true);
			LevelNames[8].SetActive(true);
			LevelTablets[9].SetActive(true);
			LevelNames[9].SetActive(true);
			SelectedLevelTablet = LevelTablets[9];                				
			MainCamera.GetComponent<OwnSmoothFollow>().Target = SelectedLevelTablet.transform;
			MainCamera.transform.position = new Vector3(SelectedLevelTablet.transform.position.x-0.35f,0.07f,0.5f);					
		} 
		//UnLock Level 11
		
		if(CurrentLevel == 10){
			LevelTablets[1].SetActive(true);
			LevelNames[1].SetActive(true);
			LevelTablets[2].SetActive(true);
			LevelNames[2].SetActive(true);
			LevelTablets[3].SetActive(true);
			LevelNames[3].SetActive(true);
			LevelTablets[4].SetActive(true);
			LevelNames[4].SetActive(true);
			LevelTablets[5].SetActive(true);
			LevelNames[5].SetActive(true);
			LevelTablets[6].SetActive(true);
			LevelNames[6].SetActive(true);
			LevelTablets[7].SetActive(true);
			LevelNames[7].SetActive(true);
			LevelTablets[8].SetActive(true);
			LevelNames[8].SetActive(true);
			LevelTablets[9].SetActive(true);
			LevelNames[9].SetActive(true);
			LevelTablets[10].SetActive(true);
			LevelNames[10].SetActive(true);
			SelectedLevelTablet = LevelTablets[10];
			MainCamera.GetComponent<OwnSmoothFollow>().Target = SelectedLevelTablet.transform;
			MainCamera.transform.position = new Vector3(SelectedLevelTablet.transform.position.x-0.35f,0.07f,0.5f);
		}     		 		   		    			
										
	}

	/// <summary>
	/// Re-aims the follower at the current SelectedLevelTablet. It throws when no tablet was
	/// selected, which is the case when CurrentLevel matched no LevelPick branch.
	/// </summary>
	void SwitchCameraLocation (){
		MainCamera.GetComponent<OwnSmoothFollow>().Target = SelectedLevelTablet.transform;
	}
	
	/// <summary>
	/// Maps the saved level to a scene: 0 and 1 load Level1, and 2 through 10 load Intro. Any other
	/// value loads nothing and leaves the loading image hidden.
	/// </summary>
	public void StartLevel(){
		//intro/1			
		if(CurrentLevel == 0){
			LoadingImage.SetActive (true);
			SceneManager.LoadScene ("Level1");									
		}
		//Level 1			
		if(CurrentLevel == 1){
			LoadingImage.SetActive (true);
			SceneManager.LoadScene ("Level1");			
		}
		//Level 2			
		if(CurrentLevel == 2){
			LoadingImage.SetActive (true);
			SceneManager.LoadScene ("Intro");			
		}
		//Level 3			
		if(CurrentLevel == 3){
			LoadingImage.SetActive (true);
			SceneManager.LoadScene ("Intro");			
		}
		//Level 4			
		if(CurrentLevel == 4){
			LoadingImage.SetActive (true);
			SceneManager.LoadScene ("Intro");			
		}
		//Level 5			
		if(CurrentLevel == 5){
			LoadingImage.SetActive (true);
			SceneManager.LoadScene ("Intro");			
		}
		//Level 6			
		if(CurrentLevel == 6){
			LoadingImage.SetActive (true);
			SceneManager.LoadScene ("Intro");			
		}
		//Level 7			
		if(CurrentLevel == 7){
			LoadingImage.SetActive (true);
			SceneManager.LoadScene ("Intro");			
		}
		//Level 8			
		if(CurrentLevel == 8){
			LoadingImage.SetActive (true);
			SceneManager.LoadScene ("Intro");			
		}
		//Level 9			
		if(CurrentLevel == 9){
			LoadingImage.SetActive (true);
			SceneManager.LoadScene ("Intro");			
		}
		//Level 10			
		if(CurrentLevel == 10){
			LoadingImage.SetActive (true);
			SceneManager.LoadScene ("Intro");			
		}
	}
}
