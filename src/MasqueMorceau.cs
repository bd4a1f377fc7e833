/*
 * Each frame, gravity lowers vSpeed and the position moves by hSpeed and vSpeed. The piece is
 * destroyed after time seconds.
 */
using UnityEngine;

public class MasqueMorceau : MonoBehaviour {
	
	public float vSpeed;
	public float grav;
	public float hSpeed;
	public float time;

	// Update is called once per frame
	public void Update () {
		vSpeed -= grav*Time.deltaTime;
		transform.position += new Vector3(hSpeed, vSpeed, 0);
		time -= Time.deltaTime;
		if(time < 0) {
			Destroy(gameObject);
		}
	}
}
