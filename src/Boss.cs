/*
 * Runs the boss on each physics step: it raises the boss's fury, runs the current attack, then
 * moves the boss toward posVoulue. Fury is exp, which fills at expGainRate[anger] per second; a
 * full bar raises anger. anger indexes expGainRate, interatk and fayaaSizeFactor, so each of those
 * arrays needs an entry for every level up to 4. Attacks cycle: AtkNone waits out atkCooldown,
 * picks a move from Moveset(anger) and zeroes charge; the chosen attack aims every step and fires
 * once charge reaches seuil; EndAtk goes back to None.
 */
using UnityEngine;

public class Boss : MonoBehaviour {
	public int anger;
	public float exp;
	public float speed;
	public float normalSpeed;
	public float superSpeed;
	public static Boss i;
	public BossAttacks attack;
	
	public BossAttacks[] levelZero;
	public BossAttacks[] levelOne;
	public BossAttacks[] levelTwo;
	public BossAttacks[] levelThree;
	public BossAttacks[] levelFour;

	public BossStrat strat;

	public float timeEntreDeuxAtk;
	public float timeEntreDeuxAtkReduit;
	
	public float atkCooldown;
	public float[] interatk;
	public float[] expGainRate;
	
	public Vector3 posVoulue;

	public bool initAtk;
	public float charge;
	public float[] fayaaSizeFactor;

	public float seuil = 1.5f;

	//Paramètres
	//     Spread
	public Vector3 spreadPosRelativeToPerso;
	
	//     Drop
	public Vector3 dropPosRelativeToPerso;
	
	//     Dash
	public Vector3 dashPosRelativeToPerso;
	public float dashCorrection;
	public float dashOriginalX;
	
	//     Summon
	public Vector3 summonPos;
	
	//     HellRain
	public Vector3 hellrainPos;
	
	
	//Ressources
	public GameObject fireballz;
	public GameObject masque;
	
	//     Attributs des attaques
	//          Fayaball
	public float fayaballzSpeed;
	
	//          Dash
	public bool gottaGoFast;
	
	/// <summary>
	/// When the static pousseBrisee flag is already set, the boss starts with a full fury bar, so
	/// the first step escalates it. It also starts 30 units to the right of the player.
	/// </summary>
	public void Start() {
		posVoulue = transform.position;
		i = this;
		if (TimeLimitOnTrust.pousseBrisee) {
			exp = 1;
			transform.position = Perso.i.transform.position + Vector3.right * 30;
		}
	}
	
	public void FixedUpdate () {
		//Gestion de la fureur du boss
		if (exp < 1) {
			exp += expGainRate[anger]*Time.fixedDeltaTime;
		}
		if (exp >= 1) {
			// From level 0 the jump depends on strat: Chase1 goes to 2, Chase2 to 3, Top to 4, and
			// any other strat to 1. Level 1 steps to 2. From level 2 up the bar only stays full.
			if(anger == 0) {
				switch(strat) {
					case BossStrat.Chase1:
						anger = 2;
						break;
					case BossStrat.Chase2:
						anger = 3;
						break;
					case BossStrat.Top:
						anger = 4;
						break;
					default:
						anger = 1;
						break;
				}
				exp = 0;
			}
			else if (anger <= 1) {
				anger += 1;
				exp = 0;
			}else{
				exp = 1;
			}
		}
		
		switch (attack) {
			case BossAttacks.Spread:
				AtkSpread();
				break;
			case BossAttacks.Castration:
				AtkCastration();
				break;
			case BossAttacks.Dash:
				AtkDash();
				break;
			case BossAttacks.Summon:
				AtkSummon();
				break;
			case BossAttacks.Hellrain:
				AtkHellRain();
				break;
			default:
				AtkNone();
				break;
		}

		speed = gottaGoFast? superSpeed : normalSpeed;

		// Only x and y move, and z is forced to 0. Example: speed 10 with a 0.02 s step caps the
		// move at 0.2 units, while a shorter gap is closed exactly.
		Vector2 diff = (Vector2)posVoulue - (Vector2)transform.position;
		// Farther than one step, the move is clamped to one step.
		if(diff.sqrMagnitude > speed*Time.fixedDeltaTime*speed*Time.fixedDeltaTime) {
			diff = diff.normalized*speed*Time.fixedDeltaTime;
		}
		transform.position = new Vector3(transform.position.x + diff.x, transform.position.y + diff.y, 0);
		// charge keeps rising during every attack and is zeroed only when an attack is picked or a
		// Spread volley fires.
		charge += Time.fixedDeltaTime;
	}
	
	
	//Fonctions
	
	
	//     Spread
	public void AtkSpread() {
		if (initAtk) {
			initAtk = false;
		}
		posVoulue = Perso.i.transform.position + spreadPosRelativeToPerso;
		if (charge >= seuil) {
			charge = 0;
			for (int k = 0; k < 5; k++) {
				Fayaball c = ((GameObject) Instantiate(fireballz, transform.position, transform.rotation)).GetComponent<Fayaball>();
				// Five shots at angles π·(1 + k/8): k = 0..4 gives 180°, 202.5°, 225°, 247.5° and
				// 270°, a fan from straight left to straight down.
				float th = (Mathf.PI)*(1 + 0.5f*k/4);
				c.direction = new Vector2(Mathf.Cos(th), Mathf.Sin(th))*fayaballzSpeed;
				c.transform.localScale = Vector3.one*fayaaSizeFactor[anger];
			}
			EndAtk();
		}
	}

