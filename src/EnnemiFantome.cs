using UnityEngine;

/// <summary>
/// Moves toward a point colliderRadius above the player's origin at speed units per second, and
/// hurts the player on box contact.
/// </summary>
public class EnnemiFantome : MonoBehaviour {

	public float speed;
	public Transform img;
	public BoxCollider2D box;
	
	public void FixedUpdate () {
		Vector3 offset = ((Perso.i.transform.position + Perso.i.colliderRadius * Vector3.up) - transform.position).normalized*speed*Time.fixedDeltaTime;
		// Moving right gives the image an x scale of -1; any other move gives 1.
		img.localScale = Vector3.one - ((offset.x > 0) ? 2*Vector3.right : Vector3.zero);
		transform.position += offset;
		Vector2 pos = transform.position;
		if(Perso.i.doesCollideWithPerso(pos + new Vector2(-box.size.x / 2,box.size.y / 2),pos + new Vector2(box.size.x / 2,-box.size.y / 2))){
			Perso.i.Ouch(transform);
		}
	}

	public void Ded() {
		Destroy(gameObject);
	}
}
