using UnityEngine;

/// <summary>
/// Exposes a static flag that is cleared whenever this camera starts.
/// </summary>
public class FinalCam : MonoBehaviour {
	public static bool cogsLaunched;
	// Use this for initialization
	void Start () {
		cogsLaunched = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
