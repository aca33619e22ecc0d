using UnityEngine;

/// <summary>
/// Destroys its object once it has been enabled for LifeTime seconds.
/// </summary>
public class DestroyOverTime : MonoBehaviour {

	public float LifeTime;

	private float TimeEnabled;

	void Update () {

		TimeEnabled += Time.deltaTime;

		if(TimeEnabled >= LifeTime){
			Destroy(gameObject);
		}
	}
}
