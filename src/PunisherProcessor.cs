/*
 * Drives a processor trap that starts once CanMove is set true elsewhere. Update then spins three
 * blades at different rates, loops the machine sound at raised pitch and pushes the NPC along
 * world z. When the NPC passes NPCNearDeathPosition, the level controller gets one last message.
 * Passing NPCDeathPosition starts ProcessingBox once, which hides the NPC, plays the splat, runs
 * the machine six more seconds and then shows the MysteryBox with a random spin.
 */
using UnityEngine;
using System.Collections;

public class PunisherProcessor : MonoBehaviour {

	public GameObject Blade1;
	public GameObject Blade2;
	public GameObject Blade3;

	public GameObject NPC;

	public GameObject MysteryBox;

	public AudioClip BloodSplat;

	public float NPCNearDeathPosition;
	public float NPCDeathPosition;
	public bool CanMove;
	public bool CanPlayAudio;
	public bool Processing;
	public bool LastMessage;

	public bool isDead;

	private Rigidbody rb;

	// Use this for initialization
	void Start () {

		// The Rigidbody is cached before the box is deactivated, so ProcessingBox can spin it
		// later.
		rb = MysteryBox.GetComponent<Rigidbody>();

		MysteryBox.SetActive(false);

		this.gameObject.GetComponent<AudioSource>().pitch = (1f);
		this.gameObject.GetComponent<AudioSource>().loop = (false);

		CanPlayAudio = false;
		CanMove = false;
		Processing = false;
		LastMessage = false;
		isDead = false;
	}
	
	// Update is called once per frame
	void Update () {

		if(CanMove){

			if(!CanPlayAudio){
				CanPlayAudio = true;
				this.gameObject.GetComponent<AudioSource>().pitch = (2.3f);
				this.gameObject.GetComponent<AudioSource>().loop = (true);
				this.gameObject.GetComponent<AudioSource>().Play();
			}

			Blade1.transform.Rotate(0, 0, -300*Time.deltaTime);
			Blade2.transform.Rotate(0, 0, -190*Time.deltaTime);
			Blade3.transform.Rotate(0, 0, -220*Time.deltaTime);

			NPC.transform.Translate(0, 0, (.014f)*Time.deltaTime, Space.World);
			if(NPC.transform.position.z > NPCNearDeathPosition && !LastMessage){
				LastMessage = true;
				GameObject GameController = GameObject.FindWithTag("GameController");
				GameController.GetComponent<GameScriptLevel9>().L9LastMessage();
			}

			// StartCoroutine runs ProcessingBox up to its first yield at once. Processing is
			// therefore already true on the next frame, and the coroutine starts only once.
			if(NPC.transform.position.z > NPCDeathPosition && !Processing){
				StartCoroutine(ProcessingBox());
			}
		}
	
	}

	IEnumerator ProcessingBox(){

		isDead = true;
		NPC.SetActive(false);
		Processing = true;

		this.gameObject.GetComponent<AudioSource>().pitch = (1f);
		this.gameObject.GetComponent<AudioSource>().PlayOneShot(BloodSplat);

		yield return new WaitForSeconds(1.0f);
		this.gameObject.GetComponent<AudioSource>().pitch = (2.3f);
		yield return new WaitForSeconds(5.0f);
		this.gameObject.GetComponent<AudioSource>().Stop();
		this.gameObject.GetComponent<AudioSource>().pitch = (1f);
		this.gameObject.GetComponent<AudioSource>().loop = (false);
		CanMove = false;

		MysteryBox.SetActive(true);
		// Integer Random.Range gives a torque factor from -50 to 49 about each axis.
		rb.AddTorque(transform.up * (Random.Range(-50, 50)));
		rb.AddTorque(transform.right * (Random.Range(-50, 50)));
	}

	/// <summary>
	/// Only the audio source is reset here; CanMove and any running ProcessingBox are left as they
	/// are.
	/// </summary>
	public void StopAllFunctions(){
		this.gameObject.GetComponent<AudioSource>().Stop();
		this.gameObject.GetComponent<AudioSource>().pitch = (1f);
		this.gameObject.GetComponent<AudioSource>().loop = (false);
	}


}
