/*
 * Turns a trigger volume into a one-shot story cue. When a collider with the right tag enters, it
 * calls a scripted event method on a controller object and then switches its own collider off.
 * Which event fires is chosen in the Inspector by setting one of the public bools. Each bool is
 * tied to one method on one per-level script, GameScriptLevelDEMO or GameScriptLevel1 through
 * GameScriptLevel10, and that script must be attached to GameController. Start arms the collider
 * and OnTriggerEnter checks every flag in turn; once the collider is off, it sends no further
 * enter events.
 */
using UnityEngine;

public class LevelTriggers : MonoBehaviour {
	/// <summary>
	/// Object that must carry the level script matching whichever flags are set. GetComponent is
	/// looked up on every hit, so if that script is absent the lookup yields null and the method
	/// call throws instead of firing the cue.
	/// </summary>
	public GameObject GameController;
	/// <summary>
	/// Demo flags, each routed to a method on GameScriptLevelDEMO. Nothing stops several flags
	/// being set on one trigger; OnTriggerEnter shows what then happens.
	/// </summary>
	public bool DemoDarknessStill;
	public bool DemoCrystalChamber;
	public bool DemoDarkPath;
	public bool DemoTheLight;
	public bool DemoDarknessMove;
	public bool DemoAlmostThere;
	public bool DemoSPECIALGravity;
	public bool DemoCheckpointSeen;

	/// <summary>
	/// Level 1 flags, routed to GameScriptLevel1. WellDone has no L1 prefix, yet it belongs to this
	/// group and calls L1WellDone.
	/// </summary>
	public bool L1DarknessStill;
	public bool WellDone;
	public bool L1CrystalChamber;
	public bool L1DarkPath;
	public bool L1TheLight;
	public bool L1DarknessMove;
	public bool L1AlmostThere;
	public bool L1SPECIALGravity;
	public bool L1CheckpointSeen;

	/// <summary>
	/// Level 2 flags for GameScriptLevel2. Several map to methods with other names, such as
	/// L2NPCHelp to L2NPCWillHelp, L2FlipSwitches to L2FlipSwitchTask and L2MissionComplete to
	/// L2TaskComplete, so search by the call rather than by the flag name.
	/// </summary>
	public bool L2NPCNoHelp;
	public bool L2NPCHelp;
	public bool L2FlipSwitches;
	public bool L2MissionComplete;
	public bool L2YourCell;
	public bool L2Evolve;
	public bool L2NowIsConvinced;

	/// <summary>
	/// Level 3 flags for GameScriptLevel3. L3NPCInTrappedCave calls L3NPCInCave, L3NPCUnderRocks
	/// calls L3UnderRocks and L3NPCHelp calls L3NPCCallForHelp.
	/// </summary>
	public bool L3ACaveIn;
	public bool L3NPCInTrappedCave;
	public bool L3NPCUnderRocks;
	public bool L3NPCHelp;

	/// <summary>
	/// Level 4 flags for GameScriptLevel4. L4SecretTask calls L4SecretDoorTask and L4SecretFound
	/// calls L4SecretDoorOpening.
	/// </summary>
	public bool L4CrystalSpark;
	public bool L4DeepDarkness;
	public bool L4NPCDontDisturbMe;
	public bool L4SecretTask;
	public bool L4SecretFound;
	public bool L4NPCLetsGo;

	/// <summary>
	/// Level 5 flags for GameScriptLevel5. L5NPCFoundTalk is the only flag in the class that
	/// answers to a collider tagged ShockCollider instead of Player.
	/// </summary>
	public bool L5ThisLooksBad;
	public bool L5HereLies;
	public bool L5NPCFoundAlive;
	public bool L5NPCFoundTalk;
	public bool L5NPCBurySpot;
	public bool L5NPCTell;
	public bool L5NPCThankYou;
	public bool L5SoManyBodies;
	public bool L5WhereDidTheBodies;
	public bool L5OhMy;

	/// <summary>
	/// Level 6 flags, routed to GameScriptLevel6.
	/// </summary>
	public bool L6NPCFound;
	public bool L6CrystalCannon;
	public bool L6DarkBeam;

