using UnityEngine;

/// <summary>
/// The camera's script: a singleton through which Ambient reaches the camera of its object.
/// </summary>
public class Camelol : MonoBehaviour {
	public static Camelol i;

	public void Awake () {
		i = this;
	}
}
