using UnityEngine;

public class TimeLimitOnTrust : MonoBehaviour {
	public static bool pousseBrisee = false;
	/// <summary>
	/// The countdown is static, so it keeps running across scene loads until Reset.
	/// </summary>
	public static float timeMax = 600;
	public static float time = timeMax;
	public static bool cross = false;
	public AudioSource playaa;
	public AudioClip douzeCoups;
	public static int lastTuto = 1;
	public static bool earlyGame = true;
	public static bool midGame = false;

	/// <summary>
	/// Restores every static back to the start-of-game state.
	/// </summary>
	public static void Reset() {
		timeMax = 600;
		time = timeMax;
		pousseBrisee = false;
		cross = false;
		lastTuto = 1;
		earlyGame = true;
		midGame = false;
	}

	public bool timeIsPassing = true;

	public GameObject boos;

	// Use this for initialization
	public void Start () {
		// If the clock already ran out before this scene, the boss spawns straight away, and the
		// countdown stops so that Update neither rings again nor spawns a second boss.
		if (timeIsPassing && time <= 0) {
			Instantiate(boos,Vector3.left*50,Quaternion.identity);
			timeIsPassing = false;
		}
	}
	
	// Update is called once per frame
	public void Update () {
	
		if (timeIsPassing) {
			time -= Time.deltaTime;
			if (time <= 0) {
				// The chime plays only once because timeIsPassing is cleared in the same step.
				playaa.PlayOneShot(douzeCoups);
				timeIsPassing = false;
				Instantiate(boos,Vector3.left*50,Quaternion.identity);
			}
		}
	}
}
