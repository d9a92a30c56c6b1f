using UnityEngine;

public class FPSPlayer : MonoBehaviour {
	// The player died.
	public static bool PD;
}
