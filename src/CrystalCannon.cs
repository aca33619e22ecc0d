using UnityEngine;

/// <summary>
/// Crystal cannon: the player touching it while charged fires a beam at ObjectToBreak, which breaks
/// on the second hit. The charge then refills only while the player stays within ChargeDistance.
/// </summary>
public class CrystalCannon : MonoBehaviour {

	public GameObject Player;
	public GameObject ObjectToBreak;
	public float ObjectToBreakHealth;
	public GameObject CrystalBeamPrefab;
	public float Damage = 60;
	public float Charge;
	public float MaxCharge = 100;
	public float ChargeSpeed = 25;
	public float ChargeDistance = 3;

	void Start () {
		Player = GameObject.FindWithTag("Player");
		ObjectToBreakHealth = 100;
		Charge = MaxCharge;
	}

	void Update () {

		if(Charge < MaxCharge && Vector3.Distance(Player.transform.position, transform.position) < ChargeDistance){
			Charge += ChargeSpeed * Time.deltaTime;
			if(Charge > MaxCharge){
				Charge = MaxCharge;
			}
		}
	}

	void OnTriggerEnter (Collider hit) {

		if(hit.gameObject.tag == "Player" && Charge >= MaxCharge){
			GameObject Beam = Instantiate(CrystalBeamPrefab, transform.position, transform.rotation);
			Beam.transform.LookAt(ObjectToBreak.transform);

			ObjectToBreakHealth -= Damage;
			Charge = 0;

			if(ObjectToBreakHealth <= 0){
				Destroy(ObjectToBreak);
			}
		}
	}
}
