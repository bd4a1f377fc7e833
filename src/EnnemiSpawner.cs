using UnityEngine;

/// <summary>
/// Once its timer has run out, spawns prefab when the player comes within distance, flipped in x if
/// droite is set. A continuous spawner rearms for tempsAvantRespawn seconds; any other spawner
/// destroys itself after one spawn.
/// </summary>
public class EnnemiSpawner : MonoBehaviour {
	public GameObject prefab;
	public float distance;
	public float tempsAvantRespawn;
	public float time;
	public bool continuous;
	public bool droite;

	public void Start () {
		transform.position = new Vector3(transform.position.x, transform.position.y, 0);
	}
	
	// Update is called once per frame
	public void Update () {
		time -= Time.deltaTime;
		if (time > 0) {
			return;
		}
		Vector3 d = Perso.i.transform.position - transform.position;
		// Squared lengths avoid a square root. The timer keeps dropping below zero while the
		// spawner waits.
		if(d.sqrMagnitude <= distance*distance) {
			Transform c = ((GameObject) Instantiate(prefab, transform.position, transform.rotation)).transform;
			c.localScale = new Vector3(c.localScale.x * (droite ?  -1 : 1), c.localScale.y, c.localScale.z);
			if (continuous) {
				time = tempsAvantRespawn;
			}
			else {
				Destroy(gameObject);
			}
		}
	}
}
