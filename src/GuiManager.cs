using UnityEngine;

public class GuiManager : MonoBehaviour {
	// The level that the menu chose in each of the four modes.
	public static int levelnum1;
	public static int levelnum2;
	public static int levelnum3;
	public static int levelnum4;
}
