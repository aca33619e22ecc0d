using UnityEngine;

/// <summary>
/// Turns its object by the given degrees per second about each axis.
/// </summary>
public class AutoRotation : MonoBehaviour {

	public float RotateX;
	public float RotateY;
	public float RotateZ;

	void Update () {
		transform.Rotate(RotateX * Time.deltaTime, RotateY * Time.deltaTime, RotateZ * Time.deltaTime);
	}
}
