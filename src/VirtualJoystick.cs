using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Steamworks;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Touch joystick that sets InputDirection for movement, flips facing, aims the light when it is
/// on, and gates hiding.
/// </summary>
public class VirtualJoystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
	public GameObject Player;
	//Particle effect for moving
	public GameObject PlayerTrail;

	//For hiding
	public GameObject HidingButton;

	public Image bgImg;
	public Image JoystickImg;

	//Automatically Cancel Hide if joystick is touched
	public Canvas VirtualJoy;

	//So we can return InputDirection in other scripts
	public Vector3 InputDirection;

	//For changing the player direction
	public bool PlayerRotated;

	//For hiding
	public bool CanHide;
	public bool isStealth;


	public void Awake()
	{
		Player = GameObject.FindWithTag ("Player");

		PlayerTrail = GameObject.FindWithTag ("PlayerTrail");
	}


	private void Start()
	{
		//Input gets tilted into a new direction
		InputDirection = Vector3.zero;
		PlayerRotated = false;

		CanHide = true;
		isStealth = true;

		//Player Trail turn off
		PlayerTrail.GetComponent<ParticleSystem>().enableEmission = false;
	}




	
	// Update is called once per frame
	public void Update () 
	{
		// Runs every frame while health is at or below zero. It starts a new StoppingPlayer
		// coroutine each frame, and each one sets CanHide true after 0.1 s.
		if (Player.GetComponent<PlayerHealth> ().CurHealth <= 0) 
		{
			InputDirection = Vector3.zero;

			JoystickImg.rectTransform.anchoredPosition = Vector3.zero;

			Player.GetComponent<AndroidMovement> ().isMoving = false;
			PlayerTrail.GetComponent<ParticleSystem>().enableEmission = false;

			isStealth = true;

			Debug.Log (InputDirection);

			StartCoroutine (StoppingPlayer ());
		}

		// The hide button shows only when hiding is allowed and movement is not frozen.
		if (CanHide == true && Player.GetComponent<PlayerHealth> ().FreezeMovement == false) {
			HidingButton.SetActive (true);
		}
		else if (CanHide == false || Player.GetComponent<PlayerHealth> ().FreezeMovement == true) {
			HidingButton.SetActive (false);
		}
	}

	//Make sure this is updated at first
	public virtual void OnDrag(PointerEventData ped)
	{
		//Light is on so it can't hide
		CanHide = false;

		PlayerTrail.GetComponent<ParticleSystem>().enableEmission = true;
		Vector2 pos = Vector2.zero;

		if (Player.GetComponent<PlayerHealth> ().FreezeMovement == false) 
		{
			//pos set here
			if (RectTransformUtility.ScreenPointToLocalPointInRectangle (bgImg.rectTransform, ped.position, ped.pressEventCamera, out pos)) 
			{
				//Used to find x position values of the touch in the virtual stick; -1 is the leftmost, 1 is the rightmost
				//Relative to background: 0 , 1
			
				pos.x = (pos.x / bgImg.rectTransform.sizeDelta.x);
				pos.y = (pos.y / bgImg.rectTransform.sizeDelta.y);

				//For inputdirection for the pivot
				float x = (bgImg.rectTransform.pivot.x == 1) ? (pos.x * 2) + 1 : (pos.x * 2) - 1;
				float y = (bgImg.rectTransform.pivot.y == 1) ? (pos.y * 2) + 1 : (pos.y * 2) - 1;

				//-------------------------------------------------------------------------
				//For Player undamped movement
				if (PlayerRotated == false) {
					// These formulas shift by +1 whatever the pivot. With pos.x = 0 this gives x =
					// 1. The rotated case mirrors the x axis.
					InputDirection = new Vector3 ((pos.x * 2) + 1, 0, (pos.y * 2) - 1);
				}

				if (PlayerRotated == true) {
					InputDirection = new Vector3 ((pos.x * -2) - 1, 0, (pos.y * 2) - 1);
				}

				// Keeps the stick within the unit circle. For example, (1, 0, 1) becomes about
				// (0.71, 0, 0.71).
				InputDirection = (InputDirection.magnitude > 1) ? InputDirection.normalized : InputDirection;

				Debug.Log (InputDirection);

				//-------------------------------------------------------------------------
				//Bg pivot is 0.5f : so if clicked on the left side, pos.x is negative, when let go it will return back to 0


				//Normal turbo speed Input direction
				if (PlayerRotated == false) {
					// The knob may travel a third of the background size.
					JoystickImg.rectTransform.anchoredPosition = new Vector3 (InputDirection.x * (bgImg.rectTransform.sizeDelta.x / 3), InputDirection.z * (bgImg.rectTransform.sizeDelta.y / 3));
				}

				if (PlayerRotated == true) {
					JoystickImg.rectTransform.anchoredPosition = new Vector3 (InputDirection.x * ((bgImg.rectTransform.sizeDelta.x / 3) * -1), InputDirection.z * (bgImg.rectTransform.sizeDelta.y / 3));
				}
			

				// Crossing to the other horizontal side flips PlayerRotated, which mirrors the
				// next drag's mapping.
				if (x < 0 && PlayerRotated == false) {
					PlayerRotated = true;
				}

				if (x > 0 && PlayerRotated == true) {
					PlayerRotated = false;
				}



				// The player counts as stealthy unless pushing right past 0.3. At exactly 0.3
				// neither branch runs, so the value stays as it was.
				if (InputDirection.x > 0.3) {
					isStealth = false;
				}

				if (InputDirection.x < 0.3) {
					isStealth = true;
				}


				//For player rotatation to aim light
				//Light Rotation occurs only when light is on
				if (PlayerRotated == false && VirtualJoy.GetComponent<LightButtonOp> ().isLightOn == true) {
					Player.transform.rotation = Quaternion.Euler (0, InputDirection.z * -30, 0);
				}
				else if (PlayerRotated == true && VirtualJoy.GetComponent<LightButtonOp> ().isLightOn == true) {
					Player.transform.rotation = Quaternion.Euler (180, InputDirection.z * 30, 0);
				}


			}
		}
		// Set even when movement is frozen.
		Player.GetComponent<AndroidMovement> ().isMoving = true;
	}


	public virtual void OnPointerDown(PointerEventData ped)
	{
		// A tap is handled as a drag so the stick responds before any movement.
		OnDrag (ped);
	}


	public virtual void OnPointerUp(PointerEventData ped)
	{
		InputDirection = Vector3.zero;

		JoystickImg.rectTransform.anchoredPosition = Vector3.zero;

		Player.GetComponent<AndroidMovement> ().isMoving = false;
		PlayerTrail.GetComponent<ParticleSystem>().enableEmission = false;

		isStealth = true;

		Debug.Log (InputDirection);

		StartCoroutine (StoppingPlayer ());
	}

	/// <summary>
	/// Plays Idle briefly, then stops all animation and re-allows hiding.
	/// </summary>
	IEnumerator StoppingPlayer()
	{
		Player.GetComponent<Animation> ().Play ("Idle");

		yield return new WaitForSeconds (0.1f);

		Player.GetComponent<Animation> ().Stop ();

		CanHide = true;
	}

}
