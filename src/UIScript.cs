/*
 * Runs the NGUI menus and HUD for the scene. Awake rebuilds panel state from stored flags (no-ads,
 * unlock-all, testing mode), and Start chooses between starting play at once, the first-run
 * tutorial, and the main menu. Restart buttons store the isClickedOnRestart flag and show the
 * fade-in texture. RestartGame reloads scene 0, where SetUIScreen reads that flag back. Static
 * fields carry the splash state across reloads, and one UICamera input switch is shared by the
 * splash and the hold-and-view overlay.
 */
using UnityEngine;
using System.Collections;
using Soomla.Store;

public class UIScript : MonoBehaviour {

    public UITexture fadeIn;
    public UITexture fadeOut;
    public GameObject mainMenuPanel;
    public GameObject gameOverPanel;
    public GameObject tutorialPanel;
    public GameObject commonPanel;
    public GameObject selectPlayerPanel;
    public GameObject unlockAllPanel;

    private GameControllerScript gameControllerScript;

	public UILabel scoreLabel;
    public UILabel tokenLabel;
    public GameObject muteSign;
    public GameObject unMuteSign;

	public UILabel scoreNumberLabel;
	public UILabel highScoreNumberLabel;
	public GameObject[] medalArray;
    public UIButton playButton;
    public TweenPosition homeButtonTweenPosition;
    public GameObject tapToPlay;
	public GameObject buttonForTestingMode;
    public TweenAlpha alphaButtonForTestingMode;
    public GameObject bestScoreNotificationText;
    public GameObject tokenContainer;
    public TweenRotation playButtonTweenRotation;
    public TweenRotation shareTextTweenRotation;
    public TweenRotation restartButtonTweenRotation;
    public GameObject noAdsButton;
    public TweenPosition buttonMoreGamesTweenPosition;
    public TweenPosition tokenBoardTweenPosition;
    public TweenPosition showAdsButtonTweenPosition;
    public TweenPosition selectPlayerTweenPosition;
    public TweenPosition buttonUnlockAllTweenPostion;
    public TweenAlpha splashScreenTweenAlpha;

    /// <summary>
    /// Both links are assigned in Start; they are used only by ButtonMoreGames and ButtonRating.
    /// </summary>
    private string moreGamesLink;
    private string rateMeLink;

    public UILabel alertNotification;

    public GameObject holdAndView;
    public GameObject splashScreen;
    /// <summary>
    /// Static, so it survives Application.LoadLevel. It is cleared only by CloseSplashScreen, so
    /// the splash shows once per run of the application.
    /// </summary>
    private static bool isLaunchingGame = true;
    /// <summary>
    /// Read by Item.ZoomOut for the scroll sound, by Update for Escape handling and by
    /// ActionAfterPlayerMenuTween to decide which way the menu tween went.
    /// </summary>
    [HideInInspector]
    public bool isActivatedPlayerMenu;

    public GameObject priceMenu;
    public UILabel messageForMedal;

    /// <summary>
    /// Set by SetUIScreen: true only on the run where gamePlayCounter was still 0.
    /// </summary>
    public static bool isLaunchingFirstTime = false;

    public UILabel gameLevelText;

    public UILabel debugLabel;

    #region Unity Functions

