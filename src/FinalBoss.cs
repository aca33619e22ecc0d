/*
 * Runs a boss fight as a loop of coroutines. Start hides the beams and smoke, sets health to 90
 * and calls BeginAttack, and ChooseWeapon then waits two seconds and starts one of three attacks
 * at random. Each attack ends by starting ChooseWeapon again, either directly or through
 * Overrideing, so the loop goes on until the boss dies. FiredCount is the step counter that the
 * beam and lightning attacks count up and ChooseWeapon resets. Each object tagged CrystalBeam that
 * enters the trigger takes 11 health and causes a moan, eye swap and camera shake, until health
 * drops below zero and Winner stops every coroutine and passes the win to the level's game
 * controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class FinalBoss : MonoBehaviour {
	public GameObject AmbientAudio;
	public GameObject Boss;
	public int CurHealth,MaxHealth;
	public AudioClip[] BossMoans;
	public AudioClip BossMoanChoice;
	public int BossMoanIndex;
	public AudioClip BossDie;

	/// <summary>
	/// Each BeamN holds the LookAtTheTarget whose isBoss flag a shot toggles, and its BeamNRenderer
	/// holds the Renderer, Collider and AudioSource that the shot shows, enables and plays.
	/// </summary>
	public GameObject Beam1,Beam1Renderer,Beam2,Beam2Renderer,Beam3,Beam3Renderer,Beam4,Beam4Renderer,Beam5,Beam5Renderer;
	public GameObject[] DarknessSmoke;
	public GameObject Player;
	public GameObject GameController;
	public GameObject[] LightningPoints;
	public GameObject LightningUsed,LightningPointPrefab;
	public GameObject ThisPointPrefab;
	public GameObject AttackedPoint;
	public int LightningIndex;
	/// <summary>
	/// Every lightning object spawned by LightningStrikeTime is added here, so the end of that
	/// attack can destroy them together.
	/// </summary>
	public List<GameObject> LightningItemsToAdd;
	public int WeaponCounter;
	/// <summary>
	/// Counts steps of the current attack: ChooseWeapon sets it to 0, the beam attack stops after 6
	/// and the lightning attack after 12.
	/// </summary>
	public int FiredCount;
	public GameObject EyeRotator,WhiteEyes,WideEyes;
	public bool isDead;
	// Use this for initialization

	void Start () {
		EyeRotator.GetComponent<LookAtTheTarget> ().enabled = false;
		WhiteEyes.SetActive (true);
		WideEyes.SetActive (false);
		Player =  GameObject.FindWithTag ("Player");
		GameController = GameObject.FindWithTag ("GameController");
		// Beams start hidden and without collision, so they neither show nor hit anything until a
		// FireBeamWeapon coroutine turns them on.
		Beam1Renderer.GetComponent<Renderer>().enabled = false;
		Beam1Renderer.GetComponent<Collider>().enabled = false;
		Beam2Renderer.GetComponent<Renderer>().enabled = false;
		Beam2Renderer.GetComponent<Collider>().enabled = false;
		Beam3Renderer.GetComponent<Renderer>().enabled = false;
		Beam3Renderer.GetComponent<Collider>().enabled = false;
		Beam4Renderer.GetComponent<Renderer>().enabled = false;
		Beam4Renderer.GetComponent<Collider>().enabled = false;
		Beam5Renderer.GetComponent<Renderer>().enabled = false;
		Beam5Renderer.GetComponent<Collider>().enabled = false;
		gameObject.GetComponent<AudioSource> ().pitch = 1f;
		foreach (GameObject Smoke in DarknessSmoke) {
			Smoke.SetActive (false);
		}
		foreach (GameObject Points in LightningPoints) {
		}
		isDead = false;
		CurHealth = 90;
		FiredCount = 0;
		BeginAttack ();
	}

	void Update () {		
		// MaxHealth is overwritten with CurHealth in every Update, so after a frame both hold the
		// same value.
		MaxHealth = CurHealth;
	}

	public void BeginAttack () {
		gameObject.GetComponent<AudioSource> ().pitch = 1f;
		StartCoroutine (ChooseWeapon ());
	}

	IEnumerator ChooseWeapon () {
		if (isDead == false) {
			FiredCount = 0;
			yield return new WaitForSeconds (2.0f);
			// The int overload of Random.Range excludes its upper bound, so this picks 1, 2 or 3,
			// one value per attack.
			int ChooseAWeapon = Random.Range (1, 4);


			if (ChooseAWeapon == 1) {
				StartCoroutine (BeamWeaponUsed ());
			} 
			if (ChooseAWeapon == 2) {
				StartCoroutine (DarknessSmokeUsed ());
			} 
			if (ChooseAWeapon == 3) {
				StartCoroutine (LightningStrikeTime ());
			} 
		}
	}

	/// <summary>
	/// A shot lasts 2.5 seconds in five 0.5 second steps: isBoss is cleared, the beam shows,
	/// collides and plays its sound for 0.5 seconds, then it is hidden and isBoss is set back;
	/// FireBeamWeapon2 to 5 do the same on their own beam.
	/// </summary>
	IEnumerator FireBeamWeapon1() {
		yield return new WaitForSeconds (0.5f);
		Beam1.GetComponent<LookAtTheTarget> ().isBoss = false;
		yield return new WaitForSeconds (0.5f);
		Beam1Renderer.GetComponent<Renderer>().enabled = true;
		Beam1Renderer.GetComponent<Collider>().enabled = true;
		Beam1Renderer.GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);
		Beam1Renderer.GetComponent<Renderer>().enabled = false;
		Beam1Renderer.GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds (0.5f);
		Beam1.GetComponent<LookAtTheTarget> ().isBoss = true;
		yield return new WaitForSeconds (0.5f);
	}
	IEnumerator FireBeamWeapon2() {
		yield return new WaitForSeconds (0.5f);
		Beam2.GetComponent<LookAtTheTarget> ().isBoss = false;
		yield return new WaitForSeconds (0.5f);
		Beam2Renderer.GetComponent<Renderer>().enabled = true;
		Beam2Renderer.GetComponent<Collider>().enabled = true;
		Beam2Renderer.GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);
		Beam2Renderer.GetComponent<Renderer>().enabled = false;
		Beam2Renderer.GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds (0.5f);
		Beam2.GetComponent<LookAtTheTarget> ().isBoss = true;
		yield return new WaitForSeconds (0.5f);
	}
	IEnumerator FireBeamWeapon3() {
		yield return new WaitForSeconds (0.5f);
		Beam3.GetComponent<LookAtTheTarget> ().isBoss = false;
		yield return new WaitForSeconds (0.5f);
		Beam3Renderer.GetComponent<Renderer>().enabled = true;
		Beam3Renderer.GetComponent<Collider>().enabled = true;
		Beam3Renderer.GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);
		Beam3Renderer.GetComponent<Renderer>().enabled = false;
		Beam3Renderer.GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds (0.5f);
		Beam3.GetComponent<LookAtTheTarget> ().isBoss = true;
		yield return new WaitForSeconds (0.5f);
	}
	IEnumerator FireBeamWeapon4() {
		yield return new WaitForSeconds (0.5f);
		Beam4.GetComponent<LookAtTheTarget> ().isBoss = false;
		yield return new WaitForSeconds (0.5f);
		Beam4Renderer.GetComponent<Renderer>().enabled = true;
		Beam4Renderer.GetComponent<Collider>().enabled = true;
		Beam4Renderer.GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);
		Beam4Renderer.GetComponent<Renderer>().enabled = false;
		Beam4Renderer.GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds (0.5f);
		Beam4.GetComponent<LookAtTheTarget> ().isBoss = true;
		yield return new WaitForSeconds (0.5f);
	}
	IEnumerator FireBeamWeapon5() {
		yield return new WaitForSeconds (0.5f);
		Beam5.GetComponent<LookAtTheTarget> ().isBoss = false;
		yield return new WaitForSeconds (0.5f);
		Beam5Renderer.GetComponent<Renderer>().enabled = true;
		Beam5Renderer.GetComponent<Collider>().enabled = true;
		Beam5Renderer.GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);
		Beam5Renderer.GetComponent<Renderer>().enabled = false;
		Beam5Renderer.GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds (0.5f);
		Beam5.GetComponent<LookAtTheTarget> ().isBoss = true;
		yield return new WaitForSeconds (0.5f);	
	}

	/// <summary>
	/// Fires one random beam every 1.3 seconds by restarting itself. ChooseWeapon has set
	/// FiredCount to 0, so these calls raise it to 1 through 6, and after the sixth shot it is
	/// above 5 and control returns to ChooseWeapon. Because each shot lasts 2.5 seconds, up to two
	/// shots can be running at once.
	/// </summary>
	IEnumerator BeamWeaponUsed () {
		yield return new WaitForSeconds(1.3f);
		if (FiredCount <= 6) {		
			FiredCount ++;
			// The upper bound is excluded, so this picks 1 to 5, one per beam.
			WeaponCounter = Random.Range (1, 6);
			if (WeaponCounter == 1) {
				StartCoroutine (FireBeamWeapon1 () );
			}  
			if (WeaponCounter == 2) {
				StartCoroutine (FireBeamWeapon2 () );
			}
			if (WeaponCounter == 3) {
				StartCoroutine (FireBeamWeapon3 () );
			}
			if (WeaponCounter == 4) {
				StartCoroutine (FireBeamWeapon4 () );
			}
			if (WeaponCounter == 5) {
				StartCoroutine (FireBeamWeapon5 () );
			}
			if (FiredCount <= 5) {
				StartCoroutine (BeamWeaponUsed () );
			}
			if (FiredCount > 5) {
				StartCoroutine(ChooseWeapon());
			}
		}
	}

	IEnumerator DarknessSmokeUsed () {
		// The smoke appears after 3 seconds and stays for 9, so this attack takes 12 seconds
		// before ChooseWeapon is called.
		yield return new WaitForSeconds (3f);
		foreach (GameObject Smoke in DarknessSmoke) {
			Smoke.SetActive (true);
		}
		yield return new WaitForSeconds (9f);		
		foreach (GameObject Smoke in DarknessSmoke) {
			Smoke.SetActive (false);
		}
		StartCoroutine (ChooseWeapon ());		
	}

	IEnumerator LightningStrikeTime () {
		// Spawns one lightning object per call, 1.2 to 1.5 seconds apart, by restarting itself.
		// The call that raises FiredCount to 12 skips the restart and reaches the separate check
		// below in the same run, which destroys the spawned objects and hands over to Overrideing.
		if (FiredCount < 12) {
			FiredCount ++;
			yield return new WaitForSeconds (Random.Range (1.2f, 1.5f));
			// LightningPoints needs at least one entry, because with none the index 0 would be out
			// of range.
			LightningIndex = Random.Range (0, LightningPoints.Length);
			LightningUsed = LightningPoints [LightningIndex];
			ThisPointPrefab = Instantiate (LightningPointPrefab, LightningUsed.transform.position, LightningUsed.transform.rotation);
			ThisPointPrefab.GetComponent<LightningSelect> ().isScaler = true;
			// With integer arguments the upper bound is excluded, so this value is 5.
			ThisPointPrefab.GetComponent<LightningSelect> ().ScaleMultiplier = (Random.Range (5, 6));
			// This changes the boss's own AudioSource pitch. BeginAttack and Start set it back to
			// 1, but ChooseWeapon does not.
			gameObject.GetComponent<AudioSource>().pitch = (Random.Range (0.9f, 1.2f));
			LightningItemsToAdd.Add(ThisPointPrefab);
			if (FiredCount < 12) {
				StartCoroutine (LightningStrikeTime());
			}
		} if (FiredCount >= 12) {
			foreach (GameObject Lightning in LightningItemsToAdd) {
				Destroy (Lightning);
			}
			Overrideing();
		}
	} 

	void Overrideing () {
		// This stops every coroutine on this object, including a running ShockBoss, before a fresh
		// ChooseWeapon starts, so the eyes and the shake are set back here in its place.
		StopAllCoroutines ();
		WhiteEyes.SetActive (true);
		WideEyes.SetActive (false);
		GetComponent<CameraShake> ().enabled = false;
		StartCoroutine(ChooseWeapon());
	}

	void Winner () {
		AmbientAudio.GetComponent<AudioSource>().PlayOneShot(BossDie);
		// StopAllCoroutines ends the attack loop and any running ShockBoss before the death
		// sequence starts.
		StopAllCoroutines ();
		StartCoroutine (WinningPlayer ());
	}

	/// <summary>
	/// StartCoroutine runs this up to its first yield at once, so isDead is already true when
	/// Winner returns and OnTriggerEnter ignores later beams. The game controller is told 0.1
	/// seconds later, and the wide eyes and camera shake stay on.
	/// </summary>
	IEnumerator WinningPlayer () {
		WhiteEyes.SetActive (false);
		WideEyes.SetActive (true);
		GetComponent<CameraShake> ().enabled = true;
		Player.GetComponent<PlayerHealth>().CurHealth = 100;
		isDead = true;
		CurHealth = 0;
		yield return new WaitForSeconds (0.1f);
		GameController.GetComponent<GameScriptLevel10> ().WinningPlayer();
	}

	IEnumerator ShockBoss () {
		// BossMoans needs at least one clip, since the index is drawn from 0 up to but not
		// including its length.
		BossMoanIndex = Random.Range(0, BossMoans.Length);
		BossMoanChoice = BossMoans [BossMoanIndex];
		AmbientAudio.GetComponent<AudioSource> ().PlayOneShot (BossMoanChoice);
		WhiteEyes.SetActive (false);
		WideEyes.SetActive (true);
		GetComponent<CameraShake> ().enabled = true;
		yield return new WaitForSeconds (2f);
		WhiteEyes.SetActive (true);
		WideEyes.SetActive (false);
		GetComponent<CameraShake> ().enabled = false;
	}

	void OnTriggerEnter (Collider hit) 
	{
		// Once dead, further beams are ignored, so Winner runs only once.
		if (hit.gameObject.tag == "CrystalBeam" && !isDead) {
			// From 90, eight hits leave 2 and the ninth gives -9, which calls Winner. A result of
			// exactly 0 would start neither branch.
			CurHealth = CurHealth - 11;
			if (CurHealth > 0) {
				StartCoroutine (ShockBoss ());
			}
			if (CurHealth < 0) {
				Winner ();
			}
		}
	}
}
