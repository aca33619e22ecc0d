using UnityEngine;

/// <summary>
/// Moves the player the way the touch joystick points while the stick is held and movement is not
/// frozen.
/// </summary>
public class AndroidMovement : MonoBehaviour {

	public bool isMoving;
	public GameObject MoveJoystick;
	public float speed;

	void Update () {

		if(isMoving && !GetComponent<PlayerHealth>().FreezeMovement){
			VirtualJoystick stick = MoveJoystick.GetComponent<VirtualJoystick>();
			Vector3 direction = stick.InputDirection;
			// InputDirection is in the player's facing frame: while PlayerRotated its x is mirrored,
			// and the knob mirrors it back. A drag that crosses sides is still worked out in the old
			// frame, since PlayerRotated flips after it; after every drag PlayerRotated tells the side
			// the stick points to, so x is given that side's sign.
			if((direction.x < 0) != stick.PlayerRotated){
				direction.x *= -1;
			}
			transform.Translate(direction * speed * Time.deltaTime, Space.World);
		}
	}
}
