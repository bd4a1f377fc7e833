/*
 * Enemy that hurts the player on box contact and fires on a random timer. When refire reaches zero
 * it fires the FAYA animator trigger. The countdown then stays idle until FAYA() restarts it and
 * spawns a projectile at pewPoint.
 */
using UnityEngine;

public class EnnemiCrane : MonoBehaviour {

	public float refireMin;
	public float refireMax;
	public float refire;
	public GameObject projPrefab;
	public BoxCollider2D box;
	public Animator anim;
	public Transform pewPoint;
	
	public void Start () {
		refire = Random.Range(refireMin, refireMax);
	}
	public void FixedUpdate () {
		if(refire > 0){
			refire -= Time.fixedDeltaTime;
			if(refire <= 0){
				anim.SetTrigger("FAYA");
			}
		}
		Vector2 pos = transform.position;
		if(Perso.i.doesCollideWithPerso(pos + new Vector2(-box.size.x / 2,box.size.y / 2),pos + new Vector2(box.size.x / 2,-box.size.y / 2))){
			Perso.i.Ouch(transform);
		}
	}
	public void Ded() {
		Destroy(gameObject);
	}

	public void FAYA() {
		refire = Random.Range(refireMin, refireMax);
		Fayaball proj = ((GameObject) Instantiate(projPrefab, pewPoint.position, pewPoint.rotation)).GetComponent<Fayaball>();
		// The x direction is multiplied by localScale.x, so a scale of -1 reverses it and a scale
		// of 2 would double its speed.
		proj.direction = new Vector2(proj.direction.x*transform.localScale.x, proj.direction.y);
	}
}