	/// <summary>
	/// Level 7's only flag, routed to GameScriptLevel7.
	/// </summary>
	public bool L7SourcesOfLight;

	/// <summary>
	/// Level 8 flags for GameScriptLevel8, each calling the method of the same name.
	/// </summary>
	public bool L8RandomNPCFound;
	public bool L8TryToRemember;
	public bool L8TunnelsAreSmall;
	public bool L8Supplies;
	public bool L8FoundPeople;

	/// <summary>
	/// Level 9 flags for GameScriptLevel9. L9CrusherTime and L9CrusherTime2 are separate flags
	/// calling separate methods, so they can sit on different volumes.
	/// </summary>
	public bool L9RandomNPCFound;
	public bool L9CrusherTime;
	public bool L9CrusherTime2;
	public bool L9ProcessorHelp;
	public bool L9ShockerHelp;
	public bool L9ShockerExplained;
	public bool L9SwitchesExplained;
		
	/// <summary>
	/// Level 10's only flag, routed to GameScriptLevel10.
	/// </summary>
	public bool L10OpeningDoors;

	/// <summary>
	/// Arms the trigger when the component starts, so a volume saved with its collider disabled
	/// still fires once. Start runs only once per component, so re-enabling the object later does
	/// not re-arm a trigger that has already fired.
	/// </summary>
	void Start() {
     	GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// Checks every flag in source order with no early return. If several flags are set and the tag
    /// matches, all their methods run in that order within this one call, because turning the
    /// collider off in the first block does not skip the later ones. A collider with any other tag
    /// does nothing and leaves the trigger armed. Example: with L2Evolve set, an object tagged
    /// otherwise is ignored; then the player entering calls L2Evolve once and disables the
    /// collider.
    /// </summary>
    void OnTriggerEnter (Collider hit) {
		
		//Demo Stuff 
		if(hit.gameObject.tag == "Player" && DemoDarknessStill) {
			// Fetches the demo script from GameController at the moment of the hit. Every block
			// below repeats this pattern with its own level script.
			GameController.GetComponent<GameScriptLevelDEMO>().DemoDarkness();
			// Disabling the collider after the call is what makes each cue fire once. If the
			// called method threw, this line would not run and the trigger would stay armed.
			GetComponent<Collider>().enabled = false;
		}

		if(hit.gameObject.tag == "Player" && DemoCrystalChamber) {
			GameController.GetComponent<GameScriptLevelDEMO>().DemoCrystalChamber();
			GetComponent<Collider>().enabled = false;
		}			

		if(hit.gameObject.tag == "Player" && DemoDarkPath) {
			GameController.GetComponent<GameScriptLevelDEMO>().DemoDarkPath();
			GetComponent<Collider>().enabled = false;
		}	

		if(hit.gameObject.tag == "Player" && DemoTheLight) {
			GameController.GetComponent<GameScriptLevelDEMO>().DemoTheLight();
			GetComponent<Collider>().enabled = false;
		}		
	
		if(hit.gameObject.tag == "Player" && DemoDarknessMove) {
			GameController.GetComponent<GameScriptLevelDEMO>().DemoDarknessMove();
			GetComponent<Collider>().enabled = false;
		}

		if(hit.gameObject.tag == "Player" && DemoAlmostThere) {
			GameController.GetComponent<GameScriptLevelDEMO>().DemoAlmostThere();
			GetComponent<Collider>().enabled = false;
		}

		if(hit.gameObject.tag == "Player" && DemoSPECIALGravity) {
			GameController.GetComponent<GameScriptLevelDEMO>().DemoSpecialGravity();
			GetComponent<Collider>().enabled = false;
		}	

		if(hit.gameObject.tag == "Player" && DemoCheckpointSeen) {
			GameController.GetComponent<GameScriptLevelDEMO>().DemoCheckPoint();
			GetComponent<Collider>().enabled = false;
		}			
		//End Demo
		
		if(hit.gameObject.tag == "Player" && L1DarknessStill) {
			// Level 1 blocks mirror the demo ones but target GameScriptLevel1. Demo and level 1
			// flags can be combined on one trigger only if GameController carries both scripts.
			GameController.GetComponent<GameScriptLevel1>().L1Darkness();
			GetComponent<Collider>().enabled = false;
		}

		if(hit.gameObject.tag == "Player" && WellDone) {
			GameController.GetComponent<GameScriptLevel1>().L1WellDone();
			GetComponent<Collider>().enabled = false;
		}

		if(hit.gameObject.tag == "Player" && L1CrystalChamber) {
			GameController.GetComponent<GameScriptLevel1>().L1CrystalChamber();
			GetComponent<Collider>().enabled = false;
		}			
		
		if(hit.gameObject.tag == "Player" && L1DarkPath) {
			GameController.GetComponent<GameScriptLevel1>().L1DarkPath();
			GetComponent<Collider>().enabled = false;
		}	
		
		if(hit.gameObject.tag == "Player" && L1TheLight) {
			GameController.GetComponent<GameScriptLevel1>().L1TheLight();
			GetComponent<Collider>().enabled = false;
		}		
		
		if(hit.gameObject.tag == "Player" && L1DarknessMove) {
			GameController.GetComponent<GameScriptLevel1>().L1DarknessMove();
			GetComponent<Collider>().enabled = false;
		}
		
		if(hit.gameObject.tag == "Player" && L1AlmostThere) {
			GameController.GetComponent<GameScriptLevel1>().L1AlmostThere();
			GetComponent<Collider>().enabled = false;
		}
		
		if(hit.gameObject.tag == "Player" && L1SPECIALGravity) {
			GameController.GetComponent<GameScriptLevel1>().L1SpecialGravity();
			GetComponent<Collider>().enabled = false;
		}	
		
		if(hit.gameObject.tag == "Player" && L1CheckpointSeen) {
			GameController.GetComponent<GameScriptLevel1>().L1CheckPoint();
			GetComponent<Collider>().enabled = false;
		}	

		//Level 2
		if(hit.gameObject.tag == "Player" && L2NPCNoHelp) {
			GameController.GetComponent<GameScriptLevel2>().L2NPCNoHelp();
			GetComponent<Collider>().enabled = false;
		}

		if(hit.gameObject.tag == "Player" && L2NPCHelp) {
			GameController.GetComponent<GameScriptLevel2>().L2NPCWillHelp();
			GetComponent<Collider>().enabled = false;
		}

		if(hit.gameObject.tag == "Player" && L2FlipSwitches) {
			GameController.GetComponent<GameScriptLevel2>().L2FlipSwitchTask();
			GetComponent<Collider>().enabled = false;
		}	
		
		if(hit.gameObject.tag == "Player" && L2MissionComplete) {
			GameController.GetComponent<GameScriptLevel2>().L2TaskComplete();
			GetComponent<Collider>().enabled = false;
		}	
		
		if(hit.gameObject.tag == "Player" && L2YourCell) {
			GameController.GetComponent<GameScriptLevel2>().L2YourCell();
			GetComponent<Collider>().enabled = false;
		}		
		
		if(hit.gameObject.tag == "Player" && L2Evolve) {
			GameController.GetComponent<GameScriptLevel2>().L2Evolve();
			GetComponent<Collider>().enabled = false;
		}
		
		if(hit.gameObject.tag == "Player" && L2NowIsConvinced) {
			GameController.GetComponent<GameScriptLevel2>().L2NowConvinced();
			GetComponent<Collider>().enabled = false;
		}
		
		//Level 3
		
		if(hit.gameObject.tag == "Player" && L3ACaveIn) {
			GameController.GetComponent<GameScriptLevel3>().L3ACaveIn();
			GetComponent<Collider>().enabled = false;
		}
		
		if(hit.gameObject.tag == "Player" && L3NPCInTrappedCave) {
			GameController.GetComponent<GameScriptLevel3>().L3NPCInCave();
			GetComponent<Collider>().enabled = false;
		}
		
		if(hit.gameObject.tag == "Player" && L3NPCUnderRocks) {
			GameController.GetComponent<GameScriptLevel3>().L3UnderRocks();
			GetComponent<Collider>().enabled = false;
		}	
		
		if(hit.gameObject.tag == "Player" && L3NPCHelp) {
			GameController.GetComponent<GameScriptLevel3>().L3NPCCallForHelp();
			GetComponent<Collider>().enabled = false;
		}	

		//Level 4
		
		if(hit.gameObject.tag == "Player" && L4CrystalSpark) {
			GameController.GetComponent<GameScriptLevel4>().L4CrystalSparks();
			GetComponent<Collider>().enabled = false;
		}
		
		if(hit.gameObject.tag == "Player" && L4DeepDarkness) {
			GameController.GetComponent<GameScriptLevel4>().L4DeepDarkness();
			GetComponent<Collider>().enabled = false;
		}	
		
		if(hit.gameObject.tag == "Player" && L4NPCDontDisturbMe) {
			GameController.GetComponent<GameScriptLevel4>().L4NPCDontDisturbMe();
			GetComponent<Collider>().enabled = false;
		}	

		if(hit.gameObject.tag == "Player" && L4SecretTask) {
			GameController.GetComponent<GameScriptLevel4>().L4SecretDoorTask();
			GetComponent<Collider>().enabled = false;
		}

		if(hit.gameObject.tag == "Player" && L4SecretFound) {
			GameController.GetComponent<GameScriptLevel4>().L4SecretDoorOpening();
			GetComponent<Collider>().enabled = false;
		}	

		if(hit.gameObject.tag == "Player" && L4NPCLetsGo) {
			GameController.GetComponent<GameScriptLevel4>().L4NPCLetsGo();
			GetComponent<Collider>().enabled = false;
		}

		//Level 5

		if(hit.gameObject.tag == "Player" && L5ThisLooksBad) {
			GameController.GetComponent<GameScriptLevel5>().L5ThisLooksBad();
			GetComponent<Collider>().enabled = false;
		}			
		
		if(hit.gameObject.tag == "Player" && L5NPCFoundAlive) {
			GameController.GetComponent<GameScriptLevel5>().L5NPCFoundAlive();
			GetComponent<Collider>().enabled = false;
		}	
		
		// Only this block compares against ShockCollider, so the player walking in does not fire
		// it. A Player entering first leaves the trigger armed for a ShockCollider-tagged object.
		if(hit.gameObject.tag == "ShockCollider" && L5NPCFoundTalk) {
			GameController.GetComponent<GameScriptLevel5>().L5NPCFoundTalk();
			GetComponent<Collider>().enabled = false;
		}		
		
		if(hit.gameObject.tag == "Player" && L5NPCBurySpot) {
			GameController.GetComponent<GameScriptLevel5>().L5NPCBurySpot();
			GetComponent<Collider>().enabled = false;
		}		
		
		if(hit.gameObject.tag == "Player" && L5NPCTell) {
			GameController.GetComponent<GameScriptLevel5>().L5NPCTell();
			GetComponent<Collider>().enabled = false;
		}		
		
		if(hit.gameObject.tag == "Player" && L5NPCThankYou) {
			GameController.GetComponent<GameScriptLevel5>().L5NPCThankYou();
			GetComponent<Collider>().enabled = false;
		}		
		
		// L5HereLies is checked after the NPC cues even though it is declared earlier. The order
		// of these checks, not declaration order, decides the call sequence when flags are
		// combined.
		if(hit.gameObject.tag == "Player" && L5HereLies) {
			GameController.GetComponent<GameScriptLevel5>().L5HereLies();
			GetComponent<Collider>().enabled = false;
		}			
		
		if(hit.gameObject.tag == "Player" && L5SoManyBodies) {
			GameController.GetComponent<GameScriptLevel5>().L5SoManyBodies();
			GetComponent<Collider>().enabled = false;
		}	
		
		if(hit.gameObject.tag == "Player" && L5WhereDidTheBodies) {
			GameController.GetComponent<GameScriptLevel5>().L5WhereDidTheBodies();
			GetComponent<Collider>().enabled = false;
		}	
		
		if(hit.gameObject.tag == "Player" && L5OhMy) {
			GameController.GetComponent<GameScriptLevel5>().L5OhMy();
			GetComponent<Collider>().enabled = false;
		}		
	
		//Level 6
		
		if(hit.gameObject.tag == "Player" && L6NPCFound) {
			GameController.GetComponent<GameScriptLevel6>().L6NPCFound();
			GetComponent<Collider>().enabled = false;
		}			
		
		if(hit.gameObject.tag == "Player" && L6CrystalCannon) {
			GameController.GetComponent<GameScriptLevel6>().L6CrystalCannon();
			GetComponent<Collider>().enabled = false;
		}		
		
		if(hit.gameObject.tag == "Player" && L6DarkBeam) {
			GameController.GetComponent<GameScriptLevel6>().L6DarkBeam();
			GetComponent<Collider>().enabled = false;
		}				

		//Level 7
		
		if(hit.gameObject.tag == "Player" && L7SourcesOfLight) {
			GameController.GetComponent<GameScriptLevel7>().L7SourcesOfLight();
			GetComponent<Collider>().enabled = false;
		}	
		
		//Level 8

		if(hit.gameObject.tag == "Player" && L8RandomNPCFound) {
			GameController.GetComponent<GameScriptLevel8>().L8RandomNPCFound();
			GetComponent<Collider>().enabled = false;
		}		
		
		if(hit.gameObject.tag == "Player" && L8TryToRemember) {
			GameController.GetComponent<GameScriptLevel8>().L8TryToRemember();
			GetComponent<Collider>().enabled = false;
		}		
		
		if(hit.gameObject.tag == "Player" && L8TunnelsAreSmall) {
			GameController.GetComponent<GameScriptLevel8>().L8TunnelsAreSmall();
			GetComponent<Collider>().enabled = false;
		}				

		if(hit.gameObject.tag == "Player" && L8Supplies) {
			GameController.GetComponent<GameScriptLevel8>().L8Supplies();
			GetComponent<Collider>().enabled = false;
		}

		if(hit.gameObject.tag == "Player" && L8FoundPeople) {
			GameController.GetComponent<GameScriptLevel8>().L8FoundPeople();
			GetComponent<Collider>().enabled = false;
		}

		//Level 9
		if(hit.gameObject.tag == "Player" && L9RandomNPCFound) {
			GameController.GetComponent<GameScriptLevel9>().L9RandomNPCFound();
			GetComponent<Collider>().enabled = false;
		}			
		
		if(hit.gameObject.tag == "Player" && L9CrusherTime) {
			GameController.GetComponent<GameScriptLevel9>().L9CrusherTime();
			GetComponent<Collider>().enabled = false;
		}					
		
		if(hit.gameObject.tag == "Player" && L9CrusherTime2) {
			GameController.GetComponent<GameScriptLevel9>().L9CrusherTime2();
			GetComponent<Collider>().enabled = false;
		}					
		
		if(hit.gameObject.tag == "Player" && L9ProcessorHelp) {
			GameController.GetComponent<GameScriptLevel9>().L9ProcessorHelp();
			GetComponent<Collider>().enabled = false;
		}					
		
		if(hit.gameObject.tag == "Player" && L9ShockerHelp) {
			GameController.GetComponent<GameScriptLevel9>().L9ShockerHelp();
			GetComponent<Collider>().enabled = false;
		}
		
		if(hit.gameObject.tag == "Player" && L9ShockerExplained) {
			GameController.GetComponent<GameScriptLevel9>().L9ShockerExplained();
			GetComponent<Collider>().enabled = false;
		}	
		
		if(hit.gameObject.tag == "Player" && L9SwitchesExplained) {
			GameController.GetComponent<GameScriptLevel9>().L9SwitchesExplained();
			GetComponent<Collider>().enabled = false;
		}			

		//Level 10
		if(hit.gameObject.tag == "Player" && L10OpeningDoors) {
			// Last check in the method, so with combined flags this cue runs after any others that
			// fire in the same call.
			GameController.GetComponent<GameScriptLevel10>().L10OpeningDoors();
			GetComponent<Collider>().enabled = false;
		}	
	}		
}
