using UnityEngine;

public class LoadnewScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		Invoke("loadScene",2);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void loadScene()
	{
		// Moves on to the next scene in build order after the 2-second delay set in Start.
		Application.LoadLevel(Application.loadedLevel+1);
	}
}
