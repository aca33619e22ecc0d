/*
 * Runs one object in one of two roles chosen by flags. A source keeps spawning LightningPrefab at
 * its own position with a sound. A bolt shows one of four texture offsets, fades out and damages
 * the player once. GenerateLightning waits a random delay, spawns and then restarts itself, so a
 * source keeps firing until it is disabled or destroyed.
 */
using UnityEngine;
using System.Collections;

public class LightningSelect : MonoBehaviour {

	public bool isLightningBolt;
	public bool isLightningSource;
	public bool isQuickLightning;

	public GameObject LightningPrefab;
	public GameObject LightningHitPrefab;

	public AudioClip LightningSound;

	public float offsetY;

	public Renderer rend;
	public Material ThisMaterial;
	public Color myColor;

	public bool HitPlayer;
	public bool isRandomPitching = false;

	public int LightningCounter;

	public bool isScaler = false;
	public float ScaleMultiplier = 1.0f;
	public void Start() {
		if(isRandomPitching){
			GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1);
		}
		HitPlayer = false;
		if(isLightningSource) {
			StartCoroutine(GenerateLightning());
		}
		if(isLightningBolt) {
			myColor = Color.white;
			myColor.a = 1.0f;
			rend = GetComponent<Renderer>();
			// The integer Range excludes its maximum, so this yields 1 to 4, each selecting a
			// fixed V offset for _MainTex; for example, 3 shifts the texture by 0.52.
			LightningCounter = Random.Range(1,5);
			if(LightningCounter == 1){
				offsetY = 0;
			}
			if(LightningCounter == 2){
				offsetY = 0.25f;
			}
			if(LightningCounter == 3){
				offsetY = 0.52f;
			}
			if(LightningCounter == 4){
				offsetY = 0.76f;
			}
			rend.material.SetTextureOffset("_MainTex", new Vector2(0, offsetY));
		}
	}

  	void Update() {
    	if(isLightningBolt) {
			FadeToClear();
    		if(myColor.a <= 0.2f) {
    			myColor = Color.clear;
    			gameObject.GetComponent<Collider>().enabled = false;
    		}
    	}
  	}

	/// <summary>
	/// Sets the tint before lerping, so the shown alpha lags one frame. With t = 3·deltaTime at 60
	/// fps, alpha shrinks about 5% per frame (1, 0.95, 0.9025…) and falls to 0.2 after roughly 32
	/// frames, when Update clears it and drops the collider.
	/// </summary>
	void FadeToClear () {
    	GetComponent<Renderer>().material.SetColor("_TintColor", myColor);
    	myColor = Color.Lerp(myColor, Color.clear, 3.0f * Time.deltaTime);
	}

	IEnumerator GenerateLightning() {
		if(isQuickLightning) {
			yield return new WaitForSeconds(Random.Range(0.2f, 0.3f));
			GameObject LightningObject = Instantiate (LightningPrefab, gameObject.transform.position, gameObject.transform.rotation);
			GetComponent<AudioSource>().pitch = Random.Range(1f, 1.3f);
			GetComponent<AudioSource>().volume = 0.2f;
			GetComponent<AudioSource>().PlayOneShot(LightningSound);
			if(isScaler) {
				// Adds ScaleMultiplier to every axis of the spawned copy's scale: a prefab at
				// scale 1 with multiplier 2 ends at 3.
				LightningObject.transform.localScale += new Vector3(1.0f * ScaleMultiplier, 1.0f * ScaleMultiplier, 1.0f * ScaleMultiplier);
			}
			// Starts a fresh coroutine and lets this one end, so the loop never stops. Quick
			// sources repeat every 0.2–0.3 s at volume 0.2; slow ones repeat every 2–5 s and leave
			// the volume as is.
			StartCoroutine(GenerateLightning());

		}
		else if (!isQuickLightning) {
			yield return new WaitForSeconds(Random.Range(2f, 5f));
			GameObject LightningObject =	Instantiate (LightningPrefab, gameObject.transform.position, gameObject.transform.rotation);
			GetComponent<AudioSource>().pitch = Random.Range(1f, 1.3f);
			GetComponent<AudioSource>().PlayOneShot(LightningSound);
			if(isScaler) {
				LightningObject.transform.localScale += new Vector3(1f * ScaleMultiplier, 1f * ScaleMultiplier, 1f * ScaleMultiplier);
			}
			StartCoroutine(GenerateLightning());

		}



	}

	void OnTriggerEnter (Collider hit) {
		if(hit.gameObject.tag == "Player" && !HitPlayer && isLightningBolt) {
			// HitPlayer limits each bolt to one hit of 12 health. The effect is parented to the
			// player so it moves with them.
			HitPlayer = true;
			GameObject Player = GameObject.FindWithTag("Player");
			Player.GetComponent<PlayerHealth>().CurHealth -= 12F;
			GameObject LightningHitObject;
			LightningHitObject = Instantiate (LightningHitPrefab, Player.transform.position, Player.transform.rotation);
			LightningHitObject.transform.parent = Player.transform;
		}
	}
}
