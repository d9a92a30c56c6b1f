/*
 * Builds the level scene by hand and drives it from the command line. Level loads build index 2,
 * creates every object that LManage's fields point to plus an Armoury of nine weapon children, and
 * returns the manager before any frame has run. Main either does that or, given "splash", loads
 * scene 0 with only a LoadnewScene. It then applies the NAME=VALUE pairs and runs one frame. Each
 * later step sets a static flag, runs frames for a wait, or calls an LManage method by name, and
 * one frame and one printed line follow every step. Weapons reads the armoury that Level stored.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays Unity's part for a scene: loads it, makes its objects, fills LManage's fields as the
/// inspector does and runs the frames. Usage: [NAME=VALUE ...] [splash] [STEP ...]
/// </summary>
public static class Example {
	/// <summary>
	/// Set only by Level; Weapons needs Level to have run first, or this is null.
	/// </summary>
	static GameObject armoury;

	/// <summary>
	/// The level scene, scene 2 of the build order (0 the splash, 1 MainMenu), not yet started.
	/// </summary>
	public static LManage Level () {
		// LoadLevel clears the engine's object list, so it must come before any object is made
		// here; otherwise the new objects would be wiped.
		Application.LoadLevel(2);
		LManage manage = new GameObject("LManage").AddComponent<LManage>();
		manage.Levels = Objects("Levels", 6);
		for (int i = 0; i < 6; i++) {
			// Each level gets a distinct pose, e.g. Levels[2] sits at (20, 0, 2) with rotation y
			// 0.2, so a test can tell which level the Player was moved to.
			manage.Levels[i].transform.position = new Vector3(i * 10, 0, i);
			manage.Levels[i].transform.rotation = new Quaternion(0, i / 10f, 0, 1);
		}
		manage.Player = new GameObject("Player");
		manage.panels = Objects("panels", 5);
		manage.panels[0].SetActive(true);
		manage.panels[4].SetActive(true);
		manage.IntsPanel = Objects("IntsPanel", 5);
		manage.Headshot = Objects("Headshot", 1)[0];
		manage.BodyShot = Objects("BodyShot", 1)[0];
		manage.enemynum = new int[] { 4, 6, 8, 10, 12 };
		// The second argument is the tag. The object stays active, so
		// FindGameObjectWithTag("Armoury") can find it.
		armoury = new GameObject("Armoury", "Armoury");
		for (int i = 0; i < 9; i++) {
			GameObject weapon = new GameObject("Armoury[" + i + "]");
			// SetParent appends to the child list, so GetChild(i) returns the weapon made in pass
			// i.
			weapon.transform.SetParent(armoury.transform);
			// Child 0 is the starting weapon, 1-4 the SMGs and 5-8 the sniper rifles.
			weapon.AddComponent<WeaponBehavior>().haveWeapon = i == 0;
		}
		return manage;
	}

	/// <summary>
	/// Makes count inactive objects, named "Levels[3]" when there are several and just the field
	/// name when count is 1.
	/// </summary>
	static GameObject[] Objects (string field, int count) {
		return Enumerable.Range(0, count).Select(i => {
			GameObject o = new GameObject(count == 1 ? field : field + "[" + i + "]");
			o.SetActive(false);
			return o;
		}).ToArray();
	}

	/// <summary>
	/// Indices of the Armoury children that the player carries.
	/// </summary>
	public static string Weapons () {
		// Joins the carried indices in order, e.g. "0,4,6".
		return string.Join(",", Enumerable.Range(0, 9).Where(i => armoury.transform.GetChild(i).GetComponent<WeaponBehavior>().haveWeapon));
	}

	public static void Main (string[] args) {
		LManage manage = null;
		// With "splash", manage stays null, so Print leaves out the level fields.
		if (args.Contains("splash")) {
			Application.LoadLevel(0);
			new GameObject("LoadnewScene").AddComponent<LoadnewScene>();
		}
		else {
			manage = Level();
		}
		// A value that is not an integer makes int.Parse throw. A name that matches a public
		// static GuiManager field sets that counter; any other name becomes a PlayerPrefs int.
		foreach (string arg in args.Where(a => a.Contains('='))) {
			string[] pair = arg.Split('=');
			var counter = typeof(GuiManager).GetField(pair[0]);
			if (pair[0] == "Removeads") {
				Console.WriteLine("Removeads is the paid removal of ads and is not set here: ads stay on.");
			}
			else if (counter != null) {
				counter.SetValue(null, int.Parse(pair[1]));
			}
			else {
				PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
			}
		}
		// This first frame runs Start on the active behaviours before anything is printed.
		Engine.Frame();
		Print("start", manage);
		foreach (string step in args.Where(a => !a.Contains('=') && a != "splash")) {
			switch (step) {
			case "headshot": WeaponBehavior.HeadShot = true; break;
			case "bodyshot": WeaponBehavior.BodyShot = true; break;
			case "kill": CharacterDamage.killed = true; break;
			case "dead": FPSPlayer.PD = true; break;
			case "cleared": CharacterDamage.LC = true; break;
			default:
				if (step.StartsWith("wait:")) {
					// Parsed with the invariant culture, so "wait:1.9" runs round(1.9 / 0.02) = 95
					// frames.
					Engine.Run(float.Parse(step.Substring(5), CultureInfo.InvariantCulture));
				}
				else {
					// An unknown name gives null from GetMethod, and the call then throws.
					typeof(LManage).GetMethod(step).Invoke(manage, null);
				}
				break;
			}
			// The flags set above are only acted on inside the next frame's Update.
			Engine.Frame();
			Print(step, manage);
		}
	}

	static void Print (string step, LManage manage) {
		string line = step + ": active=" + string.Join(",", Engine.Active().Select(o => o.name)) + " timeScale=" + Time.timeScale;
		if (manage != null) {
			line += " paused=" + AudioListener.pause + " score=" + LManage.totalscore + " gold=" + LManage.totalgold
				+ " enemies=" + CharacterDamage.deathcount + " player=" + manage.Player.transform.position + " weapons=" + Weapons()
				+ " banner=" + (AdsManager.Instance.bannerShown ? "shown" : "hidden") + " interstitials=" + AdsManager.Instance.interstitials;
		}
		line += " scene=" + Application.loadedLevelName;
		if (manage != null) {
			line += " saved=" + string.Join(",", new[] { "TotalScore", "TotalGold", "levels1", "levels2", "levels3", "levels4" }.Select(k => PlayerPrefs.GetInt(k)));
		}
		Console.WriteLine(line);
	}
}
