/*
 * Each frame moves this object along its local x axis at speed units per second while its world x
 * stays below Target's.
 */
using UnityEngine;

public class OwnSmoothFollow : MonoBehaviour {

    public Transform Target;
    public float speed;
    private Vector3 Targetdest;

	// Use this for initialization
	void Start () {

        Targetdest = Target.position;

    }

    void Update () {

        // x axis update

        if (gameObject.transform.position.x < Target.transform.position.x)
        {
            transform.Translate(speed * Time.deltaTime, 0.0f, 0.0f);

        }

    }
}
