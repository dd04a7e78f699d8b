/*
 * Runs one level of a timed zombie-shooting game. Start reads "levelNum" from PlayerPrefs to set
 * the kill target, required headshots, cash bonus and time limit, hides the result panels, and
 * finds the player, level and sound components by object name. Update counts the timer down each
 * frame, starts a repeating tick near the end, and checks death, time-up and the kill target in
 * that order. Failure goes through GameOver and success through GameComplete. Both add earned cash
 * to the stored "Cash" total, stop the music, and use coroutines to show the panels and then
 * repeatedly invoke Summary, which freezes time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public GameObject LevelFailed, LevelComplete, SummaryPanel;
	private SoundController SoundObj;
	private FPSPlayer FPSPlayerObj;
	private SetLevel LevelSetAccess;

	/// <summary>
	/// Playerhealth is copied from the player's hitPoints every frame; minutes and seconds are
	/// derived from gameTime only to format the timer label.
	/// </summary>
	float minutes, seconds, Playerhealth;
	/// <summary>
	/// In this class ZombCount is only compared with totalKillZombies to detect completion, and
	/// HeadCount and BodyCount only feed the cash totals.
	/// </summary>
	public int HeadCount, ZombCount, BodyCount, TotalCash, HeadShotCash, TotalHeadShotCash, totalKillZombies;

	public Text Timer, LevelCashTxt,BodyShotTxt, HeadShotTxt, TotalCashTxt, ReasonTxt;
	bool levelfailed, levelComplete;

	/// <summary>
	/// headShot is the number of headshots a level requires and levelCash is its completion bonus;
	/// SetObjective assigns both.
	/// </summary>
	public int  headShot, levelCash;
	public float gameTime;

	/// <summary>
	/// Latches true once the last-seconds check has run, so the tick sound is started at most once
	/// per level.
	/// </summary>
	public bool GameEndTimer = false;
	bool timeStop;

	public AudioSource TimerSound, PanelSound;

	public Text headShotTxt;

	public GameObject Objective;

	// Use this for initialization
	void Start () {

		//*********** on-off panel after level begin *******//
		Objective.SetActive (true);

		//*********** check headshot points *******//
		headShotTxt.text = PlayerPrefs.GetInt ("headShot").ToString ();

		//*********** set level objectives *******//
		SetObjective();

		//*********** set false panels *******//
		LevelFailed.SetActive (false);
		LevelComplete.SetActive (false);
		SummaryPanel.SetActive (false);

		levelfailed = false; levelComplete = false;

		GameEndTimer = false;

		//*********** assing objects for access *******//
		FPSPlayerObj = GameObject.Find ("FPS Player").GetComponent<FPSPlayer> ();
		// GameObject.Find returns null when no active object has the name, so a missing "FPS
		// Player", "GameManager" or "SoundController" makes these lines throw.
		LevelSetAccess = GameObject.Find ("GameManager").GetComponent<SetLevel> ();
		SoundObj = GameObject.Find ("SoundController").GetComponent<SoundController> (); 

		//*********** set music level *******//
		LevelSetAccess.SetLevels ();

		//*********** random headshot points *******//
		HeadShotCash = Random.Range (5, 10);

		//*********** on-off panel after level begin *******//
		Invoke ("Close_pop", 2.0f);

		//*********** run the game with normal time *******//
		Time.timeScale = 1f;
	}

	// Update is called once per frame
	void Update () {

		//************* game mechanics *************//
		Playerhealth = FPSPlayerObj.hitPoints;

		//************* set level timers *************//
		if (gameTime >= 0.5f){
			// The countdown stops once gameTime drops below 0.5, so the label never shows negative
			// time.
			gameTime -= Time.deltaTime;
			minutes = Mathf.Floor(gameTime / 60);
			// Example: gameTime 125.7 gives minutes = floor(2.095) = 2 and seconds = floor(125.7 -
			// 120) = 5, shown as "02:05".
			seconds = Mathf.Floor(gameTime - minutes * 60);
			Timer.text = string.Format("{00:00}:{01:00}", minutes, seconds);
		}

		//************* timer ending sound *************//
		if (!GameEndTimer) {
			// Below 11 seconds, with the level still undecided, the tick starts only when the
			// "sound" setting is 1. The latch is set even with sound off, so the tick never starts
			// later.
			if(gameTime < 11.0f && levelfailed == false && levelComplete == false){
				if(PlayerPrefs.GetInt ("sound") == 1){
					TimerEnd ();
				}
				GameEndTimer = true;
			}
		}

		//**** when player gets hit i.e (when players helath becomes less than 1)  ****//
		if (levelfailed == false && levelComplete == false && Playerhealth <= 1.5f) 
			{
				// Find only sees active objects, so while a result or pause panel is showing, this
				// returns from Update and skips every later check this frame.
				if(GameObject.Find("Level-Failed")){return;}
				else if(GameObject.Find("Level-Complete")){ return; }
				else if(GameObject.Find("Pause-Panel")){ return; }
			   levelfailed = true;
			   GameOver();
			   ReasonTxt.text = " You Died...! ";
		}

		//**** when level time gets over  ****//
		if (levelfailed == false && levelComplete == false && gameTime <= 0.5f) 
		{
			if(GameObject.Find("Level-Failed")){return;}
			else if(GameObject.Find("Level-Complete")){ return; }
			else if(GameObject.Find("Pause-Panel")){ return; }
			levelfailed = true;
			GameOver();
			ReasonTxt.text = " Time Up...! ";
		}

		//**** when player completes all the zombies and achieve headshots with remaining time  ****//
		if (levelComplete == false && ZombCount == totalKillZombies && gameTime >= 0.5f) {
			// Completion needs ZombCount to equal totalKillZombies exactly, with at least 0.5
			// seconds left.
			if(GameObject.Find("Level-Failed")){return;}
			else if(GameObject.Find("Level-Complete")){ return; }
			else if(GameObject.Find("Pause-Panel")){ return; }
			levelComplete = true;

			//*********** check how many headshots are needed for sucessfull completion *******//
			if(HeadCount >= headShot){
				//***** unlock the next level ******//
				int nextLevel = PlayerPrefs.GetInt("levelNum");
				// Example: finishing levelNum 3 sets "levelLoaded_4" to 1.
				nextLevel++;
				Debug.Log ("Current Level:" + nextLevel);
				PlayerPrefs.SetInt ("levelLoaded_"+ nextLevel, 1);
				GameComplete();
			}
			else{
				// Reaching the kill target without enough headshots counts as a failure. For
				// example, level 1 needs 2, so 8 kills with 1 headshot ends here.
				GameOver();
				ReasonTxt.text = " Objective incomplete...! ";
			}
		}
	}

	//**** timer sound ****//
	public void TimerEnd()
	{
		StartCoroutine (EnumTimerEnd ());
	}

	public IEnumerator EnumTimerEnd()
	{
		TimerSound.Play ();
		yield return new WaitForSeconds (1.0f);
		if (levelfailed == false && levelComplete == false && Playerhealth >= 0) {
			// The coroutine restarts itself after each one-second wait, giving one tick per second
			// until the level is decided.
			StartCoroutine(EnumTimerEnd());
		}
	}

	//**** Game Over condition ****//
	public void GameOver()
	{
		//************* set total cash *************//
		TotalCash = BodyCount + (HeadShotCash * HeadCount);
		// Example: BodyCount 40, HeadShotCash 7 and HeadCount 2 give TotalHeadShotCash 14 and
		// TotalCash 54. On failure no levelCash is added.
		TotalHeadShotCash = HeadShotCash * HeadCount;
		PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") + (TotalCash));
		Debug.Log ("Random HeadShot"+TotalHeadShotCash);

		StartCoroutine (GameOverEnum ());

		//************* on/off panels audio *************//
		for (int i = 0; i <SoundObj.Musix.Length; i++) {
			SoundObj.Musix [i].Stop ();
		}

	}

	//**** GameOver Summary ****//
	public IEnumerator GameOverEnum()
	{
		yield return new WaitForSeconds (1.0f);
		BtnPanelControols ();
		LevelFailed.SetActive (true);
		SummaryPanel.SetActive (true);
		yield return new WaitForSeconds (1.0f);
		// Summary first runs 2 seconds after this and repeats every 0.3 seconds. WaitForSeconds
		// here runs on scaled time, which is still 1 at this point.
		InvokeRepeating ("Summary", 2.0f, 0.3f);
	}


	//**** level complete condition ****//
	public void GameComplete()
	{
		// Success also adds the level bonus.
		TotalCash = levelCash + BodyCount + (HeadShotCash * HeadCount);
		// With the same numbers and levelCash 100, TotalCash is 154.
		TotalHeadShotCash = HeadShotCash * HeadCount;
		Debug.Log ("Total Cash: " + TotalCash + "TotalHeadShotCash " + TotalHeadShotCash);
		PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") + (TotalCash));

		StartCoroutine (GameCompleteEnum());

		//************* on/off panels and audio *************//
		for (int i = 0; i <SoundObj.Musix.Length; i++) {
			SoundObj.Musix [i].Stop ();
		}
	}

	//**** Game Complete Summary ****//
	public IEnumerator GameCompleteEnum()
	{
		yield return new WaitForSeconds (1.0f);
		BtnPanelControols ();
		LevelComplete.SetActive (true);
		SummaryPanel.SetActive (true);
		yield return new WaitForSeconds (1.0f);
		InvokeRepeating ("LevelCash", 2.0f, 0.3f);
		InvokeRepeating ("Summary", 2.0f, 0.3f);
	}

	//**** calculation of cash bounus after level complete ****//
	public void LevelCash ()
	{
		// The loop runs entirely within one call, so the label ends each call holding levelCash.
		for (int i = 0; i <=levelCash; i+=1) {
			LevelCashTxt.text = i.ToString();
		}
	}

	//**** calculation of cash after level ends ****//
	public void Summary ()
	{
		// All three labels are refreshed, then timeScale 0 freezes gameplay behind the summary.
		HeadShotF ();
		BodyShotF ();
		TotalCashF ();

		//************* stop time *************//
		Time.timeScale = 0f;
	}

	public void HeadShotF ()
	{
		for (int i = 0; i <=TotalHeadShotCash; i+=1) {
			HeadShotTxt.text = i.ToString();
		}
	}

	public void BodyShotF ()
	{
		for (int i = 0; i <=BodyCount; i+=1) {
			BodyShotTxt.text = i.ToString();
		}
	}

	public void TotalCashF ()
	{
		for (int i = 0; i <=TotalCash; i+=1) {
			TotalCashTxt.text = i.ToString();
		}
	}

	/// <summary>
	/// A levelNum outside 0 to 11 matches no branch and leaves these four fields at their existing
	/// values.
	/// </summary>
	public void SetObjective()
	{
		//*************** Level Ojectives *****************//
		if (PlayerPrefs.GetInt ("levelNum") == 0) {
			totalKillZombies = 6;
			headShot = 1;
			levelCash = 100;
			gameTime = 180.0f;
		}
		else if (PlayerPrefs.GetInt ("levelNum") == 1) {
			totalKillZombies = 8;
			headShot = 2;
			levelCash = 150;
			gameTime = 200.0f;
		}
		else if (PlayerPrefs.GetInt ("levelNum") == 2) {
			totalKillZombies = 10;
			headShot = 2;
			levelCash = 200;
			gameTime = 90.0f;
		}
		else if (PlayerPrefs.GetInt ("levelNum") == 3) {
			totalKillZombies = 10;
			headShot = 3;
			levelCash = 250;
			gameTime = 90.0f;
		}
		else if (PlayerPrefs.GetInt ("levelNum") == 4) {
			totalKillZombies = 12;
			headShot = 3;
			levelCash = 300;
			gameTime = 150.0f;
		}
		else if (PlayerPrefs.GetInt ("levelNum") == 5) {
			totalKillZombies = 12;
			headShot = 3;
			levelCash = 350;
			gameTime = 180.0f;
		}
		else if (PlayerPrefs.GetInt ("levelNum") == 6) {
			totalKillZombies = 15;
			headShot = 3;
			levelCash = 400;
			gameTime = 200.0f;
		}
		else if (PlayerPrefs.GetInt ("levelNum") == 7) {
			totalKillZombies = 15;
			headShot = 3;
			levelCash = 450;
			gameTime = 200.0f;
		}
		else if (PlayerPrefs.GetInt ("levelNum") == 8) {
			totalKillZombies = 15;
			headShot = 4;
			levelCash = 500;
			gameTime = 180.0f;
		}
		else if (PlayerPrefs.GetInt ("levelNum") == 9) {
			totalKillZombies = 11;
			headShot = 5;
			levelCash = 550;
			gameTime = 90.0f;
		}
		else if (PlayerPrefs.GetInt ("levelNum") == 10) {
			totalKillZombies = 17;
			headShot = 6;
			levelCash = 600;
		    gameTime = 200.0f;
		}
		else if (PlayerPrefs.GetInt ("levelNum") == 11) {
			totalKillZombies = 17;
			headShot = 6;
			levelCash = 1000;
			gameTime = 150.0f;
		}
	}

	public void BtnPanelControols()
	{
		if(PlayerPrefs.GetInt ("sound") == 1){
			// Plays PanelSound's clip through this object's own AudioSource, and only when the
			// "sound" setting is 1.
			GetComponent<AudioSource> ().PlayOneShot (PanelSound.clip);
		}
	}

	public void Close_pop()
	{
		Objective.SetActive (false);
		// CancelInvoke with no argument cancels every pending Invoke on this behaviour, not only
		// this one.
		CancelInvoke ();
	}
}
