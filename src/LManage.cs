/*
 * Sets up the level chosen in the menu, tracks shot score and gold, and switches between the
 * gameplay, pause, fail and complete panels. Start reads the four GuiManager level numbers and
 * turns on the shared root Levels[0] plus the chosen Levels[n]. It also shows that level's intro
 * panel, sets CharacterDamage.deathcount and moves the Player to the level's pose, then equips
 * armoury weapons from saved tiers. Update polls static flags set by WeaponBehavior,
 * CharacterDamage and FPSPlayer, clears each one so it acts once, and uses Invoke to time popups
 * and the end-of-level panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class LManage : MonoBehaviour {
	/// <summary>
	/// Levels[1] to Levels[5] are level roots whose own transform is also the player's spawn
	/// position and rotation.
	/// </summary>
	public GameObject [] Levels;
	public GameObject Player;

	/// <summary>
	/// Indices used here: 0 and 4 are shown during play, 1 is pause, 2 is fail and 3 is complete,
	/// so the array needs at least five entries.
	/// </summary>
	public GameObject [] panels;
	/// <summary>
	/// enemynum[n-1] becomes CharacterDamage.deathcount when level n is loaded.
	/// </summary>
	public int [] enemynum;
	public GameObject Headshot;
	public GameObject BodyShot;

	/// <summary>
	/// Static totals survive scene loads within a session; this class writes them to PlayerPrefs
	/// but does not read them back.
	/// </summary>
	public static int totalscore;
	public static int totalgold;

	public GameObject[] IntsPanel;

	/// <summary>
	/// Set true by levelcom and cleared only by Home in this class.
	/// </summary>
	public static bool lvlcom;

	// Use this for initialization
	void Start () {

		// A missing Removeads key reads as 0, so ads stay on by default; the banner is hidden
		// while playing.
		if (PlayerPrefs.GetInt ("Removeads") == 0) {

			AdsManager.Instance.hideBanner();

		}

		// A sound value of 2 mutes and 3 unmutes; any other value leaves the listener as it was.
		if (PlayerPrefs.GetInt ("sound", 0) == 2) {
			AudioListener.pause = true;
		}
		
		if (PlayerPrefs.GetInt ("sound", 0) == 3) {
			AudioListener.pause = false;
		}
	
			// The first matching number wins across all four modes; e.g. levelnum2 = 3 with the
			// rest 0 fails the first two tests and loads Levels[3], IntsPanel[2] and enemynum[2].
			// If no mode holds 1 to 5, no level is activated and deathcount is unchanged.
			if(GuiManager.levelnum4 == 1 || GuiManager.levelnum1 == 1 || GuiManager.levelnum2 == 1 || GuiManager.levelnum3 == 1){

			Levels[0].SetActive(true);
			Levels[1].SetActive(true);
			IntsPanel[0].SetActive(true);
			CharacterDamage.deathcount = enemynum[0];
			Player.transform.position = Levels [1].transform.position;
			Player.transform.rotation = Levels [1].transform.rotation;

		}

			else if(GuiManager.levelnum4 == 2 || GuiManager.levelnum1 == 2 || GuiManager.levelnum2 == 2 || GuiManager.levelnum3 == 2){
			
			Levels[0].SetActive(true);
			Levels[2].SetActive(true);
			IntsPanel[1].SetActive(true);
			CharacterDamage.deathcount = enemynum[1];
			Player.transform.position = Levels [2].transform.position;
			Player.transform.rotation = Levels [2].transform.rotation;
			
		}
		
		else if(GuiManager.levelnum4 == 3 || GuiManager.levelnum1 == 3 || GuiManager.levelnum2 == 3 || GuiManager.levelnum3 == 3){
			
			Levels[0].SetActive(true);
			Levels[3].SetActive(true);
			IntsPanel[2].SetActive(true);
			CharacterDamage.deathcount = enemynum[2];
			Player.transform.position = Levels [3].transform.position;
			Player.transform.rotation = Levels [3].transform.rotation;
			
		}
		
		else if(GuiManager.levelnum4 == 4 || GuiManager.levelnum1 == 4 || GuiManager.levelnum2 == 4 || GuiManager.levelnum3 == 4){
			Levels[0].SetActive(true);
			Levels[4].SetActive(true);
			IntsPanel[3].SetActive(true);
			CharacterDamage.deathcount = enemynum[3];
			Player.transform.position = Levels [4].transform.position;
			Player.transform.rotation = Levels [4].transform.rotation;
			
		}

		else if(GuiManager.levelnum4 == 5 || GuiManager.levelnum1 == 5 || GuiManager.levelnum2 == 5 || GuiManager.levelnum3 == 5){
			Levels[0].SetActive(true);
			Levels[5].SetActive(true);
			IntsPanel[4].SetActive(true);
			CharacterDamage.deathcount = enemynum[4];
			Player.transform.position = Levels [5].transform.position;
			Player.transform.rotation = Levels [5].transform.rotation;
			
		}
		
		//////SMG Fighter///////
		if(PlayerPrefs.GetInt("SMG",0) >= 2)
		{
			// The tier blocks run in ascending order and each later one overwrites the earlier
			// flags, so only the highest tier reached stays owned; e.g. SMG = 4 runs the 2, 3 and
			// 4 blocks and leaves only child 3 true. A value below 2 keeps the flags set in the
			// scene.
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(1).GetComponent<WeaponBehavior>().haveWeapon = true;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(2).GetComponent<WeaponBehavior>().haveWeapon = false;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(3).GetComponent<WeaponBehavior>().haveWeapon = false;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(4).GetComponent<WeaponBehavior>().haveWeapon = false;
		}
		
		if(PlayerPrefs.GetInt("SMG",0) >= 3)
		{
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(1).GetComponent<WeaponBehavior>().haveWeapon = false;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(2).GetComponent<WeaponBehavior>().haveWeapon = true;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(3).GetComponent<WeaponBehavior>().haveWeapon = false;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(4).GetComponent<WeaponBehavior>().haveWeapon = false;
		}

		if(PlayerPrefs.GetInt("SMG",0) >= 4)
		{
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(1).GetComponent<WeaponBehavior>().haveWeapon = false;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(2).GetComponent<WeaponBehavior>().haveWeapon = false;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(3).GetComponent<WeaponBehavior>().haveWeapon = true;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(4).GetComponent<WeaponBehavior>().haveWeapon = false;
		}

		if(PlayerPrefs.GetInt("SMG",0) >= 5)
		{
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(1).GetComponent<WeaponBehavior>().haveWeapon = false;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(2).GetComponent<WeaponBehavior>().haveWeapon = false;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(3).GetComponent<WeaponBehavior>().haveWeapon = false;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(4).GetComponent<WeaponBehavior>().haveWeapon = true;
		}

		///////////////Sniper Fighter /////////

		if(PlayerPrefs.GetInt("Sniper",0) >= 2)
		{
			// Same overwrite scheme as the SMG tiers, using armoury children 5 to 8.
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(5).GetComponent<WeaponBehavior>().haveWeapon = true;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(6).GetComponent<WeaponBehavior>().haveWeapon = false;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(7).GetComponent<WeaponBehavior>().haveWeapon = false;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(8).GetComponent<WeaponBehavior>().haveWeapon = false;
		}
		
		if(PlayerPrefs.GetInt("Sniper",0) >= 3)
		{
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(5).GetComponent<WeaponBehavior>().haveWeapon = false;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(6).GetComponent<WeaponBehavior>().haveWeapon = true;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(7).GetComponent<WeaponBehavior>().haveWeapon = false;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(8).GetComponent<WeaponBehavior>().haveWeapon = false;
		}
		
		if(PlayerPrefs.GetInt("Sniper",0) >= 4)
		{
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(5).GetComponent<WeaponBehavior>().haveWeapon = false;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(6).GetComponent<WeaponBehavior>().haveWeapon = false;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(7).GetComponent<WeaponBehavior>().haveWeapon = true;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(8).GetComponent<WeaponBehavior>().haveWeapon = false;
		}

		if(PlayerPrefs.GetInt("Sniper",0) >= 5)
		{
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(5).GetComponent<WeaponBehavior>().haveWeapon = false;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(6).GetComponent<WeaponBehavior>().haveWeapon = false;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(7).GetComponent<WeaponBehavior>().haveWeapon = false;
			GameObject.FindGameObjectWithTag("Armoury").transform.GetChild(8).GetComponent<WeaponBehavior>().haveWeapon = true;
		}

		
	}
	
	/// <summary>
	/// Runs 2.3 s after a headshot; it does not hide the popup while a newer headshot flag is still
	/// waiting for Update.
	/// </summary>
	public void HeadshotClose(){
		if(!WeaponBehavior.HeadShot){
			Headshot.SetActive(false);
		}
	}
	public void BodyshotClose(){
		if(!WeaponBehavior.BodyShot){
			BodyShot.SetActive(false);
		}
	}

	/// <summary>
	/// With timeScale at 0, scaled time stops, so pending Invoke timers also wait until Resume.
	/// </summary>
	public void Pause()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {

			AdsManager.Instance.showBanner();
			AdsManager.Instance.showUnityAdmob();
			
		}
		Time.timeScale = 0;
		panels [0].SetActive (false);
		panels [4].SetActive (false);
		panels [1].SetActive (true);
	}
	/// <summary>
	/// Reverses Pause: restores the gameplay panels, hides the pause panel and hides the banner
	/// when ads are on.
	/// </summary>
	public void Resume()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			
			AdsManager.Instance.hideBanner();
			
		}
		Time.timeScale = 1;
		panels [0].SetActive (true);
		panels [4].SetActive (true);
		panels [1].SetActive (false);
	}
	/// <summary>
	/// timeScale keeps its value across scene loads, so it is reset here or the reloaded scene
	/// would start frozen.
	/// </summary>
	public void Restart()
	{
		Application.LoadLevel (Application.loadedLevel);
		Time.timeScale = 1;
		
	}


	/// <summary>
	/// Returns to the MainMenu scene by name rather than loading another level scene.
	/// </summary>
	public void NextLevel()
	{
		Application.LoadLevel("MainMenu");
		Time.timeScale = 1;
		
		
	}

	/// <summary>
	/// Loads build index 0 and clears the completion flag.
	/// </summary>
	public void Home() {

		Application.LoadLevel(0);
		Time.timeScale = 1;
		lvlcom = false;
	}



	/// <summary>
	/// Called by Invoke from Update two seconds after the player-death flag is seen.
	/// </summary>
	public void levelfail()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {

			AdsManager.Instance.showBanner();
			AdsManager.Instance.showUnityAdmob();
			
		}
		Time.timeScale = 0;
		panels [0].SetActive (false);
		panels [4].SetActive (false);
		panels [2].SetActive (true);
	}
/// <summary>
/// Saves progress only for the first mode whose level number is above its stored value, so at most
/// one levelsN key changes per call; e.g. levelnum1 = 3 with levels1 stored as 2 saves 3, while
/// replaying level 2 saves nothing.
/// </summary>
public void levelcom()
	{
		// Both checks read the same key with the same 0 default, so the inner test always matches
		// the outer one.
		if (PlayerPrefs.GetInt ("Removeads",0) == 0) {
			
			if (PlayerPrefs.GetInt ("Removeads") == 0) {

				AdsManager.Instance.showUnityAdmob();
				AdsManager.Instance.showBanner();
				
			}
			
		}


		lvlcom = true;
		
		Time.timeScale = 0;
		panels [0].SetActive (false);
		panels [4].SetActive (false);
		panels [3].SetActive (true);

		if (GuiManager.levelnum1 > PlayerPrefs.GetInt ("levels1")) {
			PlayerPrefs.SetInt ("levels1", GuiManager.levelnum1);
			print("when scene mode1 : "+PlayerPrefs.GetInt("levels1"));
			
			
		}
		else if (GuiManager.levelnum2 > PlayerPrefs.GetInt ("levels2")) {
			PlayerPrefs.SetInt ("levels2", GuiManager.levelnum2);
			print("when scene mode2 : "+PlayerPrefs.GetInt("levels2"));
			
			
		}

		else if (GuiManager.levelnum3 > PlayerPrefs.GetInt ("levels3")) {
			PlayerPrefs.SetInt ("levels3", GuiManager.levelnum3);
			print("when scene mode3 : "+PlayerPrefs.GetInt("levels3"));
			
			
		}
		else if (GuiManager.levelnum4 > PlayerPrefs.GetInt ("levels4")) {
			PlayerPrefs.SetInt ("levels4", GuiManager.levelnum4);
			print("when scene mode4 : "+PlayerPrefs.GetInt("levels4"));
						

		}
	
		
	}

	/// <summary>
	/// Hides all five intro panels whichever one was shown, so IntsPanel needs at least five
	/// entries, then shows the main gameplay panel.
	/// </summary>
	public void intsClose(){
		Time.timeScale =1;
		IntsPanel[0].SetActive(false);
		IntsPanel[1].SetActive(false);
		IntsPanel[2].SetActive(false);
		IntsPanel[3].SetActive(false);
		IntsPanel[4].SetActive(false);
		
		panels [0].SetActive (true);
	}

	// Update is called once per frame
	void Update () {
		// A headshot adds 500 score and 1 gold. Both flags are cleared so that the same hit is not
		// counted again by the body-shot check below.
		if(WeaponBehavior.HeadShot){
			Headshot.SetActive(true);
			WeaponBehavior.HeadShot = false;
			WeaponBehavior.BodyShot = false;
			Invoke("HeadshotClose",2.3f);
			totalscore += 500;
			totalgold ++;
			PlayerPrefs.SetInt("TotalScore",totalscore);
			PlayerPrefs.SetInt("TotalGold",totalgold);
		
		}
		// A body shot counts only once the target is also reported killed; it adds 250 score and
		// no gold.
		if(WeaponBehavior.BodyShot && CharacterDamage.killed){
			CharacterDamage.killed = false;
			BodyShot.SetActive(true);
			WeaponBehavior.BodyShot = false;
			WeaponBehavior.HeadShot = false;
			totalscore += 250;
			Invoke("BodyshotClose",1f);
			PlayerPrefs.SetInt("TotalScore",totalscore);
			PlayerPrefs.SetInt("TotalGold",totalgold);
		
		}
		// The flag is cleared at once, so the two-second delay is scheduled only once per death.
		if (FPSPlayer.PD) {
			FPSPlayer.PD = false; 
			Invoke("levelfail",2);
		}
				
		// Completion waits three seconds of scaled time, and the flag is cleared so levelcom is
		// queued once.
		if (CharacterDamage.LC) {
			CharacterDamage.LC  = false ;
			
			Invoke("levelcom",3);
			
		}
	}
}
