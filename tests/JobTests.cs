/*
 * Tests lay out the example's scene, drive it through Scene.Play or single Engine.Step calls, and
 * check the game's fields, saved preferences and printed lines. Each test redirects Console to its
 * own StringWriter, so sounds, ads and timer changes can be counted as exact lines. Every
 * Scene.Lay call resets the engine and preferences, which lets a single test run two scenes in
 * turn.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

//**** one test a job, on the scene the example lays out; the scene is static, so one class runs them in turn ****//
public class JobTests {

	readonly StringWriter output = new StringWriter ();

	/// <summary>
	/// xUnit builds a new instance for each test, so this writer holds only the current test's
	/// output.
	/// </summary>
	public JobTests () { Console.SetOut (output); }

	/// <summary>
	/// Trim drops the carriage return that WriteLine adds on some platforms, so lines compare
	/// whole.
	/// </summary>
	int Printed (string line) { return output.ToString ().Split ('\n').Count (l => l.Trim () == line); }

	[Fact]
	public void LevelStartsWithItsObjectivesAndMusic () {
		GameManager game = Scene.Lay (3, false);
		// One step runs Start before anything is read.
		Engine.Step (0.1f);
		Assert.Equal (new[] { 10, 3, 250 }, new[] { game.totalKillZombies, game.headShot, game.levelCash });
		Assert.Equal ("01:29", game.Timer.text);
		Assert.True (game.Objective.activeSelf);
		Assert.False (game.LevelFailed.activeSelf || game.LevelComplete.activeSelf || game.SummaryPanel.activeSelf);
		Assert.True (GameObject.Find ("SoundController").GetComponent<AudioSource> ().isPlaying);
		// Twenty more steps bring Time.time to about 2.1 s.
		for (int i = 0; i < 20; i++) Engine.Step (0.1f);
		Assert.False (game.Objective.activeSelf);
	}

	[Fact]
	public void TimerCountsDownAndBeepsEachSecondUntilTimeIsUp () {
		GameManager game = Scene.Lay (2, false);
		// No kills and no death, so Play runs until the clock stops time.
		Scene.Play (game, 0, 0, false);
		Assert.Equal (1, Printed ("timer 01:15"));
		Assert.Equal (10, Printed ("sound: TimerSound plays beep"));
		Assert.Equal (" Time Up...! ", game.ReasonTxt.text);
	}

	[Fact]
	public void PlayerDiedFailsTheLevelAndAddsTheCashOnce () {
		GameManager game = Scene.Lay (2, false);
		Scene.Play (game, 3, 1, true);
		Assert.Equal (" You Died...! ", game.ReasonTxt.text);
		// 3 kills add 3 × BodyShotCash, which is 6, plus one head shot's cash.
		Assert.Equal (3 * Scene.BodyShotCash + game.HeadShotCash, PlayerPrefs.GetInt ("Cash"));
		Assert.Equal (PlayerPrefs.GetInt ("Cash").ToString (), game.TotalCashTxt.text);
		Assert.True (game.LevelFailed.activeSelf && game.SummaryPanel.activeSelf && !game.LevelComplete.activeSelf);
		Assert.False (GameObject.Find ("SoundController").GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (1, Printed ("sound: GameManager plays panel"));
		Assert.Equal (0, PlayerPrefs.GetInt ("levelLoaded_3"));

		//**** dying in the second after the last kill, before the complete panel opens ****//
		game = Scene.Lay (0, false);
		// Hit points drop once Time.time reaches 7 s with all 6 kills made; the expected cash
		// still includes the 100 level cash.
		Scene.Play (game, 6, 1, true);
		Assert.Equal (100 + 6 * Scene.BodyShotCash + game.HeadShotCash, PlayerPrefs.GetInt ("Cash"));
		Assert.False (game.LevelFailed.activeSelf);
	}

	[Fact]
	public void AllKilledWithTheHeadShotsCompletesTheLevel () {
		GameManager game = Scene.Lay (0, false);
		Scene.Play (game, 6, 1, false);
		Assert.Equal (1, PlayerPrefs.GetInt ("levelLoaded_1"));
		Assert.Equal (100 + 6 * Scene.BodyShotCash + game.HeadShotCash, PlayerPrefs.GetInt ("Cash"));
		Assert.Equal ("100", game.LevelCashTxt.text);
		Assert.Equal (PlayerPrefs.GetInt ("Cash").ToString (), game.TotalCashTxt.text);
		Assert.True (game.LevelComplete.activeSelf && game.SummaryPanel.activeSelf && !game.LevelFailed.activeSelf);

		//**** the last kill with a second left: the clock runs out before the panel opens ****//
		game = Scene.Lay (2, false);
		// Steps until gameTime is at most 1 s, then sets both counts to their targets directly.
		do Engine.Step (0.1f); while (game.gameTime > 1f);
		game.ZombCount = game.totalKillZombies;
		game.HeadCount = game.headShot;
		Scene.Play (game, 0, 0, false);
		// No body-shot cash here, because BodyCount is never raised.
		Assert.Equal (200 + game.HeadShotCash * 2, PlayerPrefs.GetInt ("Cash"));
		Assert.False (game.LevelFailed.activeSelf);
	}

	[Fact]
	public void EachOpeningOfTheSummaryAsksForAnAd () {
		GameManager game = Scene.Lay (0, false);
		Engine.Step (0.1f);
		// The summary panel is still inactive after one step, so no ad is requested yet.
		Assert.Equal (0, Printed ("ad: interstitial shown"));
		Scene.Play (game, 6, 1, false);
		Assert.Equal (1, Printed ("ad: interstitial shown"));
		// Turning the panel off and on again fires OnEnable again through SetActive.
		game.SummaryPanel.SetActive (false);
		game.SummaryPanel.SetActive (true);
		Assert.Equal (2, Printed ("ad: interstitial shown"));
	}

	[Fact]
	public void SoundOffPlaysNoMusicBeepsOrPanelSound () {
		// The mute flag saves sound as 0.
		Scene.Play (Scene.Lay (2, true), 0, 0, false);
		// Every AudioSource play prints a line containing " plays ", so none may appear.
		Assert.DoesNotContain (" plays ", output.ToString ());
	}

	[Fact]
	public void TooFewHeadShotsFailsWithoutBonusOrUnlock () {
		GameManager game = Scene.Lay (0, false);
		Scene.Play (game, 6, 0, false);
		Assert.Equal (" Objective incomplete...! ", game.ReasonTxt.text);
		Assert.True (game.LevelFailed.activeSelf);
		// Six kills with no head shots leave only 6 × BodyShotCash, which is 12.
		Assert.Equal (6 * Scene.BodyShotCash, PlayerPrefs.GetInt ("Cash"));
		Assert.Equal (0, PlayerPrefs.GetInt ("levelLoaded_1"));
	}
}
