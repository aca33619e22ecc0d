using UnityEngine;

/// <summary>
/// Moves the player along the touch joystick's InputDirection while the stick is held and movement
/// is not frozen.
/// </summary>
public class AndroidMovement : MonoBehaviour {

	public bool isMoving;
	public GameObject MoveJoystick;
	public float speed;

	void Update () {

		if(isMoving && !GetComponent<PlayerHealth>().FreezeMovement){
			transform.Translate(MoveJoystick.GetComponent<VirtualJoystick>().InputDirection * speed * Time.deltaTime, Space.World);
		}
	}
}
