/*
 * Trigger that restores the Player's health: a crystal adds 20 once and is replaced by
 * WarperPrefab, while a light makes itself the checkpoint and heals in steps as long as the player
 * stays inside.
 */
using UnityEngine;

public class HealthLight : MonoBehaviour 
{
	public GameObject Player;
	public GameObject PlayerLightCharger;

	public bool isCrystal;
	public bool isLight;

	public GameObject WarperPrefab;

	// Use this for initialization
	void Start ()
    {
		//FindingPlayer
		Player = GameObject.FindWithTag ("Player");
		PlayerLightCharger = GameObject.FindWithTag ("PlayerLightCharger");
		// Charger particles stay off until the player enters a light.
		PlayerLightCharger.GetComponent<ParticleSystem> ().enableEmission = false;
	}

	void OnTriggerEnter (Collider hit)
	{
		if (hit.gameObject.tag == "Player")
		{
			if (isCrystal == true)
			{
				Player.GetComponent<PlayerHealth> ().CurHealth += 20;
				Instantiate (WarperPrefab, transform.position, transform.rotation);
				Destroy (gameObject);
			}
				
			if (isLight == true)
			{
				// A light source touched is where the player comes back when the light runs out.
				Player.GetComponent<PlayerHealth> ().CheckpointUsed = gameObject;
				PlayerLightCharger.GetComponent<ParticleSystem> ().enableEmission = true;
				// Adds 0.3 every 0.1 s, which is 3 health per second, until OnTriggerExit cancels
				// it.
				InvokeRepeating ("LifeGiver", 0.1f, 0.1f);
			}
		}
	}

	void OnTriggerExit (Collider hit)
	{
		if (hit.gameObject.tag == "Player")
		{
			PlayerLightCharger.GetComponent<ParticleSystem> ().enableEmission = false;
			// With no name given, CancelInvoke stops every pending Invoke on this behaviour.
			CancelInvoke ();
		}
	}

	void LifeGiver ()
	{
		Player.GetComponent<PlayerHealth> ().CurHealth += 0.3f;
	}

}
