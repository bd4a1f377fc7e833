/*
 * Drives the boss scripts through whole frames of the stubbed scene and checks what they leave
 * behind: positions, anger, current attack, fireballs and masks, and the countdown's static
 * fields. The boss tests build a prefab and clone it with Instantiate, so the clone gets fresh
 * Awake and Start calls and its own copies of the prefab's arrays. Timings follow the stub's fixed
 * 0.02 s per frame, so each duration set here maps to a frame count. Several asserts read static
 * state, such as TimeLimitOnTrust's fields and Boss.i, rather than the objects built here.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The boss, the final boss, the countdown and its clock.</summary>
public class BossTests : SceneTest {
	/// <summary>A boss prefab whose every level knows the one attack, with its fireball and mask prefabs.</summary>
	static GameObject PrefabBoss (BossAttacks attaque) {
		GameObject g = Prefab("Boss");
		Boss b = g.AddComponent<Boss>();
		// One array is shared by all five levels on the prefab, but Instantiate's remap clones
		// each array field, so the boss clone gets five separate copies.
		b.levelZero = b.levelOne = b.levelTwo = b.levelThree = b.levelFour = new[] { attaque };
		b.expGainRate = new float[] { 100, 0, 0, 0, 0 };
		b.interatk = new float[] { 1, 1, 1, 1, 1 };
		b.fayaaSizeFactor = new float[] { 1, 2, 3, 4, 5 };
		b.normalSpeed = 1;
		b.superSpeed = 20;
		b.seuil = 0.1f;
		b.fayaballzSpeed = 5;
		b.fireballz = PrefabFaya(new Vector2(0, 0));
		b.masque = Prefab("Masque");
		return g;
	}

	static Boss Boss (BossAttacks attaque, BossStrat strat, Vector3 position) {
		GameObject prefab = PrefabBoss(attaque);
		prefab.GetComponent<Boss>().strat = strat;
		// Instantiate sets the clone active and places it. Its scripts get Awake and Start only on
		// the next frame, because the clone's awoken and started flags are reset.
		return ((GameObject)UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity)).GetComponent<Boss>();
	}

	static Fayaball[] Boules () {
		// ReferenceEquals drops the objects that have no Fayaball, and it does so without the
		// destroyed check that the stub's implicit bool conversion would add.
		return Vu.tous.Select(v => v.GetComponent<Fayaball>()).Where(f => !ReferenceEquals(f, null)).ToArray();
	}

	[Fact]
	public void Le_boss_vient_a_la_fin_du_temps_s_enerve_selon_sa_strategie_et_crache_cinq_boules () {
		HerosAuSol(0);
		TimeLimitOnTrust t = Niveau.Temps();
		t.boos = PrefabBoss(BossAttacks.Spread);
		// 0.01 s is less than one frame's 0.02 s, so the countdown runs out during the first
		// frame.
		TimeLimitOnTrust.time = 0.01f;
		Frames(2);
		Boss b = global::Boss.i;
		Assert.Equal(2, b.anger);
		Proche(-50, b.transform.position.x);
		Assert.Equal(BossAttacks.Spread, b.attack);

		Frames(8);
		Fayaball[] boules = Boules();
		Assert.Equal(5, boules.Length);
		// Scale 3 is the entry at index 2 of fayaaSizeFactor, the same number as the anger
		// asserted above. Each direction has length 5, the fayaballzSpeed set in PrefabBoss.
		Assert.All(boules, f => Assert.Equal(3, f.transform.localScale.x));
		Proche(-5, boules[0].direction.x);
		Proche(-5, boules[4].direction.y);
		Assert.Equal(BossAttacks.None, b.attack);
	}

	[Theory]
	[InlineData(BossAttacks.Hellrain, BossStrat.Chase1, 11, 0)]
	[InlineData(BossAttacks.Summon, BossStrat.Chase1, 0, 1)]
	[InlineData(BossAttacks.Summon, BossStrat.Chase2, 0, 3)]
	public void Pluie_et_invocation_selon_la_colere (BossAttacks attaque, BossStrat strat, int boules, int masques) {
		HerosAuSol(0);
		Boss(attaque, strat, new Vector3(0, 5, 0));
		Frames(12);
		Assert.Equal(boules, Boules().Length);
		// For the Summon rows no fireball exists, so Assert.All passes on the empty array and only
		// the mask count is checked.
		Assert.All(Boules(), f => Assert.Equal(new Vector2(0, -5), f.direction));
		Assert.Equal(masques, Vu.tous.Count(v => v.gameObject.name == "Masque"));
	}

	[Fact]
	public void La_castration_fonce_sur_le_heros_brise_la_pousse_puis_s_eloigne () {
		Perso p = HerosAuSol(0);
		Boss b = Boss(BossAttacks.Castration, BossStrat.Chase1, new Vector3(3, 0, 0));
		Frames(2);
		Proche(2.6f, b.transform.position.x);
		for (int k = 0; k < 50 && !p.pousseBrise; k++)
			Frames(1);
		Assert.True(TimeLimitOnTrust.pousseBrisee);
		Assert.Equal(4, p.pv);
		for (int k = 0; k < 200 && b.attack == BossAttacks.Castration; k++)
			Frames(1);
		Assert.True(b.transform.position.x - p.transform.position.x > 15);
	}

	[Fact]
	public void Apres_la_pousse_le_boss_arrive_furieux_a_droite_du_heros () {
		TimeLimitOnTrust.pousseBrisee = true;
		HerosAuSol(0);
		Boss b = Boss(BossAttacks.Spread, BossStrat.Chase1, new Vector3(-50, 0, 0));
		// Only this clone's array changes, because Instantiate gave the boss its own copy of the
		// prefab's expGainRate.
		b.expGainRate[0] = 0;
		Frames(1);
		Assert.Equal(2, b.anger);
		Assert.InRange(b.transform.position.x, 29.9f, 30);
	}

	[Fact]
	public void Le_boss_final_tourne_puis_tire_sur_le_heros_depuis_les_plateformes () {
		HerosAuSol(0);
		var g = new GameObject("BossFinal");
		g.transform.position = new Vector3(0, 6, 0);
		BossFinal bf = g.AddComponent<BossFinal>();
		// 0.2 s is ten frames at the stub's 0.02 s step, and the first check comes after a single
		// frame.
		bf.tempsTourne = bf.tempsReste = 0.2f;
		bf.tempsCogTransit = 0.1f;
		bf.fireballCooldownMax = 0.03f;
		bf.vitesseFaya = 5;
		bf.prefabFaya = PrefabFaya(new Vector2(0, 0));
		bf.cogRoot = new GameObject("Racine").transform;
		bf.tourne = new[] { Niveau.Enfant("tourne", null, new Vector3(-2, 6, 0)).transform };
		bf.plateformes = new[] { Niveau.Enfant("plateforme", null, new Vector3(2, 6, 0)).transform };
		bf.cogs = new[] { new GameObject("Cog").AddComponent<Cogs>() };
		Frames(1);
		Assert.True(bf.cogs[0].gameObject.activeSelf);
		Assert.False(bf.plateformes[0].gameObject.activeSelf);
		Proche(-2, bf.cogs[0].transform.position.x);
		Proche(21.6f, bf.cogRoot.eulerAngles.z);
		Frames(7);
		Proche(0.4f, bf.cogs[0].transform.position.x);

		Frames(9);
		Assert.False(bf.cogs[0].gameObject.activeSelf);
		Assert.True(bf.plateformes[0].gameObject.activeSelf);
		Fayaball[] boules = Boules();
		Assert.Equal(3, boules.Length);
		Assert.All(boules, f => Assert.Equal(new Vector2(0, -5), f.direction));
	}

	[Fact]
	public void Le_temps_s_ecoule_sonne_une_fois_et_fait_venir_le_boss_a_gauche () {
		TimeLimitOnTrust t = Niveau.Temps();
		t.boos = Prefab("Boss");
		TimeLimitOnTrust.time = 0.05f;
		// The stub's AudioSource writes a PlayOneShot line to the console, so capturing the output
		// counts how often the chime plays over eleven frames. The finally block puts the console
		// back even if an assert inside throws.
		var sortie = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(sortie);
		try {
			Frames(1);
			// One frame of 0.02 s takes 0.05 down to 0.03.
			Proche(0.03f, TimeLimitOnTrust.time);
			Frames(10);
		} finally {
			Console.SetOut(console);
		}
		Assert.Single(sortie.ToString().Split('\n'), l => l.Contains("PlayOneShot douzeCoups"));
		Assert.Equal(-50, Assert.Single(Vu.tous).transform.position.x);
	}

	[Fact]
	public void Hors_temps_des_le_debut_le_boss_vient_tout_de_suite_et_Reset_remet_tout () {
		// The time is zero before any frame runs, so no countdown is left when the first frame
		// starts.
		TimeLimitOnTrust.time = 0;
		Niveau.Temps().boos = Prefab("Boss");
		Frames(2);
		Assert.Single(Vu.tous);

		// Every field is first moved off its default, so each assert after Reset shows that Reset
		// restored that field.
		TimeLimitOnTrust.timeMax = 60;
		TimeLimitOnTrust.pousseBrisee = TimeLimitOnTrust.cross = TimeLimitOnTrust.midGame = true;
		TimeLimitOnTrust.earlyGame = false;
		TimeLimitOnTrust.lastTuto = 4;
		TimeLimitOnTrust.Reset();
		Assert.Equal(600, TimeLimitOnTrust.timeMax);
		Assert.Equal(600, TimeLimitOnTrust.time);
		Assert.False(TimeLimitOnTrust.pousseBrisee || TimeLimitOnTrust.cross || TimeLimitOnTrust.midGame);
		Assert.True(TimeLimitOnTrust.earlyGame);
		Assert.Equal(1, TimeLimitOnTrust.lastTuto);
	}

	[Fact]
	public void L_horloge_montre_l_aiguille_de_la_tranche_en_cours () {
		GameObject[] aiguilles = Enumerable.Range(0, 13).Select(k => new GameObject("heure" + k)).ToArray();
		new GameObject("Horloge").AddComponent<Horloge>().heures = aiguilles;
		int[] Visibles () => Enumerable.Range(0, 13).Where(k => aiguilles[k].activeSelf).ToArray();
		// These asserts place the switch from hand 3 to hand 4 between 401 and 399 seconds, and
		// show hand 3 at 420 as well.
		TimeLimitOnTrust.time = 420;
		Frames(1);
		Assert.Equal(new[] { 3 }, Visibles());
		TimeLimitOnTrust.time = 401;
		Frames(1);
		Assert.Equal(new[] { 3 }, Visibles());
		TimeLimitOnTrust.time = 399;
		Frames(1);
		Assert.Equal(new[] { 4 }, Visibles());
	}
}
