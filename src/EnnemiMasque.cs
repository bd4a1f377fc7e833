using UnityEngine;

/// <summary>
/// Flies horizontally while its height follows a sine of its world x. It hurts the player on
/// contact and removes itself after timeout seconds.
/// </summary>
public class EnnemiMasque : MonoBehaviour {
	
	public float distForPeriod;
	public float amplitude;
	public float speed;
	public BoxCollider2D box;
	public float timeout = 50;
	private float baseY;
	public Transform[] masqueMorceaux;
	
	public void Start () {
		baseY = transform.position.y;
		// A positive x scale moves it left and a negative one moves it right, because the position
		// subtracts speed.
		speed *= Mathf.Sign(transform.localScale.x);
	}
	
	public void FixedUpdate () {
		timeout -= Time.fixedDeltaTime;
		if(timeout <= 0) {
			Ded();
		}
		transform.position -= Vector3.right*speed*Time.fixedDeltaTime;
		// One full wave per distForPeriod units of x. For example, distForPeriod 4 and x = 1 give
		// sin(π/2), so y = baseY + amplitude.
		float x = (transform.position.x) % distForPeriod;
		float y =  amplitude*Mathf.Sin(x*2*Mathf.PI/distForPeriod) + baseY;
		transform.position = new Vector3(transform.position.x, y, 0);
		Vector2 pos = transform.position;
		if(Perso.i.doesCollideWithPerso(pos + new Vector2(-box.size.x / 2,box.size.y / 2),pos + new Vector2(box.size.x / 2,-box.size.y / 2))){
			Perso.i.Ouch(transform);
		}
	}

	public void Ded() {
	Destroy(gameObject);
	}
}
