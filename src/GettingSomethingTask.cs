/*
 * When an object tagged ShockCollider enters this trigger and isEvolutionPod is set, it calls
 * L4ActivateSecretTrig on GameScript's GameScriptLevel4 component.
 */
using UnityEngine;

public class GettingSomethingTask : MonoBehaviour 
{
	public GameObject GameScript;

	public bool isEvolutionPod;

	void OnTriggerEnter (Collider hit)
	{
		if (hit.gameObject.tag == "ShockCollider")
		{
			if (isEvolutionPod == true)
			{
				GameScript.GetComponent<GameScriptLevel4> ().L4ActivateSecretTrig ();
			}
		}
	}
}
