using UnityEngine;

public class MidEndGameGo : MonoBehaviour {

	public bool end;
	public bool justRingIt;
	public ChangeSceneTrigger cst;
	// Use this for initialization
	void Start () {
		// Leaves five seconds on the clock so the chime and boss arrive almost at once.
		if(justRingIt){
			TimeLimitOnTrust.time = 5;
		}
		if(end){
			// Reaching the end marker while still in the early game does nothing.
			if(TimeLimitOnTrust.earlyGame){
				return;
			}
			TimeLimitOnTrust.earlyGame = false;
			TimeLimitOnTrust.midGame = false;
			TimeLimitOnTrust.time = 20;
			Perso.i.transform.position = transform.position;
			cst.arrivee = "Chato5";
		}
		else{
			TimeLimitOnTrust.earlyGame = false;
			TimeLimitOnTrust.midGame = true;
			TimeLimitOnTrust.cross = true;
			Perso.i.crossHave = true;
		}

	}
	
	// Update is called once per frame
	void Update () {
		if(end && !TimeLimitOnTrust.earlyGame){
			// Held at 20 every frame after the early game, so the countdown never runs out while this
			// object is active.
			TimeLimitOnTrust.time = 20;
		}
	}
}
