using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The stand-in's scene is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene and the game's start state.</summary>
public abstract class SceneTest {
	protected SceneTest () {
		Scene.Clear();
		TimeLimitOnTrust.Reset();
		Vu.tous.Clear();
	}

	protected static void Frames (int n) {
		for (int k = 0; k < n; k++)
			Niveau.Frame();
	}

	/// <summary>A floor whose top is y = 0, and the hero standing on it at x.</summary>
	protected static Perso HerosAuSol (float x) {
		Niveau.Boite("Sol", Niveau.CoucheSol, new Vector3(0, -0.5f, 0), new Vector2(100, 1));
		return Niveau.Heros(new Vector3(x, 0, 0));
	}

	/// <summary>A ghost at position, flying at speed.</summary>
	protected static EnnemiFantome Fantome (Vector3 position, float speed) {
		GameObject g = Niveau.Boite("Fantome", Niveau.CoucheEnnemis, position, new Vector2(0.5f, 0.5f));
		EnnemiFantome f = g.AddComponent<EnnemiFantome>();
		f.box = g.GetComponent<BoxCollider2D>();
		f.img = Niveau.Enfant("img", g.transform, Vector3.zero).transform;
		f.speed = speed;
		return f;
	}

	/// <summary>An inactive object, as a prefab is, whose clones register in Vu.tous.</summary>
	protected static GameObject Prefab (string name) {
		var g = new GameObject(name);
		g.AddComponent<Vu>();
		g.SetActive(false);
		return g;
	}

	/// <summary>A fireball flying along direction, which vanishes on the floor.</summary>
	protected static GameObject Faya (Vector3 position, Vector2 direction) {
		GameObject g = Niveau.Boite("Fayaball", 0, position, new Vector2(0.5f, 0.5f));
		Fayaball f = g.AddComponent<Fayaball>();
		f.box = g.GetComponent<BoxCollider2D>();
		f.direction = direction;
		f.lm = 1 << Niveau.CoucheSol;
		return g;
	}

	protected static GameObject PrefabFaya (Vector2 direction) {
		GameObject g = Faya(Vector3.zero, direction);
		g.AddComponent<Vu>();
		g.SetActive(false);
		return g;
	}

	protected static void Proche (float attendu, float mesure) {
		Assert.InRange(mesure, attendu - 0.001f, attendu + 0.001f);
	}
}

/// <summary>A test's marker: every clone of a prefab that carries it registers when it starts.</summary>
public class Vu : MonoBehaviour {
	public static readonly List<Vu> tous = new List<Vu>();

	void Start () {
		tous.Add(this);
	}
}
