/*
 * Makes a button or switch that is pressed when the player or a rock enters its trigger. The
 * isButton, isFlipSwitch, isMultiSwitch and isProcessorSwitch flags choose what a press does.
 * isHitByPlayer and isHitByRock choose who may press it. A press moves the button by MoveOnX and
 * MoveOnZ in world space and turns its collider off, which other scripts read as pressed. A plain
 * button also slides WallDoor in Update until it passes OpenedPosition.
 */
using UnityEngine;
using System.Collections;

public class PuzzleWallDoor : MonoBehaviour {

	public AudioClip AudioToPlay;
	public GameObject WallDoor;
	public GameObject DoorButton;

	public bool isButton;
	public bool isHitByPlayer;
	public bool isHitByRock;
	public bool isOpeningDoor;
	public float OpenedPosition;
	public float MoveOnX;
	public float MoveOnZ;
	public bool isOnX;
	public bool isOnZ;

	public bool isMultiSwitch;
	public bool isFlipSwitch;
	public float FlipSwitchTimer;

	public bool isProcessorSwitch;
	public bool ProcessorIsOn;
	public bool MoveInReverse;

	private Vector3 WallPosition;
	private Vector3 ButtonPosition;

	/// <summary>
	/// The starting positions are recorded here so that Start can put the wall and button back, and
	/// running Start again resets the switch.
	/// </summary>
	public void Awake(){
		WallPosition = WallDoor.transform.position;
		ButtonPosition = DoorButton.transform.position;
	}

	public void Start(){
		ProcessorIsOn = false;
		isOpeningDoor = false;
		DoorButton.GetComponent<Collider>().enabled = true;

		WallDoor.transform.position = WallPosition;
		DoorButton.transform.position = ButtonPosition;

	}

	// Update is called once per frame
	void Update () {
	
		// The wall moves 0.1 units a second along its local axis, but stopping compares its world
		// coordinate with OpenedPosition. The local axis therefore has to point along that world
		// axis. For example, a wall at x 2 with OpenedPosition 1.5 stops after about 5 seconds. In
		// reverse, the wall moves toward a higher coordinate instead.
		if(isOpeningDoor){
			if(isOnX){
				if(!MoveInReverse){
					WallDoor.transform.Translate(-(.1f)*Time.deltaTime, 0, 0);
			
					if(WallDoor.transform.position.x <= OpenedPosition){
						WallDoor.GetComponent<AudioSource>().Stop();
						isOpeningDoor = false;
					}
				}

				if(MoveInReverse){
					WallDoor.transform.Translate((.1f)*Time.deltaTime, 0, 0);
					if(WallDoor.transform.position.x >= OpenedPosition){
						WallDoor.GetComponent<AudioSource>().Stop();
						isOpeningDoor = false;
					}
				}
			}

			if(isOnZ){
				if(!MoveInReverse){
					WallDoor.transform.Translate(0, 0, -(.1f)*Time.deltaTime);

					if(WallDoor.transform.position.z <= OpenedPosition){
						WallDoor.GetComponent<AudioSource>().Stop();
						isOpeningDoor = false;
					}
				}

				if(MoveInReverse){
					WallDoor.transform.Translate(0, 0, (.1f)*Time.deltaTime);
					if(WallDoor.transform.position.z >= OpenedPosition){
						WallDoor.GetComponent<AudioSource>().Stop();
						isOpeningDoor = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// The 0.3 second wait lets the press sound start before the wall moves. The wall's own audio
	/// is started by the caller.
	/// </summary>
	IEnumerator OpeningWallDoor(){
		DoorButton.GetComponent<AudioSource>().PlayOneShot(AudioToPlay);
		yield return new WaitForSeconds(0.3f);
		isOpeningDoor = true;

	}

	/// <summary>
	/// This is a timed switch. It stays down for FlipSwitchTimer seconds, then moves back and turns
	/// its collider on again, so it can be pressed repeatedly.
	/// </summary>
	IEnumerator FlippingSwitch(){
		DoorButton.GetComponent<Collider>().enabled = false;
		DoorButton.transform.Translate(MoveOnX, 0, MoveOnZ, Space.World);
		DoorButton.GetComponent<AudioSource>().PlayOneShot(AudioToPlay);
		yield return new WaitForSeconds(FlipSwitchTimer);
		DoorButton.transform.Translate(-MoveOnX, 0, -MoveOnZ, Space.World);
		DoorButton.GetComponent<Collider>().enabled = true;
		DoorButton.GetComponent<AudioSource>().PlayOneShot(AudioToPlay);
	}

	/// <summary>
	/// The flags are checked independently, so an object with more than one flag set runs every
	/// matching branch. Because the collider is turned off at once, each press counts a single
	/// time.
	/// </summary>
	void OnTriggerEnter(Collider hit){

		if(isFlipSwitch){
			if(hit.gameObject.tag == "Player" && isHitByPlayer){
				StartCoroutine(FlippingSwitch());
			}
		}
		if(isButton){
			if(hit.gameObject.tag == "Rock" && isHitByRock){
				DoorButton.GetComponent<Collider>().enabled = false;
				DoorButton.transform.Translate(MoveOnX, 0, MoveOnZ, Space.World);
				WallDoor.GetComponent<AudioSource>().Play();
				StartCoroutine(OpeningWallDoor());
			}
				
			if(hit.gameObject.tag == "Player" && isHitByPlayer){
				DoorButton.GetComponent<Collider>().enabled = false;
				DoorButton.transform.Translate(MoveOnX, 0, MoveOnZ, Space.World);
				WallDoor.GetComponent<AudioSource>().Play();
				StartCoroutine(OpeningWallDoor());
			}
		}

		// A multi switch stays down and opens nothing itself; puzzle scripts read its collider
		// state.
		if(isMultiSwitch){
			if(hit.gameObject.tag == "Rock" && isHitByRock){
				DoorButton.GetComponent<Collider>().enabled = false;
				DoorButton.transform.Translate(MoveOnX, 0, MoveOnZ, Space.World);
				DoorButton.GetComponent<AudioSource>().PlayOneShot(AudioToPlay);
			}
				
			if(hit.gameObject.tag == "Player" && isHitByPlayer){
				DoorButton.GetComponent<Collider>().enabled = false;
				DoorButton.transform.Translate(MoveOnX, 0, MoveOnZ, Space.World);
				DoorButton.GetComponent<AudioSource>().PlayOneShot(AudioToPlay);
			}
		}

		if(isProcessorSwitch){
			if(hit.gameObject.tag == "Player" && isHitByPlayer){
				DoorButton.GetComponent<Collider>().enabled = false;
				DoorButton.transform.Translate(MoveOnX, 0, MoveOnZ, Space.World);
				DoorButton.GetComponent<AudioSource>().PlayOneShot(AudioToPlay);

				GameObject GameController = GameObject.FindWithTag("GameController");
				GameController.GetComponent<GameScriptLevel9>().L9ProcessorOn();
			}
		}

		
	}
}
