using UnityEngine;

/// <summary>
/// While enabled, jitters the camera by up to shakeAmount around where it stood when enabled, and
/// puts it back when disabled.
/// </summary>
public class CameraShake : MonoBehaviour {

	public Transform camTransform;
	public float shakeAmount;

	private Vector3 OriginalPosition;

	void OnEnable () {
		OriginalPosition = camTransform.position;
	}

	void Update () {
		camTransform.position = OriginalPosition + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount));
	}

	void OnDisable () {
		camTransform.position = OriginalPosition;
	}
}
