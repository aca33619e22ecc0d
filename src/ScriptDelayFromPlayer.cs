using UnityEngine;

/// <summary>
/// Enables a rock thrower only while the player is within DistanceFromPlayer, and stops it on
/// leaving.
/// </summary>
public class ScriptDelayFromPlayer : MonoBehaviour {

	public GameObject Player;
	public GameObject ObjectToDelay;
	public float DistanceFromPlayer;
	public bool isRockThrower;
	public bool CanFunction;
	private bool HasFunctioned;
	
	// Use this for initialization
	void Start () {

		CanFunction = false;

		Player = GameObject.FindWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
	
		// At exactly DistanceFromPlayer neither branch runs, so the state stays as it was.
		if(Vector3.Distance(Player.transform.position, ObjectToDelay.transform.position) < DistanceFromPlayer){
			if(isRockThrower && !CanFunction){
				CanFunction = true;
				ObjectToDelay.GetComponent<RockThrower>().enabled = true;
				// Unity runs Start itself when the thrower is first enabled, so it is called by hand
				// only on later approaches, to restart the throw loop.
				if(HasFunctioned){
					ObjectToDelay.GetComponent<RockThrower>().Start();
				}
				HasFunctioned = true;
			}
		}
		
		else if(Vector3.Distance(Player.transform.position, ObjectToDelay.transform.position) > DistanceFromPlayer && isRockThrower && CanFunction){
			CanFunction = false;
			ObjectToDelay.GetComponent<RockThrower>().enabled = false;
			// Disabling a component does not stop its coroutines, so they are stopped explicitly.
			ObjectToDelay.GetComponent<RockThrower>().StopAllCoroutines();
		}
	}
}
