using UnityEngine;

public class CharacterDamage : MonoBehaviour {
	// Enemies left in the level.
	public static int deathcount;
	// An enemy just died.
	public static bool killed;
	// The level is cleared.
	public static bool LC;
}
