/*
 * Charges generator zones once the colliders of the first four Buttons are all disabled. Start
 * re-enables those colliders, stops the rotating parts, hides every lightning effect, and begins a
 * one-second poll for each zone flag that is set. When a poll finds the condition met, it shows
 * that zone's lightning, plays the power-up sound and reports to GameScriptLevel7 on
 * GameControllerScript. It then sets the rotating parts spinning and cancels its own poll.
 */
using UnityEngine;

public class PowerGeneration : MonoBehaviour
{

    public AudioClip PoweringUp;
	public bool isGeneratorLeft;
	public bool isGeneratorTop;
	public bool isGeneratorRight;
	public bool isGeneratorBottom;

	public GameObject[] GeneratorRotaters;
	/// <summary>
	/// Only entries 0 to 3 are checked, and all four colliders being disabled is the charge
	/// condition, so at least four entries are required.
	/// </summary>
	public GameObject[] Buttons;
	public GameObject LightningShockLeft;
	public GameObject LightningShockTop;
	public GameObject LightningShockRight;
	public GameObject LightningShockBottom;
	public GameObject GameControllerScript;


	// Use this for initialization
	void Start ()
	{
		// The colliders start enabled, so no zone can charge until all four are turned off.
		foreach (GameObject Button in Buttons) {
			Button.GetComponent<Collider> ().enabled = true;
		}

		foreach (GameObject Rotate in GeneratorRotaters) {
			Rotate.GetComponent<AutoRotation> ().enabled = false;
		}

		LightningShockLeft.SetActive (false);
		LightningShockTop.SetActive (false);
		LightningShockRight.SetActive (false);
		LightningShockBottom.SetActive (false);


		// Each set flag gets its own poll every second, the first after 1 second. Several flags on
		// one object charge in the same poll round, each adding one to GeneratorNumbers.
		if (isGeneratorLeft) {
			InvokeRepeating ("GeneratorLeftZone", 1, 1);
		}

		if (isGeneratorBottom) {
			InvokeRepeating ("GeneratorBottomZone", 1, 1);
		}

		if (isGeneratorRight) {
			InvokeRepeating ("GeneratorRightZone", 1, 1);
		}

		if (isGeneratorTop) {
			InvokeRepeating ("GeneratorTopZone", 1, 1);
		}
	}

	/// <summary>
	/// Checked every second until the condition holds; CancelInvoke then stops this poll, so the
	/// zone charges only once.
	/// </summary>
	void GeneratorLeftZone ()
	{
		if (isGeneratorLeft == true && Buttons [0].GetComponent<Collider> ().enabled == false && Buttons [1].GetComponent<Collider> ().enabled == false && Buttons [2].GetComponent<Collider> ().enabled == false && Buttons [3].GetComponent<Collider> ().enabled == false) {

			LightningShockLeft.SetActive (true);
			gameObject.GetComponent<AudioSource> ().PlayOneShot (PoweringUp);
			LightningShockLeft.GetComponent<LightningSelect> ().Start ();
			CancelInvoke ("GeneratorLeftZone");
			// The count is raised before GeneratorCharged is called, so that method sees a total
			// that includes this generator.
			GameControllerScript.GetComponent<GameScriptLevel7> ().GeneratorNumbers++;
			GameControllerScript.GetComponent<GameScriptLevel7> ().GeneratorCharged ();
			for (int i = 0; i < GeneratorRotaters.Length; i++) {
				GeneratorRotaters [i].GetComponent<AutoRotation> ().enabled = true;
			}
		}
	}

	/// <summary>
	/// Same steps as GeneratorLeftZone, for the bottom flag and its lightning object.
	/// </summary>
	void GeneratorBottomZone ()
	{
		if (isGeneratorBottom == true && Buttons [0].GetComponent<Collider> ().enabled == false && Buttons [1].GetComponent<Collider> ().enabled == false && Buttons [2].GetComponent<Collider> ().enabled == false && Buttons [3].GetComponent<Collider> ().enabled == false) {

			LightningShockBottom.SetActive (true);
			gameObject.GetComponent<AudioSource> ().PlayOneShot (PoweringUp);
			LightningShockBottom.GetComponent<LightningSelect> ().Start ();
			CancelInvoke ("GeneratorBottomZone");
			GameControllerScript.GetComponent<GameScriptLevel7> ().GeneratorNumbers++;
			GameControllerScript.GetComponent<GameScriptLevel7> ().GeneratorCharged ();
			for (int i = 0; i < GeneratorRotaters.Length; i++) {
				GeneratorRotaters [i].GetComponent<AutoRotation> ().enabled = true;
			}
		}
	}

	/// <summary>
	/// Same steps as GeneratorLeftZone, for the right flag and its lightning object.
	/// </summary>
	void GeneratorRightZone ()
	{
		if (isGeneratorRight == true && Buttons [0].GetComponent<Collider> ().enabled == false && Buttons [1].GetComponent<Collider> ().enabled == false && Buttons [2].GetComponent<Collider> ().enabled == false && Buttons [3].GetComponent<Collider> ().enabled == false) {

			LightningShockRight.SetActive (true);
			gameObject.GetComponent<AudioSource> ().PlayOneShot (PoweringUp);
			LightningShockRight.GetComponent<LightningSelect> ().Start ();
			CancelInvoke ("GeneratorRightZone");
			GameControllerScript.GetComponent<GameScriptLevel7> ().GeneratorNumbers++;
			GameControllerScript.GetComponent<GameScriptLevel7> ().GeneratorCharged ();
			for (int i = 0; i < GeneratorRotaters.Length; i++) {
				GeneratorRotaters [i].GetComponent<AutoRotation> ().enabled = true;
			}
		}
	}

	/// <summary>
	/// Same steps as GeneratorLeftZone, for the top flag and its lightning object.
	/// </summary>
	void GeneratorTopZone ()
	{
		if (isGeneratorTop == true && Buttons [0].GetComponent<Collider> ().enabled == false && Buttons [1].GetComponent<Collider> ().enabled == false && Buttons [2].GetComponent<Collider> ().enabled == false && Buttons [3].GetComponent<Collider> ().enabled == false) {

			LightningShockTop.SetActive (true);
			gameObject.GetComponent<AudioSource> ().PlayOneShot (PoweringUp);
			LightningShockTop.GetComponent<LightningSelect> ().Start ();
			CancelInvoke ("GeneratorTopZone");
			GameControllerScript.GetComponent<GameScriptLevel7> ().GeneratorNumbers++;
			GameControllerScript.GetComponent<GameScriptLevel7> ().GeneratorCharged ();
			for (int i = 0; i < GeneratorRotaters.Length; i++) {
				GeneratorRotaters [i].GetComponent<AutoRotation> ().enabled = true;
			}
		}
	}


}