    /// <summary>
    /// Awake gets the controller first because every later step and Start depend on it. The
    /// baseline reset comes first, testing mode then overrides it, and the splash goes on top.
    /// </summary>
    void Awake()
    {        
        gameControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
        ResetUIElements();

        if (gameControllerScript.gameManager.isTestingMode)
        {
            ResetUIForTestingMode();
        }

        if (isLaunchingGame)
        {
            // The splash disables all UI input until CloseSplashScreen turns it back on.
            ActivateSplashScreen();
        }
	}
    /// <summary>
    /// Stops the rotating tweens and straightens the play button, then repeats the no-ads and
    /// unlock-all checks that ResetUIElements already made.
    /// </summary>
    void ResetUIForTestingMode()
    {        
        playButtonTweenRotation.enabled = false;
        shareTextTweenRotation.enabled = false;
        restartButtonTweenRotation.enabled = false;

        playButtonTweenRotation.gameObject.transform.rotation = Quaternion.identity;

        if (PlayerPrefs.GetInt("NoAngleAdsFromMivator", 0) == 1)
        {
            buttonMoreGamesTweenPosition.to.x = -40;
            noAdsButton.SetActive(false);
        }

        if (PlayerPrefs.GetInt("unlockAllCharacters", 0) == 1)
        {
            unlockAllPanel.SetActive(false);
        }
    }
    /// <summary>
    /// Baseline state for a freshly loaded scene. The fade-out texture starts active and stays
    /// until ActionAfterFadeOut hides it.
    /// </summary>
    void ResetUIElements()
    {        
        fadeIn.gameObject.SetActive(false);
        fadeOut.gameObject.SetActive(true);
		mainMenuPanel.SetActive(false);
		gameOverPanel.SetActive(false);
        tutorialPanel.SetActive(false);
        commonPanel.SetActive(true);
        bestScoreNotificationText.SetActive(false);
        scoreLabel.gameObject.SetActive(false);
        debugLabel.gameObject.SetActive(false);
        tokenContainer.SetActive(true);        
        DeactiveTokenBoard();
        DeactiveShowVideoAdsButton();
        HideAlert();
        selectPlayerPanel.SetActive(true);

        // A stored value of 1 means ads were removed: the no-ads button is hidden and the
        // more-games tween's target x moves to -40.
        if (PlayerPrefs.GetInt("NoAngleAdsFromMivator", 0) == 1)
        {
            buttonMoreGamesTweenPosition.to.x = -40;
            noAdsButton.SetActive(false);
        }

        if (PlayerPrefs.GetInt("unlockAllCharacters", 0) == 1)
        {
            unlockAllPanel.SetActive(false);
        }

        DeactivateHoldAndView();
    }
    /// <summary>
    /// SetUIScreen may call StartGame immediately, which relies on the controller found in Awake.
    /// </summary>
    void Start()
    {
        moreGamesLink = "https://play.google.com/store/apps/developer?id=Calmero+Games+LLC";
        rateMeLink = "market://details?id=com.calmerogames.angle";
        SetUIScreen();        
        ResetSoundSprites();

        scoreLabel.text = gameControllerScript.gameManager.score.ToString();

        if (isLaunchingGame)
        {
            // Only the fade tween starts after 2 seconds; input returns when CloseSplashScreen
            // runs.
            StartCoroutine(DeactivateSplashScreen());            
        }
    }
    void SetUIScreen()
    {        
        // The flag is 1 only when ButtonReplay or ButtonReplayAfterSelectPlayer stored it before
        // the reload; a missing key reads as 0.
        int isClickedOnRestart = PlayerPrefs.GetInt("isClickedOnRestart");

        if (isClickedOnRestart == 1)
        {            
            mainMenuPanel.SetActive(false);
            gameControllerScript.gameManager.StartGame();
            // Cleared right away, so a later launch or home reload lands on the menu instead of
            // starting play.
            PlayerPrefs.SetInt("isClickedOnRestart", 0);
        }
        else
        {
            // On the very first run, the tutorial starts after 1 second instead of the menu, and
            // the counter is set. Because of that, WaitAndFirePlayEvent later goes straight to
            // StartGame.
            if (PlayerPrefs.GetInt("gamePlayCounter", 0) == 0)
            {                
                StartCoroutine(WaitAndFireHelpEvent(1));
                PlayerPrefs.SetInt("gamePlayCounter", 1);
                isLaunchingFirstTime = true;
            }
            else
            {
                mainMenuPanel.SetActive(true);
                isLaunchingFirstTime = false;
            }
        }        
    }
    void Update()
    {        
        // Escape is handled in priority order: close the player menu, quit from the main menu in
        // GameReady, or go home from game over. Any other state ignores it.
        if (Input.GetKeyDown(KeyCode.Escape)) 
        {  
            if (isActivatedPlayerMenu)
            {
                gameControllerScript.audioManagerScript.PlayButtonClick();
                DeactivatePlayerMenu();
            }
            else if (mainMenuPanel.activeSelf && (gameControllerScript.gameManager.gameState == GameManager.GameState.GameReady))
            {
                gameControllerScript.audioManagerScript.PlayButtonClick();
                Application.Quit();
                Debug.Log("Application Quit");
            }
            else if (gameOverPanel.activeSelf)
            {
                ButtonHome();
            }
        }
    }
    #endregion


