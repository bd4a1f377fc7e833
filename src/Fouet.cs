/*
 * Breaks a MurDestructible on trigger contact unless it is solid while the player lacks bonbon, or
 * inflammable while the player lacks sort. Popopo runs the same checks.
 */
using UnityEngine;

public class Fouet : MonoBehaviour
{
	private BoxCollider2D col;
	private float offset = 0.01f;

	public void Awake()
	{
		col = GetComponent<BoxCollider2D>();
	}

	public void Popopo(Collider2D c)
	{
		Debug.Log ("OK !");
		MurDestructible s = c.GetComponent<MurDestructible>();
		if (s) {
			if (s.solide && !Perso.i.bonbon)
				return;
			if (s.inflammable && !Perso.i.sort)
				return;
			s.BAM();
		}
	}

	public void FixedUpdate() {
		// The sign flips every fixed step, so the body moves ±0.01 up and down with no net drift.
		offset *= -1;
		this.rigidbody2D.velocity = Vector2.up * offset;
	}

	public void OnTriggerEnter2D(Collider2D c) {
		Debug.Log ("OK !");
		MurDestructible s = c.GetComponent<MurDestructible>();
		if (s) {
			if (s.solide && !Perso.i.bonbon)
				return;
			if (s.inflammable && !Perso.i.sort)
				return;
			s.BAM();
		}
	}
}
