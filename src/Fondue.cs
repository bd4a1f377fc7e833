using UnityEngine;

/// <summary>
/// Full-screen fade: value changes by coef per second, clamped to 0..1, and is the alpha of blanc
/// tinted with couleur. The default coef of -0.5 clears an opaque screen in 2 seconds.
/// </summary>
public class Fondue : MonoBehaviour {
	public Texture blanc;
	public Color couleur;
	public static Fondue i;
	public float coef = -0.5f;
	public float value = 1;

	public void Awake () {
		i  = this;
	}
	public void Update () {
		value += coef*Time.deltaTime;
		if (value > 1) {
			value = 1;
		}
		if (value < 0) {
			value = 0;
		}
	}
	public void OnGUI () {
		GUI.color = new Color (couleur.r,couleur.g,couleur.b,value);
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), blanc);
	}
}
