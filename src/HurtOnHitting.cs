/*
 * Damages the Player while it touches this collider, at most once every PausedDamage seconds.
 */
using System.Collections;
using System.Collections.Generic; 
using UnityEngine; 

public class HurtOnHitting : MonoBehaviour
{
	//Finds Player
	public GameObject Player;
	public int DamageToCause;
	public float PausedDamage;
	public bool CanHurt;

	void Awake ()
	{
		Player = GameObject.FindWithTag ("Player");
	}


	void Start ()
	{
		CanHurt = true;
	}


	IEnumerator StartingUnit ()
	{
		CanHurt = false;
		Player.GetComponent<PlayerHealth> ().CurHealth -= DamageToCause;
		yield return new WaitForSeconds (PausedDamage);
		CanHurt = true;
	}



	/// <summary>
	/// Fires every physics step during contact; CanHurt limits damage to one hit per pause, e.g. 10
	/// damage with a 0.5 s pause deals 20 per second.
	/// </summary>
	void OnCollisionStay (Collision hit) 
	{
		if (hit.gameObject.tag == "Player")
		{
			if (CanHurt == true)
			{
				StartCoroutine (StartingUnit ());
			}
		}
	}

}
