/*
 * BAM destroys every wall in its cluster, this one included, by message; without a cluster it does
 * nothing.
 */
using UnityEngine;

public class MurDestructible : MonoBehaviour {
	public bool solide;
	public bool inflammable;
	public WallCluster cluster;
	
	public virtual void BAM () {
		if (cluster) {
			foreach(MurDestructible obj in cluster.murs) {
				obj.SendMessage("MurCassableCassay");
			}
		}
	}

	public void MurCassableCassay() {
		Destroy(gameObject);
	}
}
