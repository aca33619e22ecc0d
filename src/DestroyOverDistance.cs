using UnityEngine;

/// <summary>
/// Destroys its object once it lies more than MaxDistance from where it rested when enabled.
/// </summary>
public class DestroyOverDistance : MonoBehaviour {

	public float MaxDistance;

	private Vector3 RestPosition;

	void OnEnable () {
		RestPosition = transform.position;
	}

	void Update () {

		if(Vector3.Distance(transform.position, RestPosition) > MaxDistance){
			Destroy(gameObject);
		}
	}
}
