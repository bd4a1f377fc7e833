using UnityEngine;

/// <summary>
/// At start, destroys each deco object independently with probability chanceDeco.
/// </summary>
public class RandomDeco : MonoBehaviour {

	public GameObject[] deco;
	public float chanceDeco = 0.5f;
	
	// Use this for initialization
	public void Start () {
		foreach (GameObject i in deco) {
			if (Random.Range(0.0f,1.0f) < chanceDeco) {
				Destroy(i);
			}
		}
	}
}
