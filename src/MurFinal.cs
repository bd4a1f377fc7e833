using UnityEngine;

/// <summary>
/// BAM starts the final cutscene and destroys only this wall.
/// </summary>
public class MurFinal : MurDestructible {
	
	public CinematiqueFinale f;

	public override void BAM () {
		f.CineFinale();
		Destroy(gameObject);
		Debug.Log("WIIIIN");
	}
}
