/*
 * Turns this object to face Target every frame while isBoss is set.
 */
using UnityEngine;

public class LookAtTheTarget : MonoBehaviour {
	public Transform Target;
	public bool isBoss;

	void Update () {
		if(isBoss){
  			transform.LookAt(Target);
		}
	}


}
