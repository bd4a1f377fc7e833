/*
 * Destroys itself when the player's position enters a rectangle of its localScale centred on it.
 * It calls MurCassableCassay directly, so the rest of its cluster stays.
 */
using UnityEngine;

public class MurAutodestulol : MurDestructible {

	public void FixedUpdate () {
		if (   Perso.i.transform.position.x > (transform.position - transform.localScale/2).x &&
		       	Perso.i.transform.position.x < (transform.position + transform.localScale/2).x &&
				Perso.i.transform.position.y > (transform.position - transform.localScale/2).y &&
		      		Perso.i.transform.position.y < (transform.position + transform.localScale/2).y) {
			MurCassableCassay();
		}
	}
}