    #region UI Scroeboard Functions
    public void ActiveScoreBoard()
	{
        // The HUD appears only while the game is running. DeactiveScoreBoard hides it with no
        // state check.
        if (gameControllerScript.gameManager.gameState == GameManager.GameState.GameRunning)
        {
            scoreLabel.gameObject.SetActive(true);
            ActiveTokenBoard();
        }
	}
	public void DeactiveScoreBoard()
	{
        scoreLabel.gameObject.SetActive(false);        
        DeactiveTokenBoard();
	}
    /// <summary>
    /// These two only choose the tween's direction; the endpoints come from the tween component.
    /// </summary>
    public void ActiveTokenBoard() 
    {        
        tokenBoardTweenPosition.PlayForward();
    }
    public void DeactiveTokenBoard()
    {
        tokenBoardTweenPosition.PlayReverse();
    }
    #endregion

    
    #region  Button Events

    public void ButtonPlay()
    {
        gameControllerScript.audioManagerScript.PlayButtonClick();
        StartCoroutine(WaitAndFirePlayEvent());
    }
    /// <summary>
    /// The start waits half a second after the click. Then the stored counter sends the first play
    /// to the tutorial and every later play to StartGame.
    /// </summary>
    IEnumerator WaitAndFirePlayEvent()
    {
        yield return new WaitForSeconds(0.5f);

        if (PlayerPrefs.GetInt("gamePlayCounter", 0) == 0)
        {
            gameControllerScript.gameManager.StartTutorial();
            PlayerPrefs.SetInt("gamePlayCounter", 1);
        }
        else
        {
            gameControllerScript.gameManager.StartGame();
        }
    }

	public void ButtonSound()
	{
        // The direction comes from the stored AudioVolume, where a missing key counts as 1 (sound
        // on): 1 mutes, and any other value unmutes. This method does not write the value itself.
        if (PlayerPrefs.GetInt("AudioVolume", 1) == 1)
		{
            unMuteSign.SetActive(false);
            muteSign.SetActive(true);
            gameControllerScript.audioManagerScript.MuteAudio();
		}
		else
		{
            muteSign.SetActive(false);
            unMuteSign.SetActive(true);
            gameControllerScript.audioManagerScript.UnMuteAudio();		
		}
	}
	
	public void ButtonActivatePlayerMenu()
	{		
		ActivatePlayerMenu();
		gameControllerScript.audioManagerScript.PlayButtonClick();
	}

    public void ButtonHelp()
    {
        gameControllerScript.audioManagerScript.PlayButtonClick();
        StartCoroutine(WaitAndFireHelpEvent(0.5f));
    }
    /// <summary>
    /// Shared by ButtonHelp with a 0.5 second delay and by the first-run path in SetUIScreen with 1
    /// second.
    /// </summary>
    IEnumerator WaitAndFireHelpEvent(float waitTimeInSeconds)
    {
        yield return new WaitForSeconds(waitTimeInSeconds);
        gameControllerScript.gameManager.StartTutorial();
    }

	public void ButtonShop()
	{        		
	}

