using UnityEngine;

/// <summary>
/// Teleports the player to t whenever the player overlaps this object's box.
/// </summary>
public class PersoReturnToThere : MonoBehaviour {

	public BoxCollider2D box;
	public Transform t;

	public void FixedUpdate () {
		if(Perso.i.doesCollideWithPerso((Vector2)transform.position - box.size / 2,(Vector2)transform.position + box.size / 2)){
			Perso.i.transform.position = t.position;
		}
	}
}
