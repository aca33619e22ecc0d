/*
 * Drains the player's health over time and draws it as a vertical bar. When health reaches zero,
 * it fades to black and either respawns the player at CheckpointUsed or shows a game-over screen.
 * Start launches a repeating drain and two self-restarting coroutines that poll health. Update
 * reacts to RestorePoint by driving the FadeInAndOut component on CanvasUsed, and it acts only
 * once the Fader image is almost opaque.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour {


	public float MaxHealth = 100f;
	/// <summary>
	/// Health lost per DecreaseHealth tick. At the default 0.1 every 0.2 seconds, full health of
	/// 100 lasts 200 seconds.
	/// </summary>
	public float CurHealthLossRate = 0.1f;
    public float CurHealth;
	public GameObject HealthBar;
	public GameObject Player;
	public GameObject PlayerBody;
	public GameObject Eyelashes;
	public GameObject CheckpointUsed;
	public Canvas CanvasUsed;
	public GameObject RespawnEffectPrefab;

	public Image Fader;
	public bool HealthIsZero;
	public bool RestorePoint;
	public bool FreezeMovement;
	public GameObject GameOverImage;
	/// <summary>
	/// Keeps Update from starting GameOverScreen again on later frames while the fader stays black.
	/// </summary>
	public bool GameOverNow;
	public Text Quote;
	public Text QuoteBy;

	// Use this for initialization
	void Start () {
		Player = gameObject;
		PlayerBody = GameObject.FindWithTag("PlayerBody");
		Eyelashes = GameObject.FindWithTag("Eyelashes");
		CheckpointUsed = null;

		GameOverImage.SetActive (false);
		PlayerBody.GetComponent<Renderer> ().enabled = true;
		Eyelashes.GetComponent<Renderer> ().enabled = true;


		HealthIsZero = false;
		RestorePoint = false;
		FreezeMovement = false;
		GameOverNow = false;

		CanvasUsed.GetComponent<FadeInAndOut> ().fadeSpeed = 0.5f;



		CurHealth = MaxHealth;
		RepeatHealthInvoke ();
		StartCoroutine (ConstantHealthCheck ());
	}



	void Update ()
	{
		// While a restore is pending, each frame forces the fade toward black at speed 2; nothing
		// else happens until the Fader alpha reaches 0.95.
		if (RestorePoint == true) {
			CanvasUsed.GetComponent<FadeInAndOut> ().fadeSpeed = 2f;
			CanvasUsed.GetComponent<FadeInAndOut> ().FadeIntoGame = false;
			CanvasUsed.GetComponent<FadeInAndOut> ().FadeIntoBlack = true;

			if (Fader.color.a >= 0.95f) {
				if (CheckpointUsed == null && GameOverNow == false) {

					StartCoroutine (GameOverScreen ());
				}
				else if (CheckpointUsed != null ) {

					// Clearing RestorePoint makes the respawn run once. The renderers stay hidden
					// until RerenderPlayer shows them again.
					RestorePoint = false;

					PlayerBody.GetComponent<Renderer> ().enabled = false;
					Eyelashes.GetComponent<Renderer> ().enabled = false;
					StartCoroutine (RerenderPlayer ());
					Player.transform.position = CheckpointUsed.transform.position;
					CurHealth = 100;
					CanvasUsed.GetComponent<FadeInAndOut> ().FadeIntoGame = true;
					CanvasUsed.GetComponent<FadeInAndOut> ().FadeIntoBlack = false;
				}
			} 

		}
	}

	/// <summary>
	/// Restarts itself as a new coroutine every 0.1 seconds, so the health bar is redrawn ten times
	/// a second for the object's lifetime.
	/// </summary>
	IEnumerator ConstantHealthCheck ()
	{
		MonitorHealth ();
		yield return new WaitForSeconds (0.1f);
		StartCoroutine (ConstantHealthCheck ());
	}

	public void RepeatHealthInvoke () {
		InvokeRepeating ("DecreaseHealth", 0.2f, 0.2f);
		StartCoroutine (CheckHealthOverall ());
	}

	IEnumerator CheckHealthOverall ()
	{
		if (CurHealth < 0) {
			CurHealth = 0f;
			HealthIsZero = true;
			RestorePoint = true;
			FreezeMovement = true;

			if (HealthIsZero == true)
				StartCoroutine (RestoreOrDie ());

		}

		else {
			yield return new WaitForSeconds (0.5f);
			StartCoroutine (CheckHealthOverall ());
		}
	}

		

	/// <summary>
	/// Runs every 0.2 seconds, capping health at 100 and subtracting the loss rate while it is
	/// positive. Example: at 0.05 with rate 0.1 the step gives -0.05, which becomes 0 and starts
	/// the restore. At exactly 0 neither branch runs again, so this fires once per death.
	/// </summary>
	void DecreaseHealth ()
	{
		if (CurHealth > 100) {
			CurHealth = 100;
		}
		if (CurHealth > 0) {
			CurHealth -= CurHealthLossRate;
		}
		if (CurHealth < 0) {
		CurHealth = 0;
			HealthIsZero = true;
			RestorePoint = true;
			FreezeMovement = true;
			if (HealthIsZero == true)
				StartCoroutine (RestoreOrDie ());
			
		}
		MonitorHealth ();
	}

	void MonitorHealth ()
	{
		if (CurHealth > 100) {
			CurHealth = 100;
		}

		// Example: 25 of 100 health gives a ratio of 0.25, so the bar's y scale becomes 0.25 while
		// x and z are kept.
		float curHealthRatio = CurHealth / MaxHealth;
		SetHealthBar (curHealthRatio);
	}

	public void SetHealthBar (float myHealth)
	{
		HealthBar.transform.localScale = new Vector3 (HealthBar.transform.localScale.x, myHealth, HealthBar.transform.localScale.z);
	}

	IEnumerator RestoreOrDie ()
	{
		HealthIsZero = false;

		yield return new WaitForSeconds (6);
		CanvasUsed.GetComponent<FadeInAndOut> ().fadeSpeed = 0.5f;
	}

	/// <summary>
	/// Respawn timing: 1 second hidden, then the effect spawns at the new position. The body shows
	/// 0.5 seconds later, and movement is released 1 second after that, 2.5 seconds in total.
	/// </summary>
	IEnumerator RerenderPlayer ()
	{
		yield return new WaitForSeconds (1);
		Instantiate (RespawnEffectPrefab, Player.transform.position, Player.transform.rotation);
		yield return new WaitForSeconds (0.5f);
		PlayerBody.GetComponent<Renderer> ().enabled = true;
		Eyelashes.GetComponent<Renderer> ().enabled = true;
		yield return new WaitForSeconds (1);
		FreezeMovement = false;
	}

	IEnumerator GameOverScreen ()
	{
		GameOverNow = true;
		GameOverImage.SetActive (true);
		PickingAQuote ();
		yield return new WaitForSeconds (7);
		SceneManager.LoadScene ("MainMenu");
	}

	void PickingAQuote ()
	{
		int RandomizedQuote;
		// The int overload of Random.Range excludes its upper bound, so this picks 1 to 4 and one
		// of the four quotes is always set.
		RandomizedQuote = Random.Range (1, 5);
		if (RandomizedQuote == 1) {
			Quote.text = "“When you light a candle, you also cast a shadow.”";
			QuoteBy.text = "― Ursula K. Le Guin";
		}

		if (RandomizedQuote == 2) {
			Quote.text = "“Long is the way and hard, that out of Hell leads up to light.”";
			QuoteBy.text = "― John Milton";
		}

		if (RandomizedQuote == 3) {
			Quote.text = "“Darkness cannot drive out darkness, only light can do that.”";
			QuoteBy.text = "― Martin Luther King";
		}

		if (RandomizedQuote == 4) {
			Quote.text = "“Back to your cage.”";
			QuoteBy.text = "― The Darkness";
		}
	}


}
