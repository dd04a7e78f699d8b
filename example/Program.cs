// The engine's part for one level, as Unity would play it: lays out the scene, sets the preferences
// the level menu would have set, plays frames of 0.1 s and prints what the player sees and hears.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

if (args.Length < 3) {
	Console.WriteLine ("usage: dotnet run --project example -- LEVEL KILLS HEADSHOTS [died] [mute]");
	return 1;
}
int level = int.Parse (args [0]);
GameManager game = Scene.Lay (level, args.Contains ("mute"));
Scene.Play (game, int.Parse (args [1]), int.Parse (args [2]), args.Contains ("died"));
Console.WriteLine (game.LevelComplete.activeSelf ? "Level complete" : "Level failed:" + game.ReasonTxt.text);
Console.WriteLine ("level cash " + game.LevelCashTxt.text + ", head-shot cash " + game.HeadShotTxt.text
	+ ", body-shot cash " + game.BodyShotTxt.text + ", total " + game.TotalCashTxt.text);
Console.WriteLine ("saved Cash " + PlayerPrefs.GetInt ("Cash") + ", levelLoaded_" + (level + 1) + " " + PlayerPrefs.GetInt ("levelLoaded_" + (level + 1)));
return 0;

public static class Scene {

	//**** the body-shot cash each kill adds to BodyCount ****//
	public const int BodyShotCash = 2;

	//**** the scene the scripts look up, by the names they use; panels start inactive ****//
	public static GameManager Lay (int level, bool mute) {
		Engine.Reset ();
		PlayerPrefs.SetInt ("levelNum", level);
		PlayerPrefs.SetInt ("sound", mute ? 0 : 1);
		new GameObject ("FPS Player").AddComponent<FPSPlayer> ();
		GameObject sounds = new GameObject ("SoundController");
		sounds.AddComponent<SoundController> ().Musix = new[] { Sound (sounds, "music") };
		GameObject manager = new GameObject ("GameManager");
		Sound (manager, null);
		manager.AddComponent<SetLevel> ();
		GameManager game = manager.AddComponent<GameManager> ();
		game.LevelFailed = Panel ("Level-Failed");
		game.LevelComplete = Panel ("Level-Complete");
		game.SummaryPanel = Panel ("Summary");
		GameObject ads = new GameObject ("ADs");
		ads.AddComponent<GoogleMobileAdsDemoScript> ();
		game.SummaryPanel.AddComponent<Show_Ads> ().ADs_obj = ads;
		game.Objective = Panel ("Objective");
		game.Timer = Label ("Timer");
		game.LevelCashTxt = Label ("LevelCash");
		game.BodyShotTxt = Label ("BodyShot");
		game.HeadShotTxt = Label ("HeadShot");
		game.TotalCashTxt = Label ("TotalCash");
		game.ReasonTxt = Label ("Reason");
		game.headShotTxt = Label ("HeadShotPoints");
		game.TimerSound = Sound (new GameObject ("TimerSound"), "beep");
		game.PanelSound = Sound (new GameObject ("PanelSound"), "panel");
		return game;
	}

	//**** frames until the game stops time: a zombie killed a second, then death if asked ****//
	public static void Play (GameManager game, int kills, int headshots, bool died) {
		FPSPlayer player = GameObject.Find ("FPS Player").GetComponent<FPSPlayer> ();
		string shown = null;
		bool objectives = false;
		while (Time.timeScale > 0f) {
			Engine.Step (0.1f);
			if (game.ZombCount < kills && Time.time >= game.ZombCount + 1) {
				game.ZombCount++;
				if (game.HeadCount < headshots) game.HeadCount++;
				game.BodyCount += BodyShotCash;
			}
			else if (died && game.ZombCount == kills && Time.time >= kills + 1) player.hitPoints = 0f;
			if (game.Objective.activeSelf != objectives) Console.WriteLine ((objectives = game.Objective.activeSelf)
				? "objectives: kill " + game.totalKillZombies + ", head shots " + game.headShot + ", level cash " + game.levelCash + ", time " + game.Timer.text
				: "objectives closed");
			if (game.Timer.text != shown) Console.WriteLine ("timer " + (shown = game.Timer.text));
		}
	}

	static GameObject Panel (string name) {
		GameObject panel = new GameObject (name);
		panel.SetActive (false);
		return panel;
	}

	static Text Label (string name) { return new GameObject (name).AddComponent<Text> (); }

	static AudioSource Sound (GameObject owner, string clip) {
		AudioSource source = owner.AddComponent<AudioSource> ();
		source.clip = new AudioClip { name = clip };
		return source;
	}
}
