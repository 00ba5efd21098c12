/*
 * Runs one timed level of the match game. Awake reads the current level from PlayerPrefs, picks a
 * board size, derives the target score and time limit, then hides the end-of-game buttons; Start
 * lays out the text, panels and buttons as fractions of the screen. Update counts the timer down
 * and ends the level once: as a win when ShapesManager.score reaches the target, or as a loss when
 * time runs out. Each outcome slides a panel in with LeanTween, and the completion callback shows
 * and pulses the buttons. Those button handlers slide the panel again before reloading, going to
 * the menu or advancing, and state is shared through static flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class gameGUI : MonoBehaviour
{
    private int LevelNumber;
    /// <summary>
    /// Static, so it keeps its value across scene reloads; LevelSetting sets it in Awake and Update
    /// decrements it in seconds.
    /// </summary>
    public static float TotalTime=0;
    private Text TimeTxt;
    private float displayMinutes;
    private float displaySeconds;
	public RectTransform pauseDB;
	/// <summary>
	/// Static, like gameWin and gameover below; Start clears isPause and gameover on each load, and
	/// the button handlers read these three flags to choose which panel to slide away.
	/// </summary>
	public static bool isPause;
	public RectTransform GameWinDB;
    public RectTransform GameOverDB1;
    public RectTransform GameOverDB;
    public static bool gameWin;
    public static bool gameover;
	/// <summary>
	/// Set once the loss branch in Update has run, so the loss panel and its interstitial are
	/// triggered only once.
	/// </summary>
	private bool gameCheck;
    /// <summary>
    /// Lets only the first of the win and loss branches show its interstitial; Start sets it back
    /// to true.
    /// </summary>
    bool flag=true;
    /// <summary>
    /// Set when the win is handled; it keeps the win branch from repeating and stops the timer from
    /// counting down.
    /// </summary>
    bool WinCheck;

	private GameObject pauseButton;
	private GameObject resume;
	private GameObject nextlevel;
	private GameObject restart;
	private GameObject mainmenu;

    Text TargetScoreTxt;
    int targetScore;

	/// <summary>
	/// Counts pulse rounds of the end-of-game buttons; the menu methods only start a new pulse
	/// while it is 4 or less, and the pause and resume handlers reset it to 0.
	/// </summary>
	private int ButtonBlinkCount;
    Text Level;
	void Awake()
	{
		ButtonBlinkCount = 0;
		// A missing key reads as 0, so a first run is stored and played as level 1.
		LevelNumber = PlayerPrefs.GetInt ("CurrLevel");
		if (LevelNumber == 0) {
			PlayerPrefs.SetInt ("CurrLevel", 1);
			LevelNumber = PlayerPrefs.GetInt ("CurrLevel");
		}

		// Both run before Start, which needs targetScore for the Target text.
		CreateRowColumn ();
		LevelSetting ();

		// GameObject.Find only returns active objects, so each button is found first and hidden
		// afterwards, keeping the reference for showing it later.
		pauseButton = GameObject.Find ("PausedButton");
		pauseButton.SetActive (true);

		resume = GameObject.Find ("Resume");
		resume.SetActive (false);

		nextlevel = GameObject.Find ("NextLevel");
		nextlevel.SetActive (false);

		restart = GameObject.Find ("Restart");
		restart.SetActive (false);

		mainmenu = GameObject.Find ("MainMenu");
		mainmenu.SetActive (false);
	}

    void Start()
    {

        AdsManager.HideBanner();
        AdsManager.ShowAdmobInterstitial();
        flag = true;
        isPause = false;
        gameover = false;
		gameCheck = false;
		WinCheck = false;

        TimeTxt = GameObject.Find("Time").GetComponent<Text>();
        TargetScoreTxt = GameObject.Find("TargetScore").GetComponent<Text>();
        TargetScoreTxt.text = "Target: " + targetScore.ToString();

		Level=GameObject.Find ("Level").GetComponent<Text> ();
        Level.text = "Level:" + LevelNumber.ToString();

		// Panels are sized in screen pixels at 90% of the width and 80% of the height, so on a
		// 1080 by 1920 screen they are 972 by 1536.
		pauseDB.sizeDelta = new Vector2 (Screen.width * 0.9f, Screen.height * 0.8f);
		GameWinDB.sizeDelta = new Vector2 (Screen.width * 0.9f, Screen.height * 0.8f);
        GameOverDB1.sizeDelta = new Vector2(Screen.width * 0.9f, Screen.height * 0.8f);
        GameOverDB.sizeDelta = new Vector2(Screen.width * 0.9f, Screen.height * 0.8f);

		pauseButton.GetComponent<RectTransform>().anchoredPosition = new Vector2  (-Screen.width *0.120f, -Screen.height *0.040f);
		pauseButton.GetComponent<RectTransform>().sizeDelta = new Vector2  (Screen.width *0.2f, Screen.height *0.1f);
		
		resume.GetComponent<RectTransform>().anchoredPosition = new Vector2  ( Screen.width *0.020f, Screen.height *-0.050f);
		resume.GetComponent<RectTransform>().sizeDelta = new Vector2  (Screen.width *0.2f, Screen.height *0.1f);
		
		nextlevel.GetComponent<RectTransform>().anchoredPosition = new Vector2  ( Screen.width *0.2f, Screen.height *-0.2f);
		nextlevel.GetComponent<RectTransform>().sizeDelta = new Vector2  (Screen.width *0.2f, Screen.height *0.1f);
		
		restart.GetComponent<RectTransform>().anchoredPosition = new Vector2  ( Screen.width*-0.1f, Screen.height *-0.2f);
		restart.GetComponent<RectTransform>().sizeDelta = new Vector2  (Screen.width *0.2f, Screen.height *0.1f);
		
		mainmenu.GetComponent<RectTransform>().anchoredPosition = new Vector2  ( Screen.width *0.14f, Screen.height *-0.2f);
		mainmenu.GetComponent<RectTransform>().sizeDelta = new Vector2  (Screen.width *0.2f, Screen.height *0.1f);

        //Text
        TargetScoreTxt.fontSize = GetFontSize(22);
        TargetScoreTxt.GetComponent<RectTransform>().anchoredPosition = new Vector2(Screen.width * 0.02f, -Screen.height * 0.06f);
        TargetScoreTxt.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width * 0.4f, Screen.height * 0.05f);

        Level.fontSize = GetFontSize(22);
        Level.GetComponent<RectTransform>().anchoredPosition = new Vector2(-Screen.width * 0.22f, -Screen.height * 0.13f);
        Level.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width * 0.4f, Screen.height * 0.05f);

        TimeTxt.fontSize = GetFontSize(12);
        TimeTxt.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, Screen.height * -0.1f);
    }
    void Update()
    {
		// Runs once per scene because of WinCheck; it marks the current MadLevel as completed and
		// slides GameWinDB in after a 1 second delay, showing the win buttons when the move ends.
		if (ShapesManager.score >= targetScore && !WinCheck) 
		{
			if(flag)
			{
				print("Winer....");
				AdsManager.ShowAdmobInterstitial();
				flag=false;
			}
			gameWin=true;
			MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName,true);
			LTDescr delayedMove = LeanTween.move(GameWinDB, new Vector3(0,-Screen.height/2,0), 1f).setDelay(1);
			delayedMove.setOnComplete(GWButtonEnable).setEase(LeanTweenType.easeOutQuad);
			WinCheck=true;
		}
		// Counts down only while the level is running; once paused, lost or won, the last computed
		// minutes and seconds stay.
		if (TotalTime > 0 && !isPause && !gameover && !WinCheck)
		{
			// Time.deltaTime makes the countdown follow real seconds regardless of frame rate.
			TotalTime -= Time.deltaTime;
			// Example: TotalTime 125.3 gives minutes 2 and seconds 5, shown as "02:05".
			displaySeconds = (int)(TotalTime % 60);
			displayMinutes = (int)(TotalTime / 60f);
		}
		else if (TotalTime <= 0 && !gameCheck)
		{
			pauseButton.SetActive (false);
			if(flag)
			{
				print("game loser");
				AdsManager.ShowAdmobInterstitial();
				flag=false;
			}
			gameover = true;
			// The integer percent of the target reached picks the panel: a score of 300 against
			// 500 gives 60 and GameOverDB1, while a score of 200 gives 40 and GameOverDB.
			int percentage = ((ShapesManager.score*100) / targetScore);
			print (" percentaage value" +percentage);
			if (percentage < 50)
			{
			LTDescr delayedMove = LeanTween.move(GameOverDB, new Vector3(0,-Screen.height/2,0), 1f).setDelay(1);
				delayedMove.setOnComplete(GOButtonEnable).setEase(LeanTweenType.easeOutQuad);
			}else if (percentage >= 50)
			{
				LTDescr delayedMove = LeanTween.move(GameOverDB1, new Vector3(0,-Screen.height/2,0), 1f).setDelay(1);
				delayedMove.setOnComplete(GOButtonEnable).setEase(LeanTweenType.easeOutQuad);
			}
			gameCheck = true;
		}
        // Written every frame, so the text keeps showing the last computed values after the timer
        // stops.
        TimeTxt.text = string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds);
    }
    /// <summary>
    /// Font size as a fraction of the shorter screen side: on a 1080 by 1920 screen, Ratio 22 gives
    /// 1080 / 22 = 49 and Ratio 12 gives 90.
    /// </summary>
    private int GetFontSize(int Ratio)
    {
        return (Mathf.Min(Screen.width, Screen.height) / Ratio);
    }
	/// <summary>
	/// Completion callback of the loss panel move: shows restart and main menu and starts their
	/// pulse loop.
	/// </summary>
	public void GOButtonEnable() {
		restart.SetActive (true);
		mainmenu.SetActive (true);
		GameOverMenu ();
	}
	
	/// <summary>
	/// Each call while ButtonBlinkCount is 4 or less grows both buttons to 1.5 times; their shrink
	/// callbacks call back here, so pulsing goes on until the count passes 4.
	/// </summary>
	public void GameOverMenu() {
		if (ButtonBlinkCount <= 4) {
			LTDescr restartButton = LeanTween.scale (restart, new Vector3 (1.5f, 1.5f, 1.5f), 0.5f);
			restartButton.setOnComplete (GOrestartScale).setEase (LeanTweenType.easeOutQuad);
			LTDescr mainmenuButton = LeanTween.scale (mainmenu, new Vector3 (1.5f, 1.5f, 1.5f), 0.5f);
			mainmenuButton.setOnComplete (GOmainmenuScale).setEase (LeanTweenType.easeOutQuad);
			ButtonBlinkCount++;
		}
	}

	/// <summary>
	/// Shrinks restart back to normal size and returns to GameOverMenu for the next round;
	/// GOmainmenuScale does the same for main menu.
	/// </summary>
	public void GOrestartScale() {
		LTDescr restartButton = LeanTween.scale(restart, new Vector3(1f,1f,1f), 0.5f);
		restartButton.setOnComplete (GameOverMenu).setEase (LeanTweenType.easeOutQuad);
	}

	public void GOmainmenuScale() {
		LTDescr mainmenuButton = LeanTween.scale(mainmenu, new Vector3(1f,1f,1f), 0.5f);
		mainmenuButton.setOnComplete (GameOverMenu).setEase (LeanTweenType.easeOutQuad);
	}
    

	/// <summary>
	/// Pauses the timer at once through isPause, shows interstitials and slides pauseDB in after a
	/// 1 second delay, showing the pause buttons when it arrives.
	/// </summary>
	public void PauseButton() {
		print ("PauseBtn");
        AdsManager.ShowHeyzapInterstitial();
		AdsManager.ShowAdmobInterstitial();
		isPause = true;
		ButtonBlinkCount = 0;
		LTDescr delayedMove = LeanTween.move(pauseDB, new Vector3(0,-Screen.height/2,0), 1f).setDelay(1);
		delayedMove.setOnComplete(PauseMenu).setEase(LeanTweenType.easeOutQuad);
	}

	/// <summary>
	/// Shows resume, restart and main menu only if the game is still paused when called; it starts
	/// no scale tween and only advances the count.
	/// </summary>
	public void PauseMenu() {
		if (isPause) {
			resume.SetActive(true);
			restart.SetActive(true);
			mainmenu.SetActive(true);
			
			if (ButtonBlinkCount <= 4) {
				ButtonBlinkCount++;
			}
		}
	}

	/// <summary>
	/// Scale-back callbacks for the pause buttons, each returning to PauseMenu when its tween ends.
	/// </summary>
	public void PresumeScale() {
		LTDescr resumeButton = LeanTween.scale(resume, new Vector3(1f,1f,1f), 0.5f);
		resumeButton.setOnComplete (PauseMenu).setEase (LeanTweenType.easeOutQuad);
	}

	public void PrestartScale() {
		LTDescr restartButton = LeanTween.scale(restart, new Vector3(1f,1f,1f), 0.5f);
		restartButton.setOnComplete (PauseMenu).setEase (LeanTweenType.easeOutQuad);
	}
	
	public void PmainmenuScale() {
		LTDescr mainmenuButton = LeanTween.scale(mainmenu, new Vector3(1f,1f,1f), 0.5f);
		mainmenuButton.setOnComplete (PauseMenu).setEase (LeanTweenType.easeOutQuad);
	}

	/// <summary>
	/// Completion callback of the win panel move: shows next level and restart, keeps main menu
	/// hidden, and starts the next level pulse.
	/// </summary>
	public void GWButtonEnable() {
		nextlevel.SetActive (true);
		restart.SetActive (true);
		mainmenu.SetActive (false);
		GameWinMenu ();
	}
	
	/// <summary>
	/// Grows the next level button to 1.2 times while ButtonBlinkCount is 4 or less;
	/// GWnextLevelScale shrinks it and calls back here, giving up to five pulses.
	/// </summary>
	public void GameWinMenu() {
		if (ButtonBlinkCount <= 4) {
			LTDescr nextLevelButton = LeanTween.scale (nextlevel, new Vector3 (1.2f, 1.2f, 1.2f), 0.5f);
			nextLevelButton.setOnComplete (GWnextLevelScale).setEase (LeanTweenType.easeOutQuad);
			ButtonBlinkCount++;
		}
	}

	public void GWnextLevelScale() {
		LTDescr nextLevelButton = LeanTween.scale(nextlevel, new Vector3(1f,1f,1f), 0.5f);
		nextLevelButton.setOnComplete (GameWinMenu).setEase (LeanTweenType.easeOutQuad);
	}

	public void GWrestartScale() {
		
	}
	
	public void GWmainmenuScale() {
		LTDescr mainmenuButton = LeanTween.scale(mainmenu, new Vector3(1f,1f,1f), 0.5f);
		mainmenuButton.setOnComplete (GameWinMenu).setEase (LeanTweenType.easeOutQuad);
	}

	/// <summary>
	/// Clears isPause so Update resumes the countdown, hides the pause buttons and moves pauseDB to
	/// the opposite vertical offset after a 1 second delay.
	/// </summary>
	public void ResumeButton() {
		isPause = false;
		ButtonBlinkCount = 0;
		resume.SetActive (false);
		restart.SetActive (false);
		mainmenu.SetActive (false);
		LeanTween.move(pauseDB, new Vector3(0,Screen.height/2,0), 1f).setDelay(1);
	}

	/// <summary>
	/// Hides every button, then slides away the panel for the current state, checked as pause, then
	/// loss, then win, and reloads the scene when the move ends; if none of the flags is set,
	/// nothing is loaded.
	/// </summary>
	public void RestartButton() {
		resume.SetActive (false);
		nextlevel.SetActive (false);
		restart.SetActive (false);
		mainmenu.SetActive (false);
		if (isPause) {
			LTDescr delayedMove = LeanTween.move(pauseDB, new Vector3(0,-Screen.height/2,0), 1f).setDelay(1);
			delayedMove.setOnComplete(RestartFunction).setEase(LeanTweenType.easeOutQuad);
			isPause = false;
		} else if (gameover) {
			LTDescr delayedMove = LeanTween.move(GameOverDB, new Vector3(0,-Screen.height/2,0), 1f).setDelay(1);
			delayedMove.setOnComplete(RestartFunction).setEase(LeanTweenType.easeOutQuad);
			gameover = false;
		} else if (gameWin) {
			LTDescr delayedMove = LeanTween.move(GameWinDB, new Vector3(0,-Screen.height/2,0), 1f).setDelay(1);
			delayedMove.setOnComplete(RestartFunction).setEase(LeanTweenType.easeOutQuad);
			gameWin = false;
		}
	}

	/// <summary>
	/// Reloads the current scene, so Awake and Start run again and rebuild the level from
	/// PlayerPrefs.
	/// </summary>
	public void RestartFunction() {
		Application.LoadLevel (Application.loadedLevel);
	}

	/// <summary>
	/// Same panel choice as RestartButton, ending in the main menu scene instead.
	/// </summary>
	public void MainMenuButton() {
		resume.SetActive (false);
		nextlevel.SetActive (false);
		restart.SetActive (false);
		mainmenu.SetActive (false);
		if (isPause) {
			LTDescr delayedMove = LeanTween.move(pauseDB, new Vector3(0,-Screen.height/2,0), 1f).setDelay(1);
			delayedMove.setOnComplete(MainMenuFunction).setEase(LeanTweenType.easeOutQuad);
			isPause = false;
		} else if (gameover) {
			LTDescr delayedMove = LeanTween.move(GameOverDB, new Vector3(0,-Screen.height/2,0), 1f).setDelay(1);
			delayedMove.setOnComplete(MainMenuFunction).setEase(LeanTweenType.easeOutQuad);
			gameover = false;
		} else if (gameWin) {
			LTDescr delayedMove = LeanTween.move(GameWinDB, new Vector3(0,-Screen.height/2,0), 1f).setDelay(1);
			delayedMove.setOnComplete(MainMenuFunction).setEase(LeanTweenType.easeOutQuad);
			gameWin = false;
		}
	}

	public void MainMenuFunction() {
		Application.LoadLevel ("MainMenu");
	}

	/// <summary>
	/// Acts only after a win; the scene change waits for the win panel to finish moving.
	/// </summary>
	public void NextLevelButton() {
		nextlevel.SetActive (false);
		restart.SetActive (false);
		mainmenu.SetActive (false);
		if (gameWin) {
			LTDescr delayedMove = LeanTween.move(GameWinDB, new Vector3(0,-Screen.height/2,0), 1f).setDelay(1);
			delayedMove.setOnComplete(NextLevelFunction).setEase(LeanTweenType.easeOutQuad);
			gameWin = false;
		}
	}
	
	public void NextLevelFunction() {
		// Advances the stored level and raises UnLockLevel to match it when UnLockLevel was lower.
		PlayerPrefs.SetInt ("CurrLevel", PlayerPrefs.GetInt ("CurrLevel") + 1);
		if (PlayerPrefs.GetInt ("CurrLevel") > PlayerPrefs.GetInt ("UnLockLevel")) {
			PlayerPrefs.SetInt ("UnLockLevel", PlayerPrefs.GetInt ("CurrLevel"));
		}

		LevelNumber = PlayerPrefs.GetInt ("CurrLevel");

		// Levels up to 30 continue through MadLevel; finishing level 30 stores 31 and returns to
		// the main menu.
		if (LevelNumber < 31) {
			MadLevelManager.MadLevel.LoadNext();
		} else {
			Application.LoadLevel ("MainMenu");
		}
	}

	/// <summary>
	/// The target grows by 430 per level from 500, and the time limit is the target integer-divided
	/// by a divisor that rises every five levels: level 1 gives 500 and 500 / 8 = 62 seconds, level
	/// 7 gives 3080 and 308 seconds, level 30 gives 12970 and 617 seconds.
	/// </summary>
	void LevelSetting()
	{
		if (LevelNumber >= 1 && LevelNumber <= 30) 
		{
			targetScore = ((LevelNumber-1) * 430) + 500;
		}
		if (LevelNumber >= 1 && LevelNumber <= 5) 
		{
			TotalTime = targetScore / 8;
		}
		else if (LevelNumber > 5 && LevelNumber <= 10) 
		{
			TotalTime = targetScore / 10;
		}
		else if (LevelNumber > 10 && LevelNumber <= 15) 
		{
			TotalTime = targetScore / 12;
		}
		else if (LevelNumber > 15 && LevelNumber <= 20) 
		{
			TotalTime = targetScore / 15;
		}
		else if (LevelNumber > 20 && LevelNumber <= 25) 
		{
			TotalTime = targetScore / 18;
		}
		else if (LevelNumber > 25 && LevelNumber <= 30) 
		{
			TotalTime = targetScore / 21;
		}
		else 
		{
			// Any level outside 1 to 30 leaves targetScore at 0 and goes back to the main menu.
			Application.LoadLevel("MainMenu");
		}
	}

	/// <summary>
	/// Sets rows and columns through Constants; numbers sharing a last digit map to the same size,
	/// so 1, 11 and 21 give 6 rows by 5 columns, and 10, 20 and 30 give 10 by 7.
	/// </summary>
	void CreateRowColumn()
	{
		// The board size comes from a random pick in 1..30, not from the level being played.
        int randomLevel = (int)Random.Range(1f, 30f);
		if (randomLevel == 1 || randomLevel == 11 || randomLevel == 21) 
		{
			Constants.SetRow (6);
			Constants.SetColumn (5);
		}
		else if (randomLevel == 2 || randomLevel == 12 || randomLevel == 22) 
		{
			Constants.SetRow (6);
			Constants.SetColumn (6);
		}
		else if (randomLevel == 3 || randomLevel == 13 || randomLevel == 23) 
		{
			Constants.SetRow (7);
			Constants.SetColumn (5);
		}
		else if (randomLevel == 4 || randomLevel == 14 || randomLevel == 24) 
		{
			Constants.SetRow (7);
			Constants.SetColumn (6);
		}
		else if (randomLevel == 5 || randomLevel == 15 || randomLevel == 25) 
		{
			Constants.SetRow (7);
			Constants.SetColumn (7);
		}
		else if (randomLevel == 6 || randomLevel == 16 || randomLevel == 26) 
		{
			Constants.SetRow (8);
			Constants.SetColumn (6);
		}
		else if (randomLevel == 7 || randomLevel == 17 || randomLevel == 27) 
		{
			Constants.SetRow (8);
			Constants.SetColumn (7);
		}
		else if (randomLevel == 8 || randomLevel == 18 || randomLevel == 28) 
		{
			Constants.SetRow (9);
			Constants.SetColumn (6);
		}
		else if (randomLevel == 9 || randomLevel == 19 || randomLevel == 29) 
		{
			Constants.SetRow (9);
			Constants.SetColumn (7);
		}
		else if (randomLevel == 10 || randomLevel == 20 || randomLevel == 30) 
		{
			Constants.SetRow (10);
			Constants.SetColumn (7);
		}
    }
}
