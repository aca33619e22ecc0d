/*
 * Every 10 to 14 seconds, spawns an item chosen at random from ItemsUsed at a random point from
 * ItemPoints, but only while FinalBoss is active.
 */
using UnityEngine;
using System.Collections;

public class RandomGenerationItems : MonoBehaviour {

	public GameObject FinalBoss;

	public GameObject[] ItemPoints;
	public GameObject PointSelected;
	public int PointIndex;
	public GameObject[] ItemsUsed;
	public GameObject ItemSelected;
	public int ItemIndex;

	// Use this for initialization
	void Start () {

		ItemIndex = Random.Range(0, ItemsUsed.Length);
		ItemSelected = ItemsUsed[ItemIndex];

		PointIndex = Random.Range(0, ItemPoints.Length);
		PointSelected = ItemPoints[PointIndex];

		StartCoroutine(RandomItemCreated());

	}

	IEnumerator RandomItemCreated(){

		yield return new WaitForSeconds(Random.Range(10, 15));

		if(FinalBoss.activeSelf){
			Instantiate(ItemSelected, PointSelected.transform.position, PointSelected.transform.rotation); 

		}

		// Calling Start again picks a fresh item and point and starts the next wait.
		Start();
	}



}
