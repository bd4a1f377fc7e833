using UnityEngine;

/// <summary>
/// A cog of the final boss, which BossFinal shows, hides and moves.
/// </summary>
public class Cogs : MonoBehaviour {
}
