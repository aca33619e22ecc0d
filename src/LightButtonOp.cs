/*
 * Toggles the player's body light on each call to LightButtonFunction. Turning off plays EyesClose
 * at double speed and cancels every pending Invoke on PlayerHealth; turning on plays EyesOpen and
 * calls RepeatHealthInvoke.
 */
using UnityEngine;

public class LightButtonOp : MonoBehaviour {
	public GameObject Player;
	public GameObject BodyLight;
	public bool isLightOn;

    public void Start() {
		Player = GameObject.FindWithTag("Player");
		// Assumes BodyLight starts active, since the first call takes the off branch.
		isLightOn = true;
    }

    public void LightButtonFunction(){
		if(isLightOn) {
			Player.GetComponent<Animation>().Play("EyesClose");
			Player.GetComponent<Animation>()["EyesClose"].speed = 2;
			BodyLight.SetActive (false);
			isLightOn = false;
			Player.GetComponent<PlayerHealth>().CancelInvoke();
		}
		else if(!isLightOn) {
			Player.GetComponent<Animation>().Play("EyesOpen");
			Player.GetComponent<Animation>()["EyesOpen"].speed = 2;
			BodyLight.SetActive (true);
			isLightOn = true;
			Player.GetComponent<PlayerHealth>().RepeatHealthInvoke();
		}
    }
}
