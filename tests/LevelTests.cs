/*
 * Exercises the level manager through the hand-built scene. The constructor resets the static
 * state the scripts and prefs carry between tests. Play builds the level and runs one frame. Each
 * test then sets counters, prefs or flags, calls LManage methods and runs frames. It checks which
 * objects are active, the time scale, the pause state, the score, the ad counters and the saved
 * prefs. Delays are checked on both sides: frames are 0.02 s of scaled time, so a pair of Run
 * calls brackets the moment a popup or panel changes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time over the scripts' static state.
public class LevelTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test and clears what
	/// the previous one left in the statics and prefs.
	/// </summary>
	public LevelTests () {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		AudioListener.pause = false;
		AdsManager.Instance = new AdsManager();
		LManage.totalscore = LManage.totalgold = 0;
		LManage.lvlcom = false;
		GuiManager.levelnum1 = GuiManager.levelnum2 = GuiManager.levelnum3 = GuiManager.levelnum4 = 0;
		CharacterDamage.deathcount = 0;
		CharacterDamage.killed = CharacterDamage.LC = FPSPlayer.PD = false;
		WeaponBehavior.HeadShot = WeaponBehavior.BodyShot = false;
	}

	/// <summary>
	/// The single frame lets LManage's Start and first Update run before anything is asserted.
	/// </summary>
	static LManage Play () {
		LManage manage = Example.Level();
		Engine.Frame();
		return manage;
	}

	static bool[] Active (GameObject[] objects) { return objects.Select(o => o.activeSelf).ToArray(); }

	[Fact]
	public void StartPicksTheFirstLevelThatAnyCounterHolds () {
		// With counters 3 and 4 at 4 and 2, the test expects level objects 0 and 2, intro panel 1,
		// a deathcount of 6 (enemynum[1]), and the Player on Levels[2]'s pose.
		GuiManager.levelnum3 = 4;
		GuiManager.levelnum4 = 2;
		LManage manage = Play();
		Assert.Equal(new[] { true, false, true, false, false, false }, Active(manage.Levels));
		Assert.Equal(new[] { false, true, false, false, false }, Active(manage.IntsPanel));
		Assert.Equal(6, CharacterDamage.deathcount);
		Assert.Equal(manage.Levels[2].transform.position, manage.Player.transform.position);
		Assert.Equal(manage.Levels[2].transform.rotation, manage.Player.transform.rotation);
	}

	[Fact]
	public void CounterOutsideOneToFiveEnablesNothing () {
		// A value of 6 lies outside 1 to 5, so no level, no intro panel and a deathcount of 0 are
		// expected.
		GuiManager.levelnum1 = 6;
		LManage manage = Play();
		Assert.DoesNotContain(true, Active(manage.Levels));
		Assert.DoesNotContain(true, Active(manage.IntsPanel));
		Assert.Equal(0, CharacterDamage.deathcount);
	}

	/// <summary>
	/// A sound pref of 2 unpauses, 3 pauses, and 4 keeps an already paused listener paused.
	/// </summary>
	[Theory]
	[InlineData(2, false, true)]
	[InlineData(3, true, false)]
	[InlineData(4, true, true)]
	public void SoundPausesOrUnpausesTheListener (int sound, bool before, bool after) {
		PlayerPrefs.SetInt("sound", sound);
		AudioListener.pause = before;
		Play();
		Assert.Equal(after, AudioListener.pause);
	}

	/// <summary>
	/// Child 0 is always carried; SMG 5 with Sniper 3 adds children 4 and 6, while SMG 1 with
	/// Sniper 0 adds none.
	/// </summary>
	[Theory]
	[InlineData(5, 3, "0,4,6")]
	[InlineData(1, 0, "0")]
	public void HighestWeaponLevelIsTheOneCarried (int smg, int sniper, string carried) {
		PlayerPrefs.SetInt("SMG", smg);
		PlayerPrefs.SetInt("Sniper", sniper);
		Play();
		Assert.Equal(carried, Example.Weapons());
	}

	[Fact]
	public void IntroCloseHidesEveryIntroPanelAndStartsTime () {
		GuiManager.levelnum1 = 5;
		LManage manage = Play();
		// Panel 0 is turned off first so the assert can see intsClose turn it back on.
		manage.panels[0].SetActive(false);
		Time.timeScale = 0;
		manage.intsClose();
		Assert.DoesNotContain(true, Active(manage.IntsPanel));
		Assert.Equal(1, Time.timeScale);
		Assert.True(manage.panels[0].activeSelf);
	}

	[Fact]
	public void PauseAndResumeSwapThePanelsAndTime () {
		LManage manage = Play();
		manage.Pause();
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { false, true, false, false, false }, Active(manage.panels));
		manage.Resume();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(new[] { true, false, false, false, true }, Active(manage.panels));
	}

	[Fact]
	public void HeadShotRewardsAndClosesAfterItsDelay () {
		LManage manage = Play();
		WeaponBehavior.HeadShot = true;
		Engine.Frame();
		Assert.True(manage.Headshot.activeSelf);
		Assert.Equal((500, 1), (LManage.totalscore, LManage.totalgold));
		Assert.Equal((500, 1), (PlayerPrefs.GetInt("TotalScore"), PlayerPrefs.GetInt("TotalGold")));
		Engine.Run(2.2f);
		Assert.True(manage.Headshot.activeSelf);
		Engine.Run(0.2f);
		Assert.False(manage.Headshot.activeSelf);
	}

	[Fact]
	public void HeadShotPopupStaysWhileANewHeadShotWaits () {
		LManage manage = Play();
		manage.Headshot.SetActive(true);
		WeaponBehavior.HeadShot = true;
		manage.HeadshotClose();
		Assert.True(manage.Headshot.activeSelf);
	}

	[Fact]
	public void BodyShotScoresOnlyAfterAKill () {
		LManage manage = Play();
		WeaponBehavior.BodyShot = true;
		Engine.Frame();
		Assert.False(manage.BodyShot.activeSelf);
		Assert.Equal(0, LManage.totalscore);
		CharacterDamage.killed = true;
		Engine.Frame();
		Assert.True(manage.BodyShot.activeSelf);
		Assert.Equal((250, 0), (LManage.totalscore, LManage.totalgold));
		Assert.Equal(250, PlayerPrefs.GetInt("TotalScore"));
		Engine.Run(1.1f);
		Assert.False(manage.BodyShot.activeSelf);
	}

	[Fact]
	public void DeathShowsTheFailScreenTwoSecondsLater () {
		LManage manage = Play();
		FPSPlayer.PD = true;
		Engine.Run(1.9f);
		Assert.False(manage.panels[2].activeSelf);
		Engine.Run(0.2f);
		Assert.True(manage.panels[2].activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void DeathWhilePausedWaitsForResume () {
		LManage manage = Play();
		manage.Pause();
		FPSPlayer.PD = true;
		Engine.Run(5);
		Assert.False(manage.panels[2].activeSelf);
		manage.Resume();
		Engine.Run(2.1f);
		Assert.True(manage.panels[2].activeSelf);
	}

	[Fact]
	public void ClearedLevelShowsTheWinScreenAndSavesTheFirstRisingMode () {
		GuiManager.levelnum2 = 3;
		GuiManager.levelnum3 = 2;
		PlayerPrefs.SetInt("levels2", 4);
		LManage manage = Play();
		CharacterDamage.LC = true;
		Engine.Run(2.9f);
		Assert.False(manage.panels[3].activeSelf);
		Engine.Run(0.2f);
		Assert.True(manage.panels[3].activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.True(LManage.lvlcom);
		Assert.Equal((0, 4, 2), (PlayerPrefs.GetInt("levels1"), PlayerPrefs.GetInt("levels2"), PlayerPrefs.GetInt("levels3")));
	}

	[Fact]
	public void SceneButtonsLoadTheirScenesAndRunTime () {
		LManage manage = Play();
		Time.timeScale = 0;
		manage.Restart();
		Assert.Equal(("2", 1f), (Application.loadedLevelName, Time.timeScale));
		Time.timeScale = 0;
		manage.NextLevel();
		Assert.Equal(("MainMenu", 1f), (Application.loadedLevelName, Time.timeScale));
		LManage.lvlcom = true;
		Time.timeScale = 0;
		manage.Home();
		Assert.Equal((0, 1f, false), (Application.loadedLevel, Time.timeScale, LManage.lvlcom));
	}

	[Fact]
	public void AdsShowOnPauseFailAndWinAndHideInPlay () {
		LManage manage = Play();
		Assert.False(AdsManager.Instance.bannerShown);
		manage.Pause();
		Assert.Equal((true, 1), (AdsManager.Instance.bannerShown, AdsManager.Instance.interstitials));
		manage.Resume();
		Assert.False(AdsManager.Instance.bannerShown);
		manage.levelfail();
		manage.levelcom();
		Assert.Equal((true, 3), (AdsManager.Instance.bannerShown, AdsManager.Instance.interstitials));
	}

	[Fact]
	public void RemovedAdsLeaveTheBannerAndShowNoInterstitial () {
		PlayerPrefs.SetInt("Removeads", 1);
		LManage manage = Play();
		Assert.True(AdsManager.Instance.bannerShown);
		manage.Pause();
		manage.Resume();
		manage.levelfail();
		manage.levelcom();
		Assert.Equal((true, 0), (AdsManager.Instance.bannerShown, AdsManager.Instance.interstitials));
	}

	[Fact]
	public void SplashLoadsTheNextSceneTwoSecondsLater () {
		Example.Main(new[] { "splash", "wait:1.9" });
		Assert.Equal(0, Application.loadedLevel);
		Example.Main(new[] { "splash", "wait:2.1" });
		Assert.Equal(1, Application.loadedLevel);
	}
}
