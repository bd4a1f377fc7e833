using UnityEngine;

/// <summary>
/// At start, makes itself the cluster of each listed wall and replaces their inflammable and solide
/// flags with its own.
/// </summary>
public class WallCluster : MonoBehaviour {
	public MurDestructible[] murs;
	public bool inflammable;
	public bool solide;

	public void Start () {
		foreach (MurDestructible obj in murs) {
			obj.cluster = this;
			obj.inflammable = inflammable;
			obj.solide = solide;
		}
	}
}