	public void ButtonRating()
	{
        // Needs a network: with none, only the alert shows and no URL opens. The click sound plays
        // in both cases.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ShowAlert("NO INTERNET CONNECTION");
        }
        else
        {
            Application.OpenURL(rateMeLink);            
        }
        gameControllerScript.audioManagerScript.PlayButtonClick();
	}
	public void ButtonLeaderBoard()
	{
		gameControllerScript.audioManagerScript.PlayButtonClick();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ShowAlert("NO INTERNET CONNECTION");
        }
        else
        {
            gameControllerScript.gameManager.gameCenterScript.ShowLeaderboard();
        }

	}

	public void ButtonMoreGames()
	{        
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ShowAlert("NO INTERNET CONNECTION");
        }
        else
        {
            Application.OpenURL(moreGamesLink);
        }

		gameControllerScript.audioManagerScript.PlayButtonClick();
	}

    
    
	/// <summary>
	/// Order matters for the token board: DeactiveScoreBoard plays it in reverse, and the final
	/// ActiveTokenBoard plays it forward again, so it stays shown on game over. The score is
	/// submitted each time this runs.
	/// </summary>
	public void ActiveGameOverPanel()
	{        
		scoreNumberLabel.text = gameControllerScript.gameManager.score.ToString();
		highScoreNumberLabel.text = gameControllerScript.gameManager.highScore.ToString();
        SetLevelTextForButtonOnGameOverInTestingMode();
        DeactiveScoreBoard();
		mainMenuPanel.SetActive(false);
		gameOverPanel.SetActive(true);
        DeactivateBestScoreTextNotification();
        SubmitScore(gameControllerScript.gameManager.score);
        ActiveTokenBoard();
	}
	

	public void ButtonHome()
	{
        gameControllerScript.audioManagerScript.PlayButtonClick();        
        gameControllerScript.playerScript.arrow.SetActive(false);
        // A stored 0 makes the reloaded scene show the main menu instead of starting play.
        PlayerPrefs.SetInt("isClickedOnRestart", 0);
        FadeInAndRestartGame();
	}
    public void ButtonHomeOnTutorial()
    {
        gameControllerScript.audioManagerScript.PlayButtonClick();
        // Forces GameReady, so once the scene returns to the menu, Escape is treated as a quit
        // from the main menu.
        gameControllerScript.gameManager.gameState = GameManager.GameState.GameReady;
        gameControllerScript.playerScript.arrow.SetActive(false);
        PlayerPrefs.SetInt("isClickedOnRestart", 0);
        homeButtonTweenPosition.PlayReverse();
        FadeInAndRestartGame();
    }
	public void ButtonReplay()
	{
        FadeInAndRestartGame();
        // A stored 1 makes SetUIScreen in the reloaded scene start play directly. Writing it after
        // showing the fade is fine, because the reload happens later, in RestartGame.
        PlayerPrefs.SetInt("isClickedOnRestart", 1);
        gameControllerScript.audioManagerScript.PlayButtonClick();
	}
    public void ButtonReplayAfterSelectPlayer()
    {
        FadeInAndRestartGame();
        PlayerPrefs.SetInt("isClickedOnRestart", 1);
    }
	
	public void ButtonNoAds()
	{
		gameControllerScript.audioManagerScript.PlayButtonClick();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ShowAlert("NO INTERNET CONNECTION");
        }
        else
        {
            // Only requests the purchase. The effects are applied by
            // ResetUIAndRemoveAdsAfterIAPPurchased or UnlockAllCharactersAfterIAPPurchased when
            // those are called.
            SoomlaStore.BuyMarketItem("com.calmerogames.angle.noads", "Item Received");
        }
	}
    public void ButtonUnlockAllCharaters()
    {
        gameControllerScript.audioManagerScript.PlayButtonClick();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ShowAlert("NO INTERNET CONNECTION");
        }
        else
        {
            SoomlaStore.BuyMarketItem("com.calmerogames.angle.unlockall", "Item Received");
        }
    }
	
	public void TakeScreenshot()
	{
		gameControllerScript.gameManager.socialShareManagerScript.CaptureScreenShot();
	}
    
    public void ButtonShareOnFacebook()
    {
        gameControllerScript.audioManagerScript.PlayButtonClick();

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ShowAlert("NO INTERNET CONNECTION");
        }
        else
        {
            // The overlay blocks input until the share result arrives or its 30-second timer runs
            // out.
            ActivateHoldAndView();
            ShowAlert("SHARING ON FACEBOOK");
            // The string form of StartCoroutine passes the single bool, which picks Facebook
            // (true) or Twitter (false).
            StartCoroutine("WaitAndShare", true);
        }
    }
    public void ButtonShareOnTwitter()
    {
        gameControllerScript.audioManagerScript.PlayButtonClick();

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ShowAlert("NO INTERNET CONNECTION");
        }
        else
        {
            ActivateHoldAndView();
            ShowAlert("SHARING ON TWITTER");
            StartCoroutine("WaitAndShare", false);
        }
    }
    IEnumerator WaitAndShare(bool isShareOnFacebook)
    {
        // The score is read when the button is pressed. The 3-second wait comes before the
        // screenshot file is read by the post method.
        string message = "I Just Scored " + gameControllerScript.gameManager.score.ToString() + " in #Angle - Can You Beat Me? @CalmeroGames ";
        yield return new WaitForSeconds(3);

        if (isShareOnFacebook)
        {
            gameControllerScript.gameManager.socialShareManagerScript.PostImageOnFacebookForIOS(message);            
        }
        else
        {
            gameControllerScript.gameManager.socialShareManagerScript.PostImageOnTwitterWithIOS(message);            
        }
    }

	/// <summary>
	/// Only hides the alert and shows the fade-in texture; the scene is not reloaded here.
	/// </summary>
	private void FadeInAndRestartGame()
	{
        HideAlert();
		fadeIn.gameObject.SetActive(true);
	}
	// Restart Game Loevel 0
	public void RestartGame()
	{
		// Reloading scene 0 recreates this object, so instance fields reset while static fields
		// such as isLaunchingGame keep their values.
		Application.LoadLevel(0);
	}
    //Tutorial
    public void ActivateTutorialPanel()
    {
        tutorialPanel.SetActive(true);
    }
    public void DeactivateTutorialPanel()
    {
        homeButtonTweenPosition.PlayReverse();
        tapToPlay.SetActive(false);
    }
    //Tween Position
    public void ActionAfterFadeOut()
    {
        fadeOut.gameObject.SetActive(false);
    }

	/// <summary>
	/// Shows only the medal whose index equals medalType. For example, 2 shows medalArray[2], hides
	/// the rest and sets the silver message. A value outside the array hides every medal and leaves
	/// the message unchanged.
	/// </summary>
	public void SetMedal(int medalType, int currentScore)
	{        
		for (int cnt = 0; cnt < medalArray.Length; cnt++)
		{
			if(cnt == medalType)
			{
				medalArray[cnt].SetActive(true);
                SetMessageForMedal(medalType, currentScore);
			}
			else
			{
				medalArray[cnt].SetActive(false);
			}
		}
	}

    void SetMessageForMedal(int medalValue, int currentScore)
    {
        // Without a controller, the method returns before touching the label, so the previous
        // message stays.
        if (gameControllerScript == null)
        {
            return;
        }

        int difference;

        if (medalValue == 0) // no medal
        {
            // The +1 targets one above the stored threshold: a threshold of 10 and a score of 7
            // give "NEED +4 FOR BRONZE".
            difference = (gameControllerScript.gameManager.noMedalScore - currentScore) + 1;
            messageForMedal.text = "NEED +" + difference.ToString() + " FOR BRONZE";
        }
        else if (medalValue == 1) // bronze
        {
            difference = (gameControllerScript.gameManager.bronzeLevelScore - currentScore) + 1;
            messageForMedal.text = "NEED +" + difference.ToString() + " FOR SILVER";
        }
        else if (medalValue == 2) // silver
        {
            difference = (gameControllerScript.gameManager.silverLevelScore - currentScore) + 1;
            messageForMedal.text = "NEED +" + difference.ToString() + " FOR GOLD";
        }
        else if (medalValue == 3) // gold
        {
            // Gold clears the text but still activates the label below. Values above 3 keep
            // whatever text was there.
            messageForMedal.text = string.Empty;
        }

        messageForMedal.gameObject.SetActive(true);
    }
	public void DeactiveMainMenuPanel()
	{
		mainMenuPanel.SetActive(false);
	}
    /// <summary>
    /// Applies the stored sound state on scene start, where ButtonSound flips it instead; a missing
    /// key counts as sound on.
    /// </summary>
    void ResetSoundSprites()
    {
        if (PlayerPrefs.GetInt("AudioVolume", 1) == 1)
        {
            unMuteSign.SetActive(true);
            muteSign.SetActive(false);

            gameControllerScript.audioManagerScript.UnMuteAudio();
        }
        else
        {
            muteSign.SetActive(true);
            unMuteSign.SetActive(false);
            gameControllerScript.audioManagerScript.MuteAudio();
        }
    }

	public void DeleteAllDatatAndQuitGame()
	{	
        // Only sets the token count to 50 through GameManager; nothing is deleted and the game
        // keeps running.
        gameControllerScript.gameManager.SetTokens(50);
	}

	public void ButtonSetLevelForTestingMode()
	{                
		gameControllerScript.audioManagerScript.PlayButtonClick();

        // Restarts the alpha tween from its beginning on every press.
        alphaButtonForTestingMode.ResetToBeginning();
        alphaButtonForTestingMode.PlayForward();

        // Cycles the testing level upward and wraps to 0 once it reaches VeryHard or beyond.
        if (GameManager.gameLevelForTesting >= (int)GameManager.GameLevel.VeryHard)
		{			
			GameManager.gameLevelForTesting = 0;			
		}
		else
		{
            GameManager.gameLevelForTesting++;
		}        
        SetLevelTextForButtonOnGameOverInTestingMode();
	}

    /// <summary>
    /// A level that matches none of the five cases leaves the label text unchanged.
    /// </summary>
    public void SetLevelTextForButtonOnGameOverInTestingMode() 
    {
        switch (GameManager.gameLevelForTesting)
        {            
            case (int)GameManager.GameLevel.VeryEasy:
                gameLevelText.text = "Very Easy Level";
                break;

            case (int)GameManager.GameLevel.Easy:
                gameLevelText.text = "Easy Level";
                break;

            case (int)GameManager.GameLevel.Medium:
                gameLevelText.text = "Medium Level";
                break;

            case (int)GameManager.GameLevel.Hard:
                gameLevelText.text = "Hard Level";
                break;

            case (int)GameManager.GameLevel.VeryHard:
                gameLevelText.text = "Very Hard Level";
                break;
        }        
    }
    public void ResetAlphaForTestingButton() 
    {
        // Fades the level label itself to transparent.
        gameLevelText.alpha = 0;
    }
	public void ActivateBestScoreTextNotification()
	{
        bestScoreNotificationText.SetActive(true);
	}
	public void DeactivateBestScoreTextNotification()
	{
        bestScoreNotificationText.SetActive(false);
	}
	public void DebugOnScreen(string debutText)
	{
	}

	
	/// <summary>
	/// Stores the no-ads flag so later scenes hide the button in ResetUIElements. It applies the
	/// same -40 shift now and plays the tween, so the button moves at once.
	/// </summary>
	public void ResetUIAndRemoveAdsAfterIAPPurchased()
	{
        Debug.Log("ResetUIAndRemoveAdsAfterIAPPurchased");
		PlayerPrefs.SetInt("NoAngleAdsFromMivator", 1);
        buttonMoreGamesTweenPosition.to.x = -40;
        buttonMoreGamesTweenPosition.PlayForward();
		noAdsButton.SetActive(false);
	}	
    public void UnlockAllCharactersAfterIAPPurchased()
    {
        // The stored flag hides the panel on later loads. The static flag makes Item.ZoomIn drop
        // price menus, and the controller call unlocks the characters.
        PlayerPrefs.SetInt("unlockAllCharacters", 1);
        unlockAllPanel.SetActive(false);
        PlayerSelectionController.unlockedAllCharacters = true;
        gameControllerScript.playerSelectionControllerScript.UnlockAllCharacters();
    }
	
	public void ShowPopUpMessage(string message)
	{
	}


    // Events
    public void SubmitScore(int score)
	{
		gameControllerScript.gameManager.gameCenterScript.ReportScore(score);
	}

    /// <summary>
    /// Resetting both tweens before playing them restarts the animation, even if an earlier alert
    /// is still fading.
    /// </summary>
    public void ShowAlert(string message)
    {
        alertNotification.text = message;
        alertNotification.gameObject.SetActive(true);
        alertNotification.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        alertNotification.gameObject.GetComponent<TweenAlpha>().PlayForward();
        alertNotification.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
        alertNotification.gameObject.GetComponent<TweenPosition>().PlayForward();
    }
    /// <summary>
    /// Resets the tweens without playing them, so the next ShowAlert starts from their beginning.
    /// </summary>
    public void HideAlert()
    {
        alertNotification.gameObject.SetActive(false);
        alertNotification.text = string.Empty;
        alertNotification.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        alertNotification.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
    }

    public void DeactivateHoldAndView()
    {
        holdAndView.SetActive(false);
        SetInputHandler(true);
        // The string form of StopCoroutine stops only coroutines started by name, which is why
        // ActivateHoldAndView starts the timeout by name.
        StopCoroutine("WaitAndDeactivateHoldAndView");
    }
    public void ActivateHoldAndView()
    {
        holdAndView.SetActive(true);
        SetInputHandler(false);
        // After 30 seconds without a share result, the timeout re-enables input by itself.
        StartCoroutine("WaitAndDeactivateHoldAndView");
    }
    /// <summary>
    /// Switches both mouse and touch on the shared NGUI event handler. The splash and hold-and-view
    /// use the same switch, so whichever turns it on first restores input for both.
    /// </summary>
    void SetInputHandler(bool inputType)
    {
        UICamera.eventHandler.useMouse = inputType;
        UICamera.eventHandler.useTouch = inputType;
    }
    IEnumerator WaitAndDeactivateHoldAndView()
    {
        yield return new WaitForSeconds(30);
        DeactivateHoldAndView();
    }

    public void ActiveShowVideoAdsButton()
    {
        // The button shows only when HZIncentivizedAd reports an ad ready for the "default" tag;
        // otherwise it is hidden.
        if (HZIncentivizedAd.isAvailable("default"))
        {
            showAdsButtonTweenPosition.gameObject.SetActive(true);
            showAdsButtonTweenPosition.PlayForward();
        }
        else
        {
            DeactiveShowVideoAdsButton();
        }
    }
    public void DeactiveShowVideoAdsButton()
    {
        // The object is deactivated right after the reverse call, so the button disappears at
        // once. ActiveShowVideoAdsButton reactivates it before playing forward.
        showAdsButtonTweenPosition.PlayReverse();
        showAdsButtonTweenPosition.gameObject.SetActive(false);
    }
    public void ButtonShowVideoAds()
    {
        gameControllerScript.gameManager.adsManagerScript.ShowVideoAds();
    }

    void ActivateSplashScreen()
    {
        SetInputHandler(false);
        splashScreen.SetActive(true);
    }
    IEnumerator DeactivateSplashScreen()
    {
        yield return new WaitForSeconds(2);
        splashScreenTweenAlpha.PlayForward();
    }
    /// <summary>
    /// Ends the splash: restores input, clears the static launch flag so reloads skip the splash,
    /// and starts the background music.
    /// </summary>
    public void CloseSplashScreen()
    {
        splashScreen.SetActive(false);
        SetInputHandler(true);
        isLaunchingGame = false;

        gameControllerScript.audioManagerScript.backgroundAudio.Play();
    }
    
    public void ActivatePlayerMenu()
    {
        selectPlayerPanel.SetActive(true);
        selectPlayerTweenPosition.PlayForward();
        isActivatedPlayerMenu = true;
    }
    public void DeactivatePlayerMenu()
    {
        // Only starts the reverse tweens; the cleanup happens in ActionAfterPlayerMenuTween.
        buttonUnlockAllTweenPostion.PlayReverse();
        selectPlayerTweenPosition.PlayReverse();
        isActivatedPlayerMenu = false;
    }
    /// <summary>
    /// Runs once the menu tween finishes. When the menu has closed, it re-centers the selector and
    /// hides the unlock panel. When it has opened, it shows the unlock-all panel only if that
    /// purchase is not stored and the controller allows it.
    /// </summary>
    public void ActionAfterPlayerMenuTween()
    {        
        if (!isActivatedPlayerMenu)
        {
            gameControllerScript.uiCenterOnChildScript.CenterThisObject();
            unlockAllPanel.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("unlockAllCharacters") == 0 && gameControllerScript.playerSelectionControllerScript.CanActivePurchaseAllPanel())
        {
            unlockAllPanel.SetActive(true);
            buttonUnlockAllTweenPostion.PlayForward();
        }        
        else
        {
            unlockAllPanel.SetActive(false);
        }
    }
    #endregion
}
