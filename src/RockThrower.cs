/*
 * Spawns a rock with a random spin at this object's position. It then spawns another every 5
 * seconds, or every 5 to 10 seconds when isObjectDropper is set.
 */
using UnityEngine;
using System.Collections;

public class RockThrower : MonoBehaviour {

	public GameObject RockPrefab;
	public GameObject RockUsed;
	private Rigidbody rb;
	public float DirectionX;
	public float DirectionZ;
	public bool isObjectDropper;

	// Use this for initialization
	public void Start () {

		StartCoroutine(DroppingStuff());

	}
	
	// Update is called once per frame
	void Update () {
	
		if(RockUsed != null){
			// For half a second after each spawn, the rock's velocity is pinned to DirectionX and
			// DirectionZ with no vertical part. After that RockUsed is cleared and physics takes
			// over.
			rb.velocity = new Vector3(DirectionX, 0, DirectionZ);
		}

	}

	public IEnumerator DroppingStuff(){
	
		RockUsed = Instantiate(RockPrefab, this.gameObject.transform.position, this.gameObject.transform.rotation);
		rb = RockUsed.GetComponent<Rigidbody>();

		rb.AddTorque(transform.up * (Random.Range(-50, 50)));
		rb.AddTorque(transform.right * (Random.Range(-50, 50)));

		yield return new WaitForSeconds(0.5f);


		RockUsed = null;


		if(isObjectDropper){
			yield return new WaitForSeconds(Random.Range(5f, 10f));
		}

		else{
			yield return new WaitForSeconds(5);

		}
		StartCoroutine(DroppingStuff());
	}

	

}
