/*
 * At scene start, sets the colour of each entry in Perso.i.fog and the background of Camelol's
 * camera to the colours chosen for env. Any value other than Cimetierre or Exterieur takes the
 * castle colours. It also stores tuto in TimeLimitOnTrust.lastTuto.
 */
using UnityEngine;

public class Ambient : MonoBehaviour {
	public Color fogCimetierre;
	public Color fogExterieur;
	public Color fogChateau;
	public Environnement env;
	public Color fondCim;
	public Color fondExt;
	public Color fondCha;
	public int tuto;
	// Use this for initialization
	public void Start () {
		Color c = env == Environnement.Cimetierre? fogCimetierre : env == Environnement.Exterieur? fogExterieur : fogChateau;
		Color b = env == Environnement.Cimetierre? fondCim : env == Environnement.Exterieur? fondExt : fondCha;
		TimeLimitOnTrust.lastTuto = tuto;
		foreach(var obj in Perso.i.fog) {
			obj.color = c;
		}
		Camelol.i.camera.backgroundColor = b;
	}
}
