using UnityEngine;

/// <summary>
/// Singleton holding the final cutscene animator; CineFinale shows this object and fires trigger a.
/// </summary>
public class CinematiqueFinale : MonoBehaviour {
	public Animator anim;
	public static CinematiqueFinale i;
	public GameObject boss;

	// Use this for initialization
	public void Awake () {
		i = this;
		FinCinematique();
	}
	
	public void FinCinematique () {
		Debug.Log("GO !");

	}

	public void CineFinale(){
		// this converts to true through UnityEngine.Object's implicit bool operator.
		gameObject.SetActive(this);
		anim.SetTrigger("a");
	}

	public void GoGameO() {
		Application.LoadLevel("Gamo");
	}

	public void CogsTK(){
		anim.SetTrigger("CogsTK");
	}
}
