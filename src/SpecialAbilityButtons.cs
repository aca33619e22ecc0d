/*
 * Drives the in-level ability buttons and the pause menu. Each Button method starts a coroutine
 * that spawns an effect prefab on the player, plays sounds and sets any timed state.
 * InvokeRepeating then drains a matching radial indicator every 0.1 s until the indicator hides
 * itself. Player and Goal are found by tag in Awake, and the ability coroutines rely on them.
 * Pausing sets Time.timeScale to 0, which also freezes the ability waits and the indicator drains
 * until ReturnToGame restores it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement; //For loading levels
using Steamworks;

public class SpecialAbilityButtons : MonoBehaviour {

	public GameObject Goal;

	public GameObject Player;


	//Variables

	//For the Gravity Casting
	public GameObject StoredEffect;
	public GameObject CastEffectGravityPrefab; //for casting and doing gravity

	//FOR CASTING
	public GameObject CastEffectShockwavePrefab;
	public GameObject CastEffectShieldPrefab;
	public GameObject CastEffectLightPrefab;
	public GameObject CastEffectEchoPlayerPrefab;
	public GameObject CastEffectEchoGoalPrefab;

	//FOR SOUNDS
	public AudioClip CastAbilityGravity; //Casting Gravity
	public AudioClip CastAbilityGravityREVERSED; //Reversed Gravity
	public AudioClip Heartbeat;
	public AudioClip CastAbilityShockwave; //Shockwave


	//SKILL INDICATOR
	public GameObject SlowGravityIndicator;
	public GameObject ShockwaveIndicator;
	public GameObject DarkShieldIndicator;
	public GameObject LightBoostIndicator;
	public GameObject EcholocationIndicator;

	//PAUSE MENU FUNCTIONS
	public GameObject PauseMenu;
	public GameObject PauseMenuSetup;

	/// <summary>
	/// Set true when a DarkShield run starts and false after its 16 s wait.
	/// </summary>
	public bool DarkShieldOn;
	/// <summary>
	/// True from the gravity change until the reset 10 s later in SlowingDownGravity.
	/// </summary>
	public bool SlowGravityOn;
	/// <summary>
	/// When set, Echolocating skips the effect it would spawn at the goal.
	/// </summary>
	public bool ignoreEcho;


	// Use this for initialization
	void Awake () 
	{
		// These are found in Awake, so they are set before Start and before any button press; the
		// ability coroutines spawn effects at their transforms.
		Player = GameObject.FindWithTag ("Player");
		Goal = GameObject.FindWithTag ("WarpPortal");
	
	}

	void Start()
	{
		PauseMenuSetup.SetActive (false);

		// ButtonMainMenu leaves the scale at 0, so resetting it here lets a scene loaded while
		// paused run again.
		Time.timeScale = 1;

		DarkShieldOn = false;
		SlowGravityOn = false;

		StoredEffect = null;
		// Each indicator starts hidden and empty; its ability coroutine fills and shows it.
		SlowGravityIndicator.GetComponent<Image> ().enabled = false;
		SlowGravityIndicator.GetComponent<Image> ().fillAmount = 0;

		ShockwaveIndicator.GetComponent<Image> ().enabled = false;
		ShockwaveIndicator.GetComponent<Image> ().fillAmount = 0;

		DarkShieldIndicator.GetComponent<Image> ().enabled = false;
		DarkShieldIndicator.GetComponent<Image> ().fillAmount = 0;

		LightBoostIndicator.GetComponent<Image> ().enabled = false;
		LightBoostIndicator.GetComponent<Image> ().fillAmount = 0;

		EcholocationIndicator.GetComponent<Image> ().enabled = false;
		EcholocationIndicator.GetComponent<Image> ().fillAmount = 0;
	}

	public void ButtonMainMenu()
	{
		// A time scale of 0 also halts WaitForSeconds and Invoke timers, so abilities already
		// running stay frozen while the menu is open.
		Time.timeScale = 0;
		PauseMenuSetup.SetActive (true);
	}

	public void isReturnToMainMenu()
	{
		SceneManager.LoadScene ("MainMenu");
	}

	public void ReturnToGame()
	{
		Time.timeScale = 1;
		PauseMenuSetup.SetActive (false);
	}


	public void ButtonSlowGravity()
	{
		// A new cast replaces one still running, so the earlier one cannot restore gravity early.
		StopCoroutine ("SlowingDownGravity");
		StartCoroutine ("SlowingDownGravity");
	}

	void SlowGravityProgressBar()
	{
		// This runs every 0.1 s. From a fill of 1, it takes 196 steps of 0.005 (about 19.6 s) to
		// reach 0.02, then it clears the bar and cancels its own repeat.
		if (SlowGravityIndicator.GetComponent<Image> ().fillAmount > 0.02)
			SlowGravityIndicator.GetComponent<Image> ().fillAmount -= 0.005f;
		else if (SlowGravityIndicator.GetComponent<Image> ().fillAmount <= 0.02) 
		{
			SlowGravityIndicator.GetComponent<Image> ().fillAmount = 0;
			SlowGravityIndicator.GetComponent<Image> ().enabled = false;
			CancelInvoke ("SlowGravityProgressBar");
		}
	}

	IEnumerator SlowingDownGravity()
	{
		// The first drain tick comes 0.1 s after the fill is set to 1 below.
		InvokeRepeating ("SlowGravityProgressBar", 0.1f, 0.1f);
		SlowGravityIndicator.GetComponent<Image> ().fillAmount = 1;
		SlowGravityIndicator.GetComponent<Image> ().enabled = true;

		// The change lasts 0.5 + 7.5 + 2 = 10 s before gravity is reset to (1, 0, 0); the sounds
		// mark the start, a heartbeat, and the reversal 2 s before the end.
		Physics.gravity = new Vector3 (0.05f, 0, 0);
		SlowGravityOn = true;
		//Particle Effect and Sound
		GetComponent<AudioSource> ().PlayOneShot (CastAbilityGravity);
		// Parenting the effect makes it follow the player; StoredEffect holds only the most recent
		// instance from any ability.
		StoredEffect = Instantiate (CastEffectGravityPrefab, Player.transform.position, Player.transform.rotation);
		StoredEffect.transform.parent = Player.transform;

		yield return new WaitForSeconds (0.5f);
		GetComponent<AudioSource> ().PlayOneShot (Heartbeat);

		yield return new WaitForSeconds (7.5f);
		GetComponent<AudioSource> ().PlayOneShot (CastAbilityGravityREVERSED);

		yield return new WaitForSeconds (2f);

		//Reset Gravity
		Physics.gravity = new Vector3 (1, 0, 0);
		SlowGravityOn = false;
	}

	//---------------------------------------------------------------


	public void ButtonShockwave()
	{
		StartCoroutine (Shockwave ());
	}

	void ShockwaveProgressBar()
	{
		// Steps of 0.003 every 0.1 s take about 327 ticks, roughly 33 s, to empty the bar.
		if (ShockwaveIndicator.GetComponent<Image> ().fillAmount > 0.02)
			ShockwaveIndicator.GetComponent<Image> ().fillAmount -= 0.003f;
		else if (ShockwaveIndicator.GetComponent<Image> ().fillAmount <= 0.02) 
		{
			ShockwaveIndicator.GetComponent<Image> ().fillAmount = 0;
			ShockwaveIndicator.GetComponent<Image> ().enabled = false;
			CancelInvoke ("ShockwaveProgressBar");
		}
	}

	IEnumerator Shockwave()
	{
		InvokeRepeating ("ShockwaveProgressBar", 0.1f, 0.1f);
		ShockwaveIndicator.GetComponent<Image> ().fillAmount = 1;
		ShockwaveIndicator.GetComponent<Image> ().enabled = true;

		//Sound and Particle Effect
		GetComponent<AudioSource> ().PlayOneShot (CastAbilityShockwave);
		StoredEffect = Instantiate (CastEffectShockwavePrefab, Player.transform.position, Player.transform.rotation);
		StoredEffect.transform.parent = Player.transform;
		// No state is changed after this wait.
		yield return new WaitForSeconds (1f);
	}

	//-----------------------------------------------------------------------

	public void ButtonDarkShield()
	{
		// A new cast replaces one still running, so the earlier one cannot end the shield early.
		StopCoroutine ("DarkShield");
		StartCoroutine ("DarkShield");
	}

	void DarkShieldProgressBar()
	{
		// Steps of 0.001 every 0.1 s take about 980 ticks, roughly 98 s, to empty the bar.
		if (DarkShieldIndicator.GetComponent<Image> ().fillAmount > 0.02)
			DarkShieldIndicator.GetComponent<Image> ().fillAmount -= 0.001f;
		else if (DarkShieldIndicator.GetComponent<Image> ().fillAmount <= 0.02) 
		{
			DarkShieldIndicator.GetComponent<Image> ().fillAmount = 0;
			DarkShieldIndicator.GetComponent<Image> ().enabled = false;
			CancelInvoke ("DarkShieldProgressBar");
		}
	}

	IEnumerator DarkShield()
	{
		InvokeRepeating ("DarkShieldProgressBar", 0.1f, 0.1f);
		DarkShieldIndicator.GetComponent<Image> ().fillAmount = 1;
		DarkShieldIndicator.GetComponent<Image> ().enabled = true;

		StoredEffect = Instantiate (CastEffectShieldPrefab, Player.transform.position, Player.transform.rotation);
		StoredEffect.transform.parent = Player.transform;


		//Invincbile
		DarkShieldOn = true;
		// The wait uses scaled time, so pausing extends how long the flag stays true.
		yield return new WaitForSeconds (16f);
		DarkShieldOn = false;
	}

	//-----------------------------------------------------------------------

	public void ButtonLightBoost()
	{
		StartCoroutine (LightBoost ());
	}

	void LightBoostProgressBar()
	{
		// Steps of 0.0014 empty the bar in about 700 ticks, roughly 70 s.
		if (LightBoostIndicator.GetComponent<Image> ().fillAmount > 0.02)
			LightBoostIndicator.GetComponent<Image> ().fillAmount -= 0.0014f;
		else if (LightBoostIndicator.GetComponent<Image> ().fillAmount <= 0.02) 
		{
			LightBoostIndicator.GetComponent<Image> ().fillAmount = 0;
			LightBoostIndicator.GetComponent<Image> ().enabled = false;
			CancelInvoke ("LightBoostProgressBar");
		}
	}

	IEnumerator LightBoost()
	{
		InvokeRepeating ("LightBoostProgressBar", 0.1f, 0.1f);
		LightBoostIndicator.GetComponent<Image> ().fillAmount = 1;
		LightBoostIndicator.GetComponent<Image> ().enabled = true;

		StoredEffect = Instantiate (CastEffectLightPrefab, Player.transform.position, Player.transform.rotation);
		StoredEffect.transform.parent = Player.transform;
		// Each cast adds 15 health, and no upper limit is applied here.
		Player.GetComponent<PlayerHealth> ().CurHealth += 15;

		yield return new WaitForSeconds (1f);
	}

	public void ButtonEcholocation()
	{
		StartCoroutine (Echolocating ());
	}

	void EcholocatingProgressBar()
	{
		// Steps of 0.0021 empty the bar in about 467 ticks, roughly 47 s.
		if (EcholocationIndicator.GetComponent<Image> ().fillAmount > 0.02)
			EcholocationIndicator.GetComponent<Image> ().fillAmount -= 0.0021f;
		else if (EcholocationIndicator.GetComponent<Image> ().fillAmount <= 0.02) 
		{
			EcholocationIndicator.GetComponent<Image> ().fillAmount = 0;
			EcholocationIndicator.GetComponent<Image> ().enabled = false;
			CancelInvoke ("EcholocatingProgressBar");
		}
	}

	IEnumerator Echolocating()
	{
		InvokeRepeating ("EcholocatingProgressBar", 0.1f, 0.1f);
		EcholocationIndicator.GetComponent<Image> ().fillAmount = 1;
		EcholocationIndicator.GetComponent<Image> ().enabled = true;

		StoredEffect = Instantiate (CastEffectEchoPlayerPrefab, Player.transform.position, Player.transform.rotation);
		StoredEffect.transform.parent = Player.transform;
		// After 4 s, a second effect is spawned at the goal's position without a parent, unless
		// ignoreEcho is set.
		yield return new WaitForSeconds (4f);

		if (!ignoreEcho)
			Instantiate (CastEffectEchoGoalPrefab, Goal.transform.position, Goal.transform.rotation);        
	}
}
