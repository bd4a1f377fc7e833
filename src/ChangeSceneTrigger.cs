/*
 * Watches for the player entering a rectangle the size of the collider, centred on this object;
 * the collider is disabled and serves only for its size. On entry it tints Fondue and reverses the
 * fade, then loads arrivee once the fade is fully opaque.
 */
using UnityEngine;

public class ChangeSceneTrigger : MonoBehaviour {
	public string arrivee = "Debug";
	public Color fonduColor;
	private bool ok;
	private BoxCollider2D box;
	// Use this for initialization
	public void Awake () {
		box = GetComponent<BoxCollider2D>();
		box.enabled = false;
	}
	public void FixedUpdate () {
		if (ok) {
			if (Fondue.i.value >= 1) {
				Application.LoadLevel(arrivee);
			}
		}
		else if (   Perso.i.transform.position.x > (transform.position - (Vector3)box.size/2).x &&
		         	Perso.i.transform.position.x < (transform.position + (Vector3)box.size/2).x &&
					Perso.i.transform.position.y > (transform.position - (Vector3)box.size/2).y &&
		      		Perso.i.transform.position.y < (transform.position + (Vector3)box.size/2).y) {
			ok = true;
			Fondue.i.couleur = fonduColor;
			Fondue.i.coef *= -1;
		}
	}
}
