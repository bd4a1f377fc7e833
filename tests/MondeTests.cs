/*
 * Checks the level's world objects: wall clusters, the whip's trigger, exits with their fade, the
 * mid and end markers, the return zone, ambience colours, random decor and the ending. Each test
 * assembles only what it needs with Niveau helpers and the local Fouet and Marqueur factories,
 * then steps frames. It asserts on destroyed objects (a destroyed UnityEngine.Object compares
 * false), scene names, the Fondue.i fade and TimeLimitOnTrust flags.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The world: walls, the whip's trigger, exits, phases, ambience, decor, ending.</summary>
public class MondeTests : SceneTest {
	[Fact]
	public void Le_cluster_donne_ses_drapeaux_et_un_coup_casse_tous_ses_murs () {
		MurDestructible a = Niveau.Mur(new Vector3(5, 1.5f, 0)), b = Niveau.Mur(new Vector3(7, 1.5f, 0));
		WallCluster c = Niveau.Cluster(a, b);
		c.solide = c.inflammable = true;
		// After one frame the cluster's flags are copied onto its walls and b.cluster refers back
		// to it.
		Frames(1);
		Assert.Same(c, b.cluster);
		Assert.True(b.solide && b.inflammable);
		// BAM on one wall destroys every wall in its cluster.
		a.BAM();
		Frames(1);
		Assert.False(a);
		Assert.False(b);
	}

	[Fact]
	public void Le_mur_autodestructible_casse_quand_le_heros_y_entre () {
		Perso p = HerosAuSol(0);
		var g = new GameObject("Autodestulol");
		g.transform.position = new Vector3(3, 0.5f, 0);
		g.transform.localScale = new Vector3(2, 2, 1);
		MurAutodestulol m = g.AddComponent<MurAutodestulol>();
		// The wall survives while the hero is at x = 0 and is destroyed the frame after he is
		// placed at x = 3, inside its 2×2 scale.
		Frames(2);
		Assert.True(m);
		p.transform.position = new Vector3(3, 0, 0);
		Frames(1);
		Assert.False(m);
	}

	/// <summary>
	/// A whip hitbox apart from the hero's attack, 1 by 0.4 on layer 0. The Rigidbody2D lets Unity
	/// report its trigger contacts.
	/// </summary>
	static GameObject Fouet (Vector3 position) {
		GameObject g = Niveau.Boite("Fouet", 0, position, new Vector2(1, 0.4f));
		g.AddComponent<Rigidbody2D>();
		g.AddComponent<Fouet>();
		return g;
	}

	[Fact]
	public void Le_fouet_casse_le_mur_qu_il_touche_le_solide_avec_le_bonbon_l_inflammable_avec_le_sort () {
		Perso p = HerosAuSol(0);
		MurDestructible solide = Niveau.Mur(new Vector3(3, 1.5f, 0)), inflammable = Niveau.Mur(new Vector3(8, 1.5f, 0));
		Niveau.Cluster(solide).solide = true;
		Niveau.Cluster(inflammable).inflammable = true;
		GameObject fouet = Fouet(new Vector3(20, 1, 0));
		// Parks the whip far away for a frame, then puts it half a unit left of the wall's centre.
		// Each call therefore makes a fresh entering contact.
		void Touche (MurDestructible mur) {
			fouet.transform.position = new Vector3(20, 1, 0);
			Frames(1);
			fouet.transform.position = mur.transform.position + Vector3.left * 0.5f;
			Frames(1);
		}
		Touche(solide);
		Touche(inflammable);
		Assert.True(solide);
		Assert.True(inflammable);
		// bonbon lets the whip break the solide wall and sort the inflammable one; without them
		// both survived.
		p.bonbon = p.sort = true;
		Touche(solide);
		Touche(inflammable);
		Assert.False(solide);
		Assert.False(inflammable);
	}

	[Fact]
	public void La_sortie_fond_dans_sa_couleur_puis_charge_l_arrivee () {
		Perso p = HerosAuSol(0);
		ChangeSceneTrigger s = Niveau.Sortie(new Vector3(5, 1, 0), "Chateau1");
		s.fonduColor = new Color(1, 0, 0, 1);
		Frames(10);
		// Before the hero arrives, the fade coef is negative. Touching the exit takes its colour
		// and a positive coef, and once Chateau1 is loaded the fade value is 1.
		Assert.True(Fondue.i.coef < 0);
		p.transform.position = new Vector3(5, 0, 0);
		Frames(1);
		Assert.Equal(s.fonduColor, Fondue.i.couleur);
		Assert.True(Fondue.i.coef > 0);
		for (int k = 0; k < 200 && Application.loadedLevelName != "Chateau1"; k++)
			Frames(1);
		Assert.Equal("Chateau1", Application.loadedLevelName);
		Assert.Equal(1, Fondue.i.value);
	}

	/// <summary>
	/// A phase marker at x = 10. end selects the end-game behaviour, and cst is the exit it may
	/// retarget.
	/// </summary>
	static MidEndGameGo Marqueur (bool end, ChangeSceneTrigger cst) {
		var g = new GameObject("Marqueur");
		g.transform.position = new Vector3(10, 0, 0);
		MidEndGameGo m = g.AddComponent<MidEndGameGo>();
		m.end = end;
		m.cst = cst;
		return m;
	}

	[Fact]
	public void Le_marqueur_du_milieu_donne_la_croix_et_justRingIt_laisse_cinq_secondes () {
		Perso p = HerosAuSol(0);
		// justRingIt fires without the hero reaching x = 10. One frame ends the early game, starts
		// midGame, gives the cross globally and to the hero, and sets time to 5.
		Marqueur(false, null).justRingIt = true;
		Frames(1);
		Assert.False(TimeLimitOnTrust.earlyGame);
		Assert.True(TimeLimitOnTrust.midGame);
		Assert.True(TimeLimitOnTrust.cross);
		Assert.True(p.crossHave);
		Assert.Equal(5, TimeLimitOnTrust.time);
	}

	[Fact]
	public void Le_marqueur_de_fin_tient_le_temps_amene_le_heros_et_vise_Chato5_apres_le_debut_seulement () {
		foreach (bool debut in new[] { true, false }) {
			// Both phases run in one test, so the scene and global state are cleared by hand
			// between them.
			Scene.Clear();
			TimeLimitOnTrust.Reset();
			TimeLimitOnTrust.earlyGame = debut;
			Perso p = HerosAuSol(0);
			ChangeSceneTrigger s = Niveau.Sortie(new Vector3(30, 1, 0), "Niveau9");
			Niveau.Temps();
			Marqueur(true, s);
			Frames(5);
			// Early game: the exit keeps Niveau9, the hero stays at 0 and time runs from 600 to
			// 599.9 in 5 frames of 0.02 s. Otherwise the exit becomes Chato5, the hero is moved to
			// x = 10 and time is held at 20.
			Assert.Equal(debut ? "Niveau9" : "Chato5", s.arrivee);
			Proche(debut ? 0 : 10, p.transform.position.x);
			Proche(debut ? 599.9f : 20, TimeLimitOnTrust.time);
		}
	}

	[Fact]
	public void La_zone_de_retour_renvoie_le_heros_en_t () {
		Perso p = HerosAuSol(0);
		GameObject z = Niveau.Boite("Retour", 0, new Vector3(5, 0.5f, 0), new Vector2(2, 2));
		PersoReturnToThere r = z.AddComponent<PersoReturnToThere>();
		r.box = z.GetComponent<BoxCollider2D>();
		// t has no parent, at x = -3. The hero at x = 0 is outside the 2×2 zone around x = 5 and
		// stays put; placed inside, he is sent to t.
		r.t = Niveau.Enfant("t", null, new Vector3(-3, 0, 0)).transform;
		Frames(2);
		Proche(0, p.transform.position.x);
		p.transform.position = new Vector3(5, 0, 0);
		Frames(1);
		Proche(-3, p.transform.position.x);
	}

	[Theory]
	[InlineData(Environnement.Cimetierre)]
	[InlineData(Environnement.Chateau)]
	public void L_ambiance_colore_la_brume_et_le_fond_et_retient_le_tuto (Environnement env) {
		Perso p = HerosAuSol(0);
		var cam = new GameObject("Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<Camelol>();
		Ambient a = cam.AddComponent<Ambient>();
		a.env = env;
		a.tuto = 4;
		a.fogCimetierre = new Color(1, 0, 0, 1);
		a.fogExterieur = new Color(0, 1, 0, 1);
		a.fogChateau = new Color(0, 0, 1, 1);
		a.fondCim = new Color(0.1f, 0, 0, 1);
		a.fondExt = new Color(0, 0.1f, 0, 1);
		a.fondCha = new Color(0, 0, 0.1f, 1);
		// One frame applies the environment's pair, fog colour on p.fog[0] and background on the
		// camera, never the exterior colours also given. The tuto number is copied into
		// TimeLimitOnTrust.lastTuto.
		Frames(1);
		bool cim = env == Environnement.Cimetierre;
		Assert.Equal(cim ? a.fogCimetierre : a.fogChateau, p.fog[0].color);
		Assert.Equal(cim ? a.fondCim : a.fondCha, cam.GetComponent<Camera>().backgroundColor);
		Assert.Equal(4, TimeLimitOnTrust.lastTuto);
	}

	[Fact]
	public void Le_decor_au_hasard_suit_chanceDeco () {
		GameObject[] toujours = { new GameObject("a"), new GameObject("b") }, jamais = { new GameObject("c"), new GameObject("d") };
		RandomDeco tout = new GameObject("Deco").AddComponent<RandomDeco>(), rien = new GameObject("Deco").AddComponent<RandomDeco>();
		tout.deco = toujours;
		tout.chanceDeco = 1;
		rien.deco = jamais;
		rien.chanceDeco = 0;
		// chanceDeco 1 destroys every object in deco and 0 keeps them all, so both extremes give a
		// fixed result despite the random draw.
		Frames(1);
		Assert.DoesNotContain(toujours, g => g);
		Assert.All(jamais, g => Assert.True(g));
	}

	[Fact]
	public void Le_mur_final_lance_la_cinematique_et_ses_evenements () {
		HerosAuSol(0);
		var cine = new GameObject("Cinematique");
		CinematiqueFinale c = cine.AddComponent<CinematiqueFinale>();
		c.anim = cine.AddComponent<Animator>();
		cine.SetActive(false);
		GameObject mur = Niveau.Boite("MurFinal", Niveau.CoucheMurs, new Vector3(1.8f, 1.5f, 0), new Vector2(1, 3));
		mur.AddComponent<MurFinal>().f = c;
		// cogsLaunched starts true, so the assert shows a new FinalCam clears it.
		FinalCam.cogsLaunched = true;
		new GameObject("Camera").AddComponent<FinalCam>();
		Frames(1);
		Assert.False(FinalCam.cogsLaunched);

		// The hero's whip breaks MurFinal at x = 1.8, which activates the hidden cinematic and
		// sets its Animator bool a.
		Input.PressButton("Attack");
		Frames(20);
		Assert.False(mur);
		Assert.True(cine.activeSelf);
		Assert.True(c.anim.GetBool("a"));
		// CogsTK sets its Animator bool at once, while GoGameO loads Gamo by the next frame.
		cine.SendMessage("CogsTK");
		Assert.True(c.anim.GetBool("CogsTK"));
		cine.SendMessage("GoGameO");
		Frames(1);
		Assert.Equal("Gamo", Application.loadedLevelName);
	}
}
