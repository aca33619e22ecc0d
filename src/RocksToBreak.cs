using UnityEngine;
using System.Collections;

/// <summary>
/// The rock stays frozen until hit by a shockwave, then falls after a random delay and can reveal a
/// hidden object.
/// </summary>
public class RocksToBreak : MonoBehaviour {

	public GameObject RockToRemove;
	private Rigidbody rb;

	public AudioClip RockSoundSelected;

	public GameObject ObjectToHide;
	public float OriginalScale;
	public bool isHidingObject;
	public bool isHidingLight;


	// Use this for initialization
	void Start () {

		//Case For Hiding Object
		if(isHidingObject){
			ObjectToHide.SetActive(false);
			if(isHidingLight){
				// A hidden light starts shrunk to 0.1 and is grown back to size after the rock
				// breaks.
				ObjectToHide.transform.localScale = new Vector3(.1f, .1f, .1f);
			}
		}

		else{
			ObjectToHide = null;
		}
		//Case For Hiding Object

		RockToRemove = this.gameObject;
		rb = RockToRemove.GetComponent<Rigidbody>();

		// Kinematic with no gravity so the rock holds still until RockCollapse releases it.
		rb.useGravity = false;
		rb.isKinematic = true;

		// Self-destruct scripts stay off so an untouched rock never disappears.
		RockToRemove.GetComponent<DestroyOverDistance>().enabled = false;
		RockToRemove.GetComponent<DestroyOverTime>().enabled = false;
	}
	
	void OnTriggerEnter(Collider hit){
	
		// Each shock hit starts another collapse, so repeated hits repeat the sound and torque.
		if(hit.gameObject.tag == "ShockCollider"){
			StartCoroutine (RockCollapse());
		}
	}

	IEnumerator RockCollapse(){

		yield return new WaitForSeconds(Random.Range(.4f, .8f));
		
		//Hiding Object 
		if(isHidingObject){
			ObjectToHide.SetActive(true);
			InvokeRepeating ("ResizeObject" , .1f, .1f);
		}

		RockToRemove.GetComponent<AudioSource>().pitch = Random.Range (1f, 1.2f);
		RockToRemove.GetComponent<AudioSource>().PlayOneShot(RockSoundSelected);

		// Released for real: the rock falls under the level's gravity, so DestroyOverDistance can
		// remove it once it is far from where it rested.
		rb.isKinematic = false;
		rb.useGravity = true;

		rb.AddTorque(transform.up * (Random.Range(-150, 150)));
		rb.AddTorque(transform.right * (Random.Range(-150, 150)));
		rb.AddTorque(transform.forward * (Random.Range(-150, 150)));

		RockToRemove.GetComponent<DestroyOverDistance>().enabled = true;
		RockToRemove.GetComponent<DestroyOverTime>().enabled = true;
	}
	void ResizeObject() {
		
		// At or above OriginalScale, as on a later shockwave, a light grows by 0.1 once; below it
		// the scale jumps up by OriginalScale. Either way resizing stops.
		if(ObjectToHide.transform.localScale.x >= OriginalScale){
			if(isHidingLight){
				ObjectToHide.transform.localScale += new Vector3(.1f, .1f, .1f);
			}
			CancelInvoke("ResizeObject");
		}
		else{
			ObjectToHide.transform.localScale += new Vector3(OriginalScale, OriginalScale, OriginalScale);
			CancelInvoke("ResizeObject");
		}
	}

}
