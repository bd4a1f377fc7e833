// The scene's part, which the editor does for the engine: builds one small level in code and plays it
// with scripted input, as a player would, on the engine's stand-in (stubs/UnityEngine).
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The level's pieces, put together as the editor would; the tests build their scenes with them too.
/// </summary>
public static class Niveau {
	public const int CoucheSol = 8, CouchePerso = 9, CoucheMurs = 10, CoucheEnnemis = 11;

	public static GameObject Boite (string name, int layer, Vector3 position, Vector2 size) {
		var g = new GameObject(name) { layer = layer };
		g.transform.position = position;
		g.AddComponent<BoxCollider2D>().size = size;
		return g;
	}

	public static GameObject Enfant (string name, Transform parent, Vector3 offset) {
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = offset;
		return g;
	}

	/// <summary>
	/// The hero, feet at position: his Animator, his collider on his layer, gfxFlip, fouetOrigin, the
	/// fog and his Cross.
	/// </summary>
	public static Perso Heros (Vector3 position) {
		GameObject g = Boite("Perso", CouchePerso, position, new Vector2(1, 2));
		g.AddComponent<Animator>();
		Perso p = g.AddComponent<Perso>();
		p.vitesse = 5;
		p.vitesseSaut = 12;
		p.grav = 30;
		p.airControl = 2;
		p.colliderRadius = 0.5f;
		p.jumpBuffer = 0.1f;
		p.hurtJump = 6;
		p.hurtSpeed = 4;
		p.fogCoef = 1;
		p.collisionLM = 1 << CoucheSol | 1 << CoucheMurs;
		p.attackLM = 1 << CoucheMurs | 1 << CoucheEnnemis;
		p.persoLM = 1 << CouchePerso;
		p.gfxFlip = Enfant("gfx", g.transform, Vector3.zero).transform;
		p.fouetOrigin = Enfant("fouetOrigin", g.transform, new Vector3(0.4f, 0.6f, 0)).transform;
		p.fogRacine = Enfant("fog", g.transform, Vector3.zero).transform;
		p.fog = new[] { Enfant("brume", p.fogRacine, Vector3.zero).AddComponent<SpriteRenderer>() };
		GameObject c = Enfant("Cross", g.transform, Vector3.zero);
		p.cross = c.AddComponent<Cross>();
		p.cross.distance = 4;
		p.cross.vitesse = 10;
		p.cross.gfx = Enfant("gfx", c.transform, Vector3.zero).transform;
		p.cross.box = c.AddComponent<BoxCollider2D>();
		return p;
	}

	public static MurDestructible Mur (Vector3 position) {
		return Boite("Mur", CoucheMurs, position, new Vector2(1, 3)).AddComponent<MurDestructible>();
	}

	public static WallCluster Cluster (params MurDestructible[] murs) {
		WallCluster cluster = new GameObject("Murs").AddComponent<WallCluster>();
		cluster.murs = murs;
		return cluster;
	}

	public static TimeLimitOnTrust Temps () {
		var g = new GameObject("Temps");
		TimeLimitOnTrust t = g.AddComponent<TimeLimitOnTrust>();
		t.playaa = g.AddComponent<AudioSource>();
		t.douzeCoups = new AudioClip { name = "douzeCoups" };
		return t;
	}

	/// <summary>The exit, with the fade it works through.</summary>
	public static ChangeSceneTrigger Sortie (Vector3 position, string arrivee) {
		ChangeSceneTrigger sortie = Boite("Sortie", 0, position, new Vector2(2, 4)).AddComponent<ChangeSceneTrigger>();
		sortie.arrivee = arrivee;
		sortie.fonduColor = new Color(0, 0, 0, 1);
		new GameObject("Fondue").AddComponent<Fondue>().blanc = new Texture { name = "blanc" };
		return sortie;
	}

	/// <summary>
	/// Runs one frame. While the hero's AttackPhase is up, the whip's clip sends him FouetPhase 1 to 5,
	/// one every three frames, as its animation events do.
	/// </summary>
	public static void Frame () {
		if (Perso.i && Perso.i.GetComponent<Animator>().GetFloat("AttackPhase") > 0.5f) {
			if (image % 3 == 0)
				Perso.i.SendMessage("FouetPhase", image / 3 + 1);
			image++;
		} else {
			image = 0;
		}
		Scene.RunFrame();
	}
	static int image;

	/// <summary>
	/// The level: a floor, the hero above it, the camera with its ambience, the countdown, two walls
	/// of one cluster across the way and the exit beyond them.
	/// </summary>
	public static WallCluster Construire () {
		Boite("Sol", CoucheSol, new Vector3(15, -0.5f, 0), new Vector2(50, 1));
		Heros(new Vector3(0, 2, 0));
		var cam = new GameObject("Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<Camelol>();
		Ambient ambient = cam.AddComponent<Ambient>();
		ambient.fogCimetierre = new Color(0.5f, 0.5f, 0.6f, 1);
		ambient.fondCim = new Color(0.1f, 0.1f, 0.2f, 1);
		ambient.tuto = 1;
		Temps();
		Sortie(new Vector3(16, 1, 0), "Niveau2");
		return Cluster(Mur(new Vector3(8, 1.5f, 0)), Mur(new Vector3(9, 1.5f, 0)));
	}
}

public static class Program {
	public static void Main () {
		Application.LoadLevel("Niveau1");
		Scene.RunFrame();
		WallCluster cluster = Niveau.Construire();
		Input.SetAxis("Horizontal", 1);
		float dernierX = float.NaN;
		for (int frame = 1; frame <= 1500 && Application.loadedLevelName == "Niveau1"; frame++) {
			Niveau.Frame();
			Vector3 pos = Perso.i.transform.position;
			// Blocked by the walls: whip them.
			if (pos.x == dernierX && cluster.murs.Any(m => m))
				Input.PressButton("Attack");
			dernierX = pos.x;
			if (frame % 50 == 1)
				Console.WriteLine("{0:0.00} s: temps {1:0.0}, x {2:0.00}, y {3:0.00}, pv {4}, murs {5}, fondu {6:0.00}", frame * Time.deltaTime,
					TimeLimitOnTrust.time, pos.x, pos.y, Perso.i.pv, cluster.murs.Count(m => m), Fondue.i.value);
		}
		Console.WriteLine("Niveau chargé : " + Application.loadedLevelName);
	}
}
