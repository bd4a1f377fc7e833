using UnityEngine;

/// <summary>
/// An empty placeholder enemy that does nothing at all.
/// </summary>
public class EnnemiSlime : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
