/*
 * When ifBlinking is set, plays the Blink animation at double speed after a random wait between
 * RandomMin and RandomMax. Each run then starts the next one.
 */
using UnityEngine;
using System.Collections;

public class RandomAnimationPlay : MonoBehaviour {

	public float Timer; 
	public float RandomMin;
	public float RandomMax;
	public bool ifBlinking;

	// Use this for initialization
	void Start () {

		if(ifBlinking){
			StartCoroutine(PlayBlinking());
		}
	}

	IEnumerator PlayBlinking(){

		Timer = Random.Range(RandomMin, RandomMax);

		yield return new WaitForSeconds(Timer);
		this.gameObject.GetComponent<Animation>().Play("Blink");
		this.gameObject.GetComponent<Animation>()["Blink"].speed = 2;

		StartCoroutine(PlayBlinking());


	}


}
