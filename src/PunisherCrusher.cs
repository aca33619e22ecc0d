/*
 * Runs a four-button crusher puzzle. Start picks one button at random as the safe one, puts the
 * other three in DeathButtons and shifts the clue texture to the matching quarter. Update does
 * nothing until CanMove is set true elsewhere. After that the walls creep together while the safe
 * button is up, and the level controller hears the puzzle is solved once only the safe button is
 * pressed. Pressing any other button speeds the walls up and reports the NPC's death. A button
 * counts as pressed when its collider is off.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PunisherCrusher : MonoBehaviour {

	public GameObject Player;
	public GameObject GameController;

	public GameObject[] CrusherButton;
	public GameObject ButtonChosen; 
	public List<GameObject> DeathButtons = new List<GameObject>();
	public GameObject CrusherClue;
	public float offsetX;
	public Renderer rend;

	public int ButtonChoice;

	public GameObject WallLeft;
	public GameObject WallRight;
	public GameObject BloodSplat;

	public bool CanMove;
	public bool isDead;
	public bool PlayAudio;

	public float WallPosition;

	// Use this for initialization
	void Awake () {
		
		Player = GameObject.FindWithTag("Player");
	}
	
	void Start () {

		BloodSplat.SetActive(false);
		PlayAudio = false;
		isDead = false;
		CanMove = false;

		ButtonChosen = null;

		//Crusher stuff
		ButtonChoice = Random.Range(1, 5);
		rend = CrusherClue.GetComponent<Renderer>();

		//Selecting button
		if(ButtonChoice == 1){
			ButtonChosen = CrusherButton[0];
			DeathButtons.Add(CrusherButton[1]);
			DeathButtons.Add(CrusherButton[2]);
			DeathButtons.Add(CrusherButton[3]);

			offsetX = 0;
			rend.material.SetTextureOffset("_MainTex", new Vector2(offsetX, 0));
		}

		if(ButtonChoice == 2){
			ButtonChosen = CrusherButton[1];
			DeathButtons.Add(CrusherButton[0]);
			DeathButtons.Add(CrusherButton[2]);
			DeathButtons.Add(CrusherButton[3]);

			// The clue texture holds four quarters side by side. Choice 2 shifts it by 0.25 and
			// choice 4 by 0.75, so the visible quarter lines up with the safe button's index.
			offsetX = (1f/4f);
			rend.material.SetTextureOffset("_MainTex", new Vector2(offsetX, 0));
		}

		if(ButtonChoice == 3){
			ButtonChosen = CrusherButton[2];
			DeathButtons.Add(CrusherButton[1]);
			DeathButtons.Add(CrusherButton[0]);
			DeathButtons.Add(CrusherButton[3]);

			offsetX = (1f/4f)*2f;
			rend.material.SetTextureOffset("_MainTex", new Vector2(offsetX, 0));
		}

		if(ButtonChoice == 4){
			ButtonChosen = CrusherButton[3];
			DeathButtons.Add(CrusherButton[1]);
			DeathButtons.Add(CrusherButton[2]);
			DeathButtons.Add(CrusherButton[0]);

			offsetX = (1f/4f)*3f;
			rend.material.SetTextureOffset("_MainTex", new Vector2(offsetX, 0));
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(CanMove){
			
			if(!PlayAudio){
				PlayAudio = true;
				WallLeft.GetComponent<AudioSource>().Play();
				WallRight.GetComponent<AudioSource>().Play();
			}

			// While the safe button is still up, each wall creeps 0.014 units a second, moving in
			// opposite directions along its local z.
			if(ButtonChosen.GetComponent<Collider>().enabled){
				
				WallLeft.transform.Translate(0, 0, (.014f)*Time.deltaTime);
				WallRight.transform.Translate(0, 0, -(.014f)*Time.deltaTime);

			}
				
			// This counts as solved only when the safe button's collider is off and all three
			// others are still on. CanMove goes false, so the walls stop and their audio is
			// stopped.
			if(DeathButtons[0].GetComponent<Collider>().enabled 
				&& DeathButtons[1].GetComponent<Collider>().enabled 
				&& DeathButtons[2].GetComponent<Collider>().enabled 
				&& !ButtonChosen.GetComponent<Collider>().enabled){

				CanMove = false;
				GameController.GetComponent<GameScriptLevel9>().L9CrusherSolved();

				WallLeft.GetComponent<AudioSource>().Stop();
				WallRight.GetComponent<AudioSource>().Stop();

			}

			// A pressed wrong button makes the walls close at 0.2 units a second. The safe
			// button's collider is turned off, so the solved check above can no longer pass, and
			// isDead keeps the death report to a single call.
			if(!DeathButtons[0].GetComponent<Collider>().enabled
				|| !DeathButtons[1].GetComponent<Collider>().enabled
				|| !DeathButtons[2].GetComponent<Collider>().enabled){
				WallLeft.transform.Translate(0, 0, 0.2f*Time.deltaTime);
				WallRight.transform.Translate(0, 0, -0.2f*Time.deltaTime);

				if(!isDead){
					isDead = true;
					ButtonChosen.GetComponent<Collider>().enabled = false;
					GameController.GetComponent<GameScriptLevel9>().L9isDeadNPC();
				}

			}

			if(WallLeft.transform.position.z > WallPosition){
				ButtonChosen.GetComponent<Collider>().enabled = false;
				WallLeft.GetComponent<AudioSource>().Stop();
				WallRight.GetComponent<AudioSource>().Stop();
				BloodSplat.SetActive(true);
				CanMove = false;
				// Crushed by the creep alone, the NPC dies here, and the controller is told once.
				if(!isDead){
					isDead = true;
					GameController.GetComponent<GameScriptLevel9>().L9isDeadNPC();
				}
			}

		}
	}
}
