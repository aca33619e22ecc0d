/*
 * Looks up the objects tagged Map and Player when it starts; Update does nothing.
 */
using UnityEngine;

public class Interaction : MonoBehaviour 
{
	public GameObject Map;
	public GameObject Player;

	public void Start()
	{
		Map = GameObject.FindWithTag ("Map");
		Player = GameObject.FindWithTag ("Player");
	}

	public void Update()
	{
		
	}
}
