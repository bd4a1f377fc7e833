/*
 * Checks each enemy by building a small scene through the SceneTest helpers, stepping frames, and
 * asserting positions, flags and the hero's pv. The Masque and Spawner factories set a component's
 * public fields directly. JusquAuContact then waits for the hero's pv to drop from its starting 5.
 * Clones of prefabs are counted through Vu.tous, which the base constructor empties before every
 * test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The enemies: ghost, mask, skull, spawner, fireball, mask pieces.</summary>
public class EnnemisTests : SceneTest {
	/// <summary>
	/// Steps one frame at a time, at most 200, while pv is still 5, so a slow enemy has time to
	/// arrive. The assert fails both when no contact happened and when a contact cost more than one
	/// point.
	/// </summary>
	static void JusquAuContact (Perso p) {
		for (int k = 0; k < 200 && p.pv == 5; k++)
			Frames(1);
		Assert.Equal(4, p.pv);
	}

	[Fact]
	public void Le_fantome_vise_le_centre_du_heros_et_le_blesse () {
		Perso p = HerosAuSol(0);
		EnnemiFantome f = Fantome(new Vector3(4, 3.5f, 0), 2);
		Frames(10);
		// The ghost has moved by (-0.32, -0.24). That is a length of 0.4, which is speed 2 × 10
		// frames × 0.02 s. Its 4:3 slope from (4, 3.5) points at (0, 0.5), the middle of a hero
		// standing at y = 0, not his feet.
		Proche(3.68f, f.transform.position.x);
		Proche(3.26f, f.transform.position.y);
		JusquAuContact(p);
	}

	/// <summary>
	/// The sign of echelleX sets the direction: 1 travels left, -1 travels right. Amplitude 0.25
	/// with distForPeriod 4 gives one full wave for every 4 units of x.
	/// </summary>
	static EnnemiMasque Masque (float echelleX) {
		GameObject g = Niveau.Boite("Masque", Niveau.CoucheEnnemis, new Vector3(3, 0.5f, 0), new Vector2(0.5f, 0.5f));
		g.transform.localScale = new Vector3(echelleX, 1, 1);
		EnnemiMasque m = g.AddComponent<EnnemiMasque>();
		m.box = g.GetComponent<BoxCollider2D>();
		m.speed = 5;
		m.amplitude = 0.25f;
		m.distForPeriod = 4;
		return m;
	}

	[Fact]
	public void Le_masque_ondule_vers_la_gauche_et_blesse () {
		Perso p = HerosAuSol(0);
		EnnemiMasque m = Masque(1);
		Frames(1);
		Proche(2.9f, m.transform.position.x);
		// Height is a sine of the current x. At x = 2.9 the phase is 2.9 × 2π / 4, scaled by 0.25
		// and centred on the starting height 0.5.
		Proche(0.25f * Mathf.Sin(2.9f * 2 * Mathf.PI / 4) + 0.5f, m.transform.position.y);
		JusquAuContact(p);
	}

	[Fact]
	public void Le_masque_retourne_va_a_droite_et_expire () {
		HerosAuSol(0);
		EnnemiMasque m = Masque(-1);
		// A 0.1 s timeout runs out within the 7 frames (0.14 s), long before the mask, moving
		// right away from the hero, could touch him.
		m.timeout = 0.1f;
		Frames(1);
		Proche(3.1f, m.transform.position.x);
		Frames(6);
		Assert.False(m);
	}

	[Fact]
	public void Le_crane_tire_depuis_son_canon_dans_le_sens_de_son_regard_et_blesse () {
		Perso p = HerosAuSol(0);
		GameObject g = Niveau.Boite("Crane", Niveau.CoucheEnnemis, new Vector3(4, 0.5f, 0), new Vector2(0.5f, 0.5f));
		g.transform.localScale = new Vector3(-1, 1, 1);
		EnnemiCrane c = g.AddComponent<EnnemiCrane>();
		c.box = g.GetComponent<BoxCollider2D>();
		c.anim = g.AddComponent<Animator>();
		// With refire fixed at 0.1 s and 0.02 s frames, the FAYA flag is still off after 4 frames
		// (0.08 s) and on after 7 (0.14 s).
		c.refireMin = c.refireMax = 0.1f;
		c.pewPoint = Niveau.Enfant("pew", g.transform, new Vector3(-0.5f, 0, 0)).transform;
		c.projPrefab = PrefabFaya(new Vector2(10, 0));
		Frames(4);
		Assert.False(c.anim.GetBool("FAYA"));
		Frames(3);
		Assert.True(c.anim.GetBool("FAYA"));

		// Invoking FAYA by message rearms refire to the configured 0.1, and one frame later
		// exactly one fireball clone has started.
		c.SendMessage("FAYA");
		Assert.Equal(0.1f, c.refire);
		Frames(1);
		Fayaball f = Assert.Single(Vu.tous).GetComponent<Fayaball>();
		// The prefab's direction of +10 comes out as -10 because the skull's x scale is -1.
		Assert.Equal(-10, f.direction.x);
		Proche(3.3f, f.transform.position.x);

		// The skull itself also costs a pv when placed on the hero.
		g.transform.position = new Vector3(0, 0.5f, 0);
		Frames(1);
		Assert.Equal(4, p.pv);
	}

	static EnnemiSpawner Spawner (Vector3 position, GameObject prefab) {
		EnnemiSpawner s = new GameObject("Spawner").AddComponent<EnnemiSpawner>();
		s.transform.position = position;
		s.prefab = prefab;
		s.distance = 3;
		return s;
	}

	[Fact]
	public void Le_spawner_fait_venir_un_ennemi_retourne_quand_le_heros_approche_puis_s_en_va () {
		Perso p = HerosAuSol(0);
		GameObject prefab = Prefab("Masque");
		prefab.transform.localScale = new Vector3(2, 1, 1);
		EnnemiSpawner s = Spawner(new Vector3(5, 1, 0), prefab);
		s.droite = true;
		Frames(5);
		Assert.Empty(Vu.tous);
		// At x = 3 the hero is 2 units from the spawner at x = 5, within distance 3. At x = 0 he
		// was 5 away and nothing spawned.
		p.transform.position = new Vector3(3, 0, 0);
		Frames(2);
		// The prefab's x scale of 2 becomes -2 on the clone because droite is set. The
		// non-continuous spawner then destroys itself.
		Assert.Equal(-2, Assert.Single(Vu.tous).transform.localScale.x);
		Assert.False(s);
	}

	[Fact]
	public void Le_spawner_continu_recommence_apres_son_delai () {
		HerosAuSol(0);
		EnnemiSpawner s = Spawner(new Vector3(1, 1, 0), Prefab("Masque"));
		s.continuous = true;
		s.tempsAvantRespawn = 0.1f;
		Frames(2);
		Assert.Single(Vu.tous);
		// The 0.1 s delay passes within the next 6 frames (0.12 s), giving a second clone, and a
		// continuous spawner stays alive.
		Frames(6);
		Assert.Equal(2, Vu.tous.Count);
		Assert.True(s);
	}

	[Fact]
	public void La_boule_de_feu_avance_blesse_le_heros_et_disparait () {
		Perso p = HerosAuSol(0);
		Fayaball f = Faya(new Vector3(3, 0.5f, 0), new Vector2(-5, 0)).GetComponent<Fayaball>();
		Frames(10);
		// At -5 units/s for 10 frames of 0.02 s, the ball goes from x = 3 to 2.
		Proche(2, f.transform.position.x);
		JusquAuContact(p);
		Assert.False(f);
	}

	[Fact]
	public void La_boule_de_feu_disparait_sur_son_calque_ou_a_la_fin_de_son_temps () {
		Perso p = HerosAuSol(0);
		Fayaball sol = Faya(new Vector3(5, 2, 0), new Vector2(0, -10)).GetComponent<Fayaball>();
		Fayaball vieille = Faya(new Vector3(-5, 3, 0), new Vector2(0, 0)).GetComponent<Fayaball>();
		// sol falls onto the floor layer set in lm, while vieille stands still and can only expire
		// by its 0.1 s time. Both survive 0.08 s and are gone by 0.2 s, and the distant hero keeps
		// 5 pv.
		vieille.time = 0.1f;
		Frames(4);
		Assert.True(sol);
		Assert.True(vieille);
		Frames(6);
		Assert.False(sol);
		Assert.False(vieille);
		Assert.Equal(5, p.pv);
	}

	[Fact]
	public void Les_morceaux_de_masque_tombent_puis_disparaissent () {
		MasqueMorceau m = new GameObject("Morceau").AddComponent<MasqueMorceau>();
		m.grav = 10;
		m.time = 0.1f;
		Frames(2);
		Proche(-0.6f, m.transform.position.y);
		Frames(5);
		Assert.False(m);
	}
}
