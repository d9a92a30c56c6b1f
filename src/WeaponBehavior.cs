using UnityEngine;

public class WeaponBehavior : MonoBehaviour {
	// The player carries this weapon.
	public bool haveWeapon;
	// The last hit was a head shot or a body shot.
	public static bool HeadShot;
	public static bool BodyShot;
}