	public void AtkDash() {
		if (initAtk) {
			dashOriginalX = -15726.125f;
			initAtk = false;
		}
		posVoulue = Perso.i.transform.position + dashPosRelativeToPerso;
		if (charge >= seuil) {
			gottaGoFast = true;
		}
	}
	
	public void AtkCastration() {
		// Before the break, the boss chases the player at superSpeed. Within a squared distance of
		// 0.125 (about 0.35 units) it calls BrisePousse and aims 20 units to the right. After the
		// break, the attack ends once the boss is more than 15 units right of the player, and the
		// bar is filled.
		if (!Perso.i.pousseBrise) {
			gottaGoFast = true;
			posVoulue = Perso.i.transform.position;
			Vector3 diff = Perso.i.transform.position - transform.position;
			if(diff.sqrMagnitude <= 0.125f) {
				Perso.i.BrisePousse();
				posVoulue += Vector3.right * 20;
			}
		}
		else {
			if(transform.position.x - Perso.i.transform.position.x > 15) {
				posVoulue = Perso.i.transform.position + Vector3.right*20;
				exp = 1;
				EndAtk();
			}
		}
	}
	public void AtkSummon() {
		posVoulue = Perso.i.transform.position + summonPos;
		if (seuil <= charge) {
			if(anger > 2) {
				Instantiate(masque, transform.position + Vector3.down, transform.rotation);
				Instantiate(masque, transform.position + Vector3.up, transform.rotation);
			}
			Instantiate(masque, transform.position - Vector3.right, transform.rotation);
			EndAtk();
		}
	}
	
	public void AtkHellRain() {
		posVoulue = Perso.i.transform.position + hellrainPos;
		if (seuil <= charge) {
			// k from -5 to 5 gives 11 fireballs spaced 2 units apart, from 10 units left to 10
			// units right of the boss, all moving straight down.
			for (int k = -5; k < 6; k++) {
				Fayaball c = ((GameObject) Instantiate(fireballz, transform.position + Vector3.right*2*k, transform.rotation)).GetComponent<Fayaball>();
				c.direction = Vector2.up*-1*fayaballzSpeed;
				c.transform.localScale = Vector3.one*fayaaSizeFactor[anger];
			}
			EndAtk();
		}
	}
	
	public void AtkDrop() {
		if (initAtk) {
			initAtk = false;
		}
		posVoulue = Perso.i.transform.position + dropPosRelativeToPerso;
		if (charge >= seuil) {
			charge = 0;
			for (int k = 0; k < 5; k++) {
				Vector3 position = transform.position - Vector3.up*k*dropPosRelativeToPerso.y/2;
				Fayaball c = ((GameObject) Instantiate(fireballz, position, transform.rotation)).GetComponent<Fayaball>();
				c.direction = (Perso.i.transform.position - position).normalized*fayaballzSpeed;
				c.transform.localScale = Vector3.one*fayaaSizeFactor[anger];
			}
			posVoulue += Vector3.up * -dropPosRelativeToPerso.y*2;
			gottaGoFast = true;
			EndAtk();
		}
	}
	
	//     Pas d'attaque, le boss se trouve entre deux sorts
	public void AtkNone() {
		atkCooldown -= Time.fixedDeltaTime;
		if (atkCooldown <= 0) {
			// Random.Range with ints excludes the upper bound, so every entry can be picked, and
			// an empty moveset fails at the indexing. The cooldown stays at or below zero, so if
			// None is picked, another pick happens on the next step.
			BossAttacks[] mv = Moveset(anger);
			attack = mv[Random.Range(0,mv.Length)];
			charge = 0;
			gottaGoFast = false;
		}
	}
	
	public void EndAtk() {
		attack = BossAttacks.None;
		atkCooldown = interatk[anger];
	}
	
	//Pattern du boss: liste d'attaques selon son niveau de fureur (ben en gros)
	public BossAttacks[] Moveset(float grognon) {
		if(grognon >= 4) {
			return levelFour;
		}
		if(grognon >= 3) {
			return levelThree;
		}
		if(grognon >= 2) {
			return levelTwo;
		}
		if(grognon >= 1) {
			return levelOne;
		}
		return levelZero;
	}
}
