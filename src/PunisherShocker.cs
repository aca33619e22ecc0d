/*
 * Runs a timed shocker puzzle. InvokeOneCall starts a once-a-second countdown from 70. The NPC is
 * saved if all six buttons are pressed while canStart is true and before the count reaches zero; a
 * pressed button is one whose collider is off. Saving cancels the countdown, destroys both
 * shockers, disables the buttons' PuzzleWallDoor scripts and tells the level controller. If the
 * count runs out, DeadScene swaps in the dead NPC instead.
 */
using UnityEngine;

public class PunisherShocker : MonoBehaviour {

	public AudioClip BloodSplat;

	public GameObject Shocker1;
	public GameObject Shocker2;
	public GameObject NPC;
	public GameObject DeadNPC;
	public GameObject Smoke;
	public GameObject[] Buttons;

	public bool isDead;
	public bool Saved;
	public bool canStart;

	public GameObject GameController;

	public int Timer; 
	public int MaxTimer;
	// Use this for initialization
	void Start () {

		Smoke.SetActive(false);
		Shocker1.SetActive(true);
		Shocker2.SetActive(true);
		NPC.SetActive(true);
		DeadNPC.SetActive(false);
		isDead = false;
		Saved = false;
		canStart = false;

		MaxTimer = 70;
		Timer = 1;

		GameController = GameObject.FindWithTag("GameController");

		foreach(GameObject Button in Buttons){
			Button.GetComponent<Collider>().enabled = true;
			Button.GetComponent<PuzzleWallDoor>().enabled = true;
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!isDead && !Saved && NPC.activeSelf && canStart){
			// Buttons needs at least six entries. A pressed PuzzleWallDoor button turns its own
			// collider off, which is what this check reads.
			if(!Buttons[0].GetComponent<Collider>().enabled && !Buttons[1].GetComponent<Collider>().enabled && !Buttons[2].GetComponent<Collider>().enabled && !Buttons[3].GetComponent<Collider>().enabled && !Buttons[4].GetComponent<Collider>().enabled && !Buttons[5].GetComponent<Collider>().enabled){
				Saved = true;
				CancelInvoke("TimerTime");
				Destroy(Shocker1);
				Destroy(Shocker2);

				Buttons[0].GetComponent<PuzzleWallDoor>().enabled = false;
				Buttons[1].GetComponent<PuzzleWallDoor>().enabled = false;
				Buttons[2].GetComponent<PuzzleWallDoor>().enabled = false;
				Buttons[3].GetComponent<PuzzleWallDoor>().enabled = false;
				Buttons[4].GetComponent<PuzzleWallDoor>().enabled = false;
				Buttons[5].GetComponent<PuzzleWallDoor>().enabled = false;


				GameController.GetComponent<GameScriptLevel9>().L9ShockerSaved();
			}
		}
	}

	public void InvokeOneCall(){

		InvokeRepeating("TimerTime", 1f, 1f);

	}
	public void TimerTime(){
		
		// With MaxTimer at 70 and Timer at 1, the warning comes on the 55th tick, the smoke on the
		// 60th and death on the 70th, about 70 seconds after InvokeOneCall.
		MaxTimer -= Timer;

		if(MaxTimer <= 0){
			DeadScene();
		}

		if(MaxTimer == 15){
			GameController.GetComponent<GameScriptLevel9>().L9ShockerWarning();
		}

		if(MaxTimer == 10){
			Smoke.SetActive(true);
		}

	}

	void DeadScene(){
		CancelInvoke("TimerTime");
		this.GetComponent<AudioSource>().PlayOneShot(BloodSplat);

		isDead = true;
		DeadNPC.SetActive(true);
		NPC.SetActive(false);
		Destroy (Shocker1);
		Destroy (Shocker2);

	}
}
