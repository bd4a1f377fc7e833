using UnityEngine;

/// <summary>
/// Shows the single heures entry matching the elapsed share of timeMax, and recomputes only when
/// time reaches the next boundary.
/// </summary>
public class Horloge : MonoBehaviour {

	public GameObject[] heures;

	private float seuilProchainRecalcul = 1000;

	public void Update(){
		if(TimeLimitOnTrust.time <= seuilProchainRecalcul) {
			// Example: timeMax 600 with 5 entries gives step 150; time 400 gives index 1 and a
			// next boundary of 300.
			float step = TimeLimitOnTrust.timeMax / (heures.Length - 1);
			int index = (int)((TimeLimitOnTrust.timeMax - TimeLimitOnTrust.time) / step);
			for(int i = 0; i < heures.Length; i++) {
				if(i == index) {
					heures[i].SetActive(true);
				}
				else {
					heures[i].SetActive(false);
				}
			}
			seuilProchainRecalcul = TimeLimitOnTrust.timeMax - (index+1)*step;
		}
	}

}
