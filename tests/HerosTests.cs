/*
 * Drives the hero through the Input calls and checks walking, jumping, the whip, the returning
 * cross, contact damage and both death outcomes. HerosAuSol puts the hero on a floor whose top is
 * y = 0. Global flags live in TimeLimitOnTrust, which the base constructor resets, so tests set
 * cross, time or phase there before acting.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The hero: moving, whip, cross, hurt and death.</summary>
public class HerosTests : SceneTest {
	[Fact]
	public void Marche_se_retourne_saute_et_retombe_sur_le_sol () {
		Perso p = HerosAuSol(0);
		Input.SetAxis("Horizontal", 1);
		Frames(50);
		// Fifty frames at full input reach x = 5, that is 5 units/s with 0.02 s frames.
		Proche(5, p.transform.position.x);
		Input.SetAxis("Horizontal", -1);
		Frames(1);
		Assert.False(p.droite);
		// Facing left shows as gfxFlip's x scale of -1.
		Assert.Equal(-1, p.gfxFlip.localScale.x);

		Input.SetAxis("Horizontal", 0);
		Input.PressButton("Jump");
		Frames(10);
		Assert.True(p.transform.position.y > 1);
		Frames(60);
		// After 70 frames the jump is over and the hero rests exactly on the floor top.
		Assert.Equal(0, p.transform.position.y);
	}

	[Fact]
	public void Un_mur_l_arrete_et_l_attaque_le_fige () {
		Perso p = HerosAuSol(0);
		Niveau.Mur(new Vector3(3, 1.5f, 0));
		Input.SetAxis("Horizontal", 1);
		Frames(60);
		// The hero stops around x = 2, short of the wall centred at x = 3.
		Assert.InRange(p.transform.position.x, 1.9f, 2.05f);

		Input.SetAxis("Horizontal", 0);
		Input.PressButton("Attack");
		Frames(2);
		float x = p.transform.position.x;
		// Once an attack has begun, horizontal input must leave x unchanged for the next 8 frames.
		Input.SetAxis("Horizontal", -1);
		Frames(8);
		Assert.Equal(x, p.transform.position.x);
	}

	[Fact]
	public void Le_fouet_casse_tout_le_cluster_et_tue_le_fantome () {
		HerosAuSol(0);
		MurDestructible proche = Niveau.Mur(new Vector3(1.8f, 1.5f, 0)), loin = Niveau.Mur(new Vector3(10, 1.5f, 0));
		// Only proche is within the whip's reach. loin at x = 10 breaks only because it shares the
		// cluster.
		Niveau.Cluster(proche, loin);
		EnnemiFantome f = Fantome(new Vector3(1, 0.6f, 0), 0);
		Input.PressButton("Attack");
		Frames(20);
		Assert.False(proche);
		Assert.False(loin);
		Assert.False(f);
	}

	[Fact]
	public void Le_mur_solide_veut_la_croix_et_la_pousse_brisee_empeche_le_fouet () {
		Perso p = HerosAuSol(0);
		MurDestructible mur = Niveau.Mur(new Vector3(1.8f, 1.5f, 0));
		// A solide cluster resists the whip until TimeLimitOnTrust.cross is set, after which the
		// same attack breaks it.
		Niveau.Cluster(mur).solide = true;
		Input.PressButton("Attack");
		Frames(20);
		Assert.True(mur);
		TimeLimitOnTrust.cross = true;
		Input.PressButton("Attack");
		Frames(20);
		Assert.False(mur);

		// With pousseBrise set, AttackPhase stays 0, so Attack starts nothing.
		p.pousseBrise = true;
		Input.PressButton("Attack");
		Frames(2);
		Assert.Equal(0, p.GetComponent<Animator>().GetFloat("AttackPhase"));
	}

	[Fact]
	public void La_croix_part_dans_le_sens_du_regard_et_revient () {
		TimeLimitOnTrust.cross = true;
		Perso p = HerosAuSol(0);
		// Holding left at the throw sends the cross left. Its smallest x, about -4.1, is where it
		// turns back; it is then caught and deactivated.
		Input.SetAxis("Horizontal", -1);
		Input.PressButton("Item");
		Frames(1);
		Input.SetAxis("Horizontal", 0);
		Frames(1);
		Assert.False(p.crossHave);
		float loin = 0;
		for (int k = 0; k < 200 && !p.crossHave; k++) {
			Frames(1);
			loin = Math.Min(loin, p.cross.transform.position.x);
		}
		Proche(-4.1f, loin);
		Assert.True(p.crossHave);
		Assert.False(p.cross.gameObject.activeSelf);
	}

	[Fact]
	public void La_croix_casse_un_mur_et_revient_mais_ne_part_pas_sans_croix () {
		Perso p = HerosAuSol(0);
		MurDestructible mur = Niveau.Mur(new Vector3(2, 1.5f, 0));
		Niveau.Cluster(mur);
		// Without crossHave, Item throws nothing and the cross stays inactive.
		Input.PressButton("Item");
		Frames(3);
		Assert.False(p.cross.gameObject.activeSelf);

		p.crossHave = true;
		Input.PressButton("Item");
		Frames(2);
		float loin = 0;
		for (int k = 0; k < 200 && !p.crossHave; k++) {
			Frames(1);
			loin = Math.Max(loin, p.cross.transform.position.x);
		}
		Assert.False(mur);
		// The wall at x = 2 cuts the throw short, between 0.9 and 1.5, and the cross still comes
		// back.
		Assert.InRange(loin, 0.9f, 1.5f);
		Assert.True(p.crossHave);
	}

	[Fact]
	public void Un_contact_coute_un_pv_puis_invincible_et_repousse () {
		Perso p = HerosAuSol(0);
		// The 6×6 box keeps the hero inside the ghost. pv still at 4 after 10 more frames shows
		// invincibility, and x below -0.5 shows the knockback.
		Fantome(new Vector3(0.5f, 0.5f, 0), 0).box.size = new Vector2(6, 6);
		Frames(1);
		Assert.Equal(4, p.pv);
		Frames(10);
		Assert.Equal(4, p.pv);
		Assert.True(p.transform.position.x < -0.5f);
	}

	[Fact]
	public void Mort_en_milieu_de_partie_recharge_le_niveau () {
		// Loading Niveau3 first gives the death a level to reload.
		Application.LoadLevel("Niveau3");
		Frames(1);
		TimeLimitOnTrust.earlyGame = false;
		TimeLimitOnTrust.midGame = true;
		Perso p = HerosAuSol(0);
		p.pv = 1;
		Fantome(new Vector3(0.5f, 0.5f, 0), 0);
		Frames(1);
		// At 1 pv one contact kills: the hero is destroyed, Niveau3 is reloaded and midGame stays
		// set.
		Assert.False(p);
		Assert.Equal("Niveau3", Application.loadedLevelName);
		Assert.True(TimeLimitOnTrust.midGame);
	}

	[Fact]
	public void Mort_hors_temps_en_debut_de_partie_remet_tout_et_renvoie_au_dernier_tuto () {
		// With time at 0 in the early game, death loads Tuto followed by lastTuto, clears the
		// cross and restores time to 600.
		TimeLimitOnTrust.time = 0;
		TimeLimitOnTrust.lastTuto = 3;
		TimeLimitOnTrust.cross = true;
		Perso p = HerosAuSol(0);
		p.pv = 1;
		Fantome(new Vector3(0.5f, 0.5f, 0), 0);
		Frames(1);
		Assert.Equal("Tuto3", Application.loadedLevelName);
		Assert.False(TimeLimitOnTrust.cross);
		Assert.Equal(600, TimeLimitOnTrust.time);
	}
}
