/*
 * Works as an ability pickup. When the player enters its trigger, the flag that is set decides
 * which ability is reported to the matching level script on GameScript. An unlock effect is then
 * spawned, ButtonToUnlock is shown and the pod is destroyed.
 */
using UnityEngine;

public class SpecialAbPod : MonoBehaviour {

	public GameObject GameScript;
	public GameObject SpecialAbilityPod;
	public GameObject SpecialAbUnlockEffectPrefab;
	public GameObject ButtonToUnlock;

	public bool isShockwave;
	public bool isDarkshield;
	public bool isLightBoost;
	public bool isEcholocation;


	// Use this for initialization
	void Start () {
		
		// The ability button stays hidden until the pod is picked up.
		ButtonToUnlock.SetActive(false);
	}

	void OnTriggerEnter(Collider hit){
		// Each flag expects a different level script component on GameScript. Destroy takes effect
		// at the end of the frame, so if several flags were set, every matching branch would still
		// run.
		if(hit.gameObject.tag == "Player" && isShockwave){
			GameScript.GetComponent<GameScriptLevel3>().L3ShockwaveFound();

			Instantiate(SpecialAbUnlockEffectPrefab, this.gameObject.transform.position, this.gameObject.transform.rotation); 
			ButtonToUnlock.SetActive(true);
			Destroy(this.gameObject);
		}

		if(hit.gameObject.tag == "Player" && isDarkshield){
			GameScript.GetComponent<GameScriptLevel4>().L4DarkShieldFound();

			Instantiate(SpecialAbUnlockEffectPrefab, this.gameObject.transform.position, this.gameObject.transform.rotation); 
			ButtonToUnlock.SetActive(true);
			Destroy(this.gameObject);
		}

		if(hit.gameObject.tag == "Player" && isLightBoost){
			GameScript.GetComponent<GameScriptLevel6>().L6LightBoostFound();

			Instantiate(SpecialAbUnlockEffectPrefab, this.gameObject.transform.position, this.gameObject.transform.rotation); 
			ButtonToUnlock.SetActive(true);
			Destroy(this.gameObject);
		}

		if(hit.gameObject.tag == "Player" && isEcholocation){
			GameScript.GetComponent<GameScriptLevel8>().L8EcholocationFound();

			Instantiate(SpecialAbUnlockEffectPrefab, this.gameObject.transform.position, this.gameObject.transform.rotation); 
			ButtonToUnlock.SetActive(true);
			Destroy(this.gameObject);
		}
	}

}
