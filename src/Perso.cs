/*
 * Player controller: Update records button presses and scales the fog, and FixedUpdate consumes
 * them to move the body kinematically. Four linecasts around a square of half-width colliderRadius
 * decide contacts, zero blocked speed and handle landing. The whip hitbox length comes from
 * attackPhase, set through FouetPhase. Ouch removes health, reloads a scene at zero and queues a
 * knockback that the next FixedUpdate applies. Static flags in TimeLimitOnTrust carry cross and
 * pousse state across level loads.
 */
using UnityEngine;

public class Perso : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so the last Perso to wake is the one Fouet and Ouch callers reach.
	/// </summary>
	public static Perso i;
	private float vSpeed, hSpeed, hSpeedBeforeJump, hurtTime;
	public float vitesseSaut, grav, vitesse, airControl, colliderRadius, jumpBuffer, hurtJump, hurtSpeed, fogCoef;
	private bool colBas, colLeft, colRight, colHaut, inputAttack, inputItem, anticombo;
	public LayerMask collisionLM, attackLM;
	public Transform gfxFlip, fouetOrigin;
	public bool bonbon, sort, crossHave, pousseBrise;
	private Animator anim;
	public bool droite = true;
	/// <summary>
	/// Starts large so no jump is buffered at scene start.
	/// </summary>
	private float timeSinceJumpPush = 20;
	private float collisionSkin = 0.05f;
	private float collisionOffset = 0.1f;
	public Cross cross;
	public float attackPhase;
	public float invincibleTime = 0.5f, invincible;
	public int pv = 5, pvMax = 5;
	public SpriteRenderer[] fog;
	public Transform fogRacine;
	public bool bobo;
	public LayerMask persoLM;
	private float dirBobo;

	public void Awake()
	{
		anim = GetComponent<Animator>();
		i = this;
		// Phase 0 clears attackPhase, so no whip hitbox exists before the first attack.
		FouetPhase (0);
		cross.transform.parent = null;
		anim.SetInteger ("Vie", pv);
		// Restores held cross and broken pousse from static state that survives level loads.
		crossHave = TimeLimitOnTrust.cross;
		if (TimeLimitOnTrust.pousseBrisee) {
			pousseBrise = true;
			anim.SetTrigger("PousseCasse");
		}
	}

	public void Update()
	{
		if (Input.GetButtonDown("Jump"))
			timeSinceJumpPush = 0;
		// Sets only the static flag that lets Attack break solid walls; crossHave is unchanged.
		if (Input.GetKeyDown(KeyCode.F))
		    TimeLimitOnTrust.cross = true;
		// Queued only while the animator's AttackPhase is below 0.5, that is, not already
		// attacking.
		if (Input.GetButtonDown ("Attack") && anim.GetFloat ("AttackPhase") < 0.5f && !pousseBrise) {
						inputAttack = true;
					}

		if (Input.GetButtonDown ("Item") && crossHave && anim.GetFloat ("AttackPhase") < 0.5f) {
						inputItem = true;
				}
		// Example: fogCoef 2 with pv 3 of 5 gives a scale of 1.2.
		fogRacine.localScale = Vector3.one * fogCoef * pv / pvMax;




	}

	public void FixedUpdate()
	{
		Vector2 pos = this.transform.position;
		// The transform sits at the bottom centre, so pos2 is the centre of the collision square.
		Vector2 pos2 = pos + Vector2.up * colliderRadius;

		float dir = Input.GetAxis ("Horizontal");
		// Analog input is snapped to -1, 0 or 1, so ground speed is always ±vitesse or zero.
		if (dir > 0)
			dir = 1;
		if (dir < 0)
			dir = -1;
		if(anim.GetFloat("AttackPhase") > 0.5f)
			dir = 0;
		hSpeed = dir * vitesse;

		vSpeed -= grav * Time.fixedDeltaTime;
		// The fall speed is capped at the jump speed.
		if(vSpeed < -vitesseSaut)
			vSpeed = -vitesseSaut;

		// The ground probe lies collisionSkin below the square and is shortened by collisionOffset
		// at each end, so a wall beside the player doesn't count as floor.
		if(Physics2D.Linecast(
			pos2 + new Vector2(-colliderRadius+collisionOffset, -colliderRadius-collisionSkin), 
			pos2 + new Vector2(colliderRadius-collisionOffset, -colliderRadius-collisionSkin), 
			collisionLM)) {
			colBas = true;
			// In the air, hSpeed is this value plus airControl*dir. With vitesse 5 and airControl
			// 1, reversing mid-air gives 5-1=4.
			hSpeedBeforeJump = hSpeed;
			if(vSpeed < 0)
				vSpeed = 0;
			// A Jump press up to jumpBuffer seconds before touching ground still jumps. Clearing
			// colBas skips the height snap.
			if(timeSinceJumpPush <= jumpBuffer) {
				vSpeed = vitesseSaut;
				colBas = false;
			}
			// Landing ends the post-hit protection that Ouch checks.
			anticombo = false;
		} else {
			colBas = false;
			hSpeed = hSpeedBeforeJump + airControl * dir;
		}

		if(Physics2D.Linecast(
			pos2 + new Vector2(-colliderRadius+collisionOffset, colliderRadius+collisionSkin), 
			pos2 + new Vector2(colliderRadius-collisionOffset, colliderRadius+collisionSkin), 
			collisionLM)) {
			colHaut = true;
			if(vSpeed > 0)
				vSpeed = 0;
		} else {
			colHaut = false;
		}

		if(Physics2D.Linecast(
			pos2 + new Vector2(-colliderRadius-collisionSkin, colliderRadius-collisionOffset), 
			pos2 + new Vector2(-colliderRadius-collisionSkin, -colliderRadius+collisionOffset), 
			collisionLM)) {
			colLeft = true;
			if(hSpeed < 0)
				hSpeed = 0;
			// Clearing the stored air speed too stops momentum from pushing back into the wall.
			if(hSpeedBeforeJump < 0)
				hSpeedBeforeJump = 0;
		} else {
			colLeft = false;
		}

		if(Physics2D.Linecast(
			pos2 + new Vector2(colliderRadius+collisionSkin, colliderRadius-collisionOffset), 
			pos2 + new Vector2(colliderRadius+collisionSkin, -colliderRadius+collisionOffset), 
			collisionLM)) {
			colRight = true;
			if(hSpeed > 0)
				hSpeed = 0;
			if(hSpeedBeforeJump > 0)
				hSpeedBeforeJump = 0;
		} else {
			colRight = false;
		}

		if (hSpeed > 0 && !droite)
			Flip ();
		if (hSpeed < 0 && droite)
			Flip ();

		// Rechecked because the animator may have changed since Update. While invincible, the
		// press is consumed but nothing is thrown.
		if (inputItem && crossHave && anim.GetFloat ("AttackPhase") < 0.5f) { // LE LANCER
			inputItem = false;
			if(invincible <= 0) {
				crossHave = false;
				cross.Fire ();
				anim.SetTrigger ("CrossLaunch");
			}
		}

		if (inputAttack && !pousseBrise && anim.GetFloat ("AttackPhase") < 0.5f) { // ATTAQUE 
			inputAttack = false;
			if(invincible <= 0) {
				anim.SetFloat ("AttackPhase", 1f);

			}
		}

		// The hitbox runs from 0.2 behind and above fouetOrigin to attackPhase units forward and
		// 0.2 below. For example, phase 3 reaches 1.5 units.
		if(attackPhase > 0) {
			float dirX = !droite ? -1 : 1;
			Collider2D[] cols = Physics2D.OverlapAreaAll (
				(Vector2)fouetOrigin.position + new Vector2(-0.2f, 0.2f), 
				(Vector2)fouetOrigin.position + Vector2.right * dirX * attackPhase + Vector2.up * (-0.2f), attackLM);
			foreach(Collider2D c in cols) {
				Attack (c.gameObject);
			}
		}

		anim.SetFloat ("HSpeed", hSpeed);
		anim.SetFloat ("VSpeed", vSpeed);
		anim.SetBool ("Ground", colBas);
		anim.SetBool ("Ouch", invincible > 0 || anticombo);

		// Applied after all contact checks, so knockback overrides input. It is stored in
		// hSpeedBeforeJump so it carries through the airborne steps.
		if (bobo) {
			hSpeedBeforeJump = hurtSpeed * dirBobo;
			hSpeed = hSpeedBeforeJump;
			vSpeed = hurtJump;
			colBas = false;
			bobo = false;
		}

		Vector3 newPos = pos + new Vector2(hSpeed, vSpeed) * Time.fixedDeltaTime;
		// While grounded, the height is rounded to the nearest whole unit.
		if (colBas)
			newPos = new Vector3(newPos.x, Mathf.Round(newPos.y), newPos.z);
		this.transform.position = newPos;
		timeSinceJumpPush += Time.fixedDeltaTime;

		if (invincible > 0)
						invincible -= Time.fixedDeltaTime;
	}

	public bool isInBox(Vector2 bg, Vector2 hd) // bg pour bas-gauche, hd pour haut-droite. Tout est centré en bottom center
	{
		// Uses the singleton's position, not this instance's, and the bounds are exclusive.
		return (i.transform.position.x > bg.x && i.transform.position.x < hd.x
			&& i.transform.position.y > bg.y && i.transform.position.y < hd.y);
	}

	public bool isInBox(GameObject g, BoxCollider2D box) {
		Vector2 pos = g.transform.position;
		// Uses box.size around g's position, ignoring the collider offset and scale.
		Vector2 size = box.size;
		return isInBox (pos - size / 2, pos + size / 2);
	}

	public bool doesCollideWithPerso(Vector2 start, Vector2 end) {
		if (Physics2D.OverlapArea (start, end, persoLM))
		{
			return true;
		}
		return false;
	}

	public void Flip() {
		droite = !droite;
		gfxFlip.localScale = new Vector3(droite?1:-1, 1, 1);
	}

	public void FouetPhase(int p) {
		attackPhase = 0;
		// 2→1, 3→1.5, 4→2; any other value leaves no hitbox. Phase 5 also resets AttackPhase,
		// ending the attack and allowing new input.
		if (p == 2)
			attackPhase = 1f;
		if (p == 3)
			attackPhase = 1.5f;
		if (p == 4)
			attackPhase = 2f;
		if (p == 5)
						anim.SetFloat ("AttackPhase", 0f);
	}

	public void Attack(GameObject o) {
		MurDestructible mur = o.GetComponent<MurDestructible> ();
		// Components are checked in order and only the first match is handled. Solid walls need
		// the static cross flag.
		if (mur) {
			if(mur.solide && !TimeLimitOnTrust.cross)
				return;
			mur.BAM();
			return;
		}
		EnnemiFantome f = o.GetComponent<EnnemiFantome>();
		if (f) {
			f.Ded();
			return;
		}
		EnnemiMasque m = o.GetComponent<EnnemiMasque>();
		if (m) {
			m.Ded();
			return;
		}
		EnnemiCrane ec = o.GetComponent<EnnemiCrane>();
		if (ec) {
			ec.Ded();
			return;
		}
		Fayaball fb = o.GetComponent<Fayaball>();
		if (fb && fb.canWhip)
		{
			Destroy(fb.gameObject);
			return;
		}
	}

	public void Ouch(Transform t) {
		// Anticombo stays set until the next landing.
		if (invincible > 0 || anticombo) return;

	    pv--;
		if (pv == 0) {
		    // Goes back to the last tutorial scene and resets static state when early game has
		    // timed out, or when neither early nor mid game is set. Otherwise it reloads the
		    // current level. The code below still runs.
		    if(TimeLimitOnTrust.earlyGame && TimeLimitOnTrust.time <= 0 || (!TimeLimitOnTrust.earlyGame && !TimeLimitOnTrust.midGame)) {
				Application.LoadLevel("Tuto" + TimeLimitOnTrust.lastTuto);
				TimeLimitOnTrust.Reset ();
			} else {
				Application.LoadLevel (Application.loadedLevelName);
			}
		}
		invincible = invincibleTime;
		anticombo = true;

		// +1 when right of the source, else -1, including equal x.
		dirBobo = ((this.transform.position-t.position).x > 0 ? 1:-1);
		bobo = true;
	}

	public void BrisePousse() {
		pousseBrise = true;
		anim.SetTrigger("PousseCasse");
		// Knockback goes away from the boss, and the static flag lets Awake restore the broken
		// state after a reload.
		Ouch (Boss.i.transform);
		TimeLimitOnTrust.pousseBrisee = true;
	}
	
}
public enum BossAttacks
{
	None,
	Castration,
	Spread,
	Dash,
	Summon,
	Hellrain,
};

public enum BossMovement
{
	None,
	Circle
};

public enum BossStrat
{
	Chase1,
	Chase2,
	Top,
	TimeOut
};

public enum Environnement
{
	Cimetierre,
	Exterieur,
	Chateau
};
