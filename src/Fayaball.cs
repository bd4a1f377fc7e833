using UnityEngine;

/// <summary>
/// Projectile that moves at direction units per second and expires after time seconds. It also
/// expires on hitting the player, after Ouch, or any collider in the lm layers.
/// </summary>
public class Fayaball : MonoBehaviour {

	public Vector2 direction;
	public BoxCollider2D box;
	public LayerMask lm;
	public bool canWhip = true;
	public float time = 5;
	public void FixedUpdate () {	
		time -= Time.fixedDeltaTime;
		if (time <= 0) {
			// Destroy takes effect after the frame, so this step still moves and checks hits.
			Destroy(gameObject);
		}
		transform.position += ((Vector3) direction)*Time.fixedDeltaTime;
		Vector2 pos = transform.position;
		if (Perso.i.doesCollideWithPerso(pos + new Vector2(-box.size.x / 2,box.size.y / 2),pos + new Vector2(box.size.x / 2,-box.size.y / 2))) {
			Perso.i.Ouch(transform);
			Destroy(gameObject);
		}
		else if (Physics2D.OverlapArea(pos - box.size / 2, pos + box.size / 2, lm)) {
			Destroy(gameObject);
		}
	}
}
