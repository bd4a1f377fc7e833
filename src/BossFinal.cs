/*
 * Alternates two timed phases. In the spin phase (tempsTourne seconds) the cogs are shown and
 * cogRoot makes three turns per second. In the platform phase (tempsReste seconds) the platforms
 * are shown and a fireball of scale 3 is aimed at the player every fireballCooldownMax seconds.
 * cogs, tourne and plateformes are paired by index.
 */
using UnityEngine;

public class BossFinal : MonoBehaviour {
	
	public Transform[] tourne;
	public Transform[] plateformes;
	public Cogs[] cogs;
	public Transform cogRoot;
	public bool goPlateforme;
	public float tempsReste;
	public float tempsTourne;
	public float temps;
	public float fireballCooldown;
	public float fireballCooldownMax;
	public float vitesseFaya;
	public float tempsCogTransit;
	public GameObject prefabFaya;
	
	void Start () {
		temps = tempsTourne;
	}
	
	void Update () {
		temps -= Time.deltaTime;
		if(temps < 0) {
			goPlateforme = !goPlateforme;
			temps = goPlateforme? tempsReste : tempsTourne;
			fireballCooldown = fireballCooldownMax;
		}

		// In the spin phase the fraction is (tempsCogTransit - temps)/tempsCogTransit, which Lerp
		// clamps to 0..1. So the cogs sit at tourne until the last tempsCogTransit seconds, then
		// slide to the platforms; for example, 1 and 0.25 give 0.75.
		float transitionCog = temps - tempsCogTransit;
		if (!goPlateforme) {
			cogRoot.eulerAngles += Vector3.forward*3*360*Time.deltaTime;
			transitionCog = tempsCogTransit - temps;
		}
		else {
			fireballCooldown -= Time.deltaTime;
			if(fireballCooldown < 0) {
				fireballCooldown = fireballCooldownMax;
				Fayaball faya = ((GameObject) Instantiate(prefabFaya, transform.position, transform.rotation)).GetComponent<Fayaball>();
				faya.direction = (Perso.i.transform.position - transform.position).normalized*vitesseFaya;
				faya.transform.localScale = Vector3.one*3;
			}
			Debug.Log(temps + "<" + tempsReste + "-" + tempsCogTransit);
		}
		transitionCog /= tempsCogTransit;
		foreach(Transform t in plateformes) {
			t.gameObject.SetActive(goPlateforme);
		}
		
		int i = 0;
		foreach(Cogs c in cogs) {
			c.gameObject.SetActive(!goPlateforme);
			c.transform.position = Vector3.Lerp(tourne[i].position, plateformes[i].position, transitionCog);
			++i;
		}
	}
}
