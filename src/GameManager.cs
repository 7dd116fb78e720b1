/*
 * Keeps the score, best score, token balance and difficulty for a run, and pushes each change to
 * UI, audio and camera through GameControllerScript. SetScore is the hub: it adds to score, raises
 * the best, then derives medal, level, ceiling speed and camera color, and adds the same amount to
 * tokens. Tokens are written to PlayerPrefs on every change. Awake loads the stored tokens and
 * best score and finds the tagged scene objects before any other method uses them, and Start then
 * places the side boundaries for the device. Ads count game overs in a static counter that
 * outlives this instance.
 */
using UnityEngine;

public class GameManager : MonoBehaviour 
{
	public GameObject boundaryLeft;
	public GameObject boundaryRight;
	/// <summary>
	/// When set, Awake starts at the level in gameLevelForTesting, and Update sets
	/// ceilingMovementSpeed from the per-level fields every frame instead of leaving it to
	/// SetLevel.
	/// </summary>
	public bool isTestingMode = false;
	
	[HideInInspector]
	public AdsManagerScript adsManagerScript;
	private GameControllerScript gameControllerScript;	
	[HideInInspector]
	public SocialShareManagerScript socialShareManagerScript;
	public GameCenter gameCenterScript;
	public float cameraMovementSpeed;
	public float ceilingMovementSpeed;
	public GameObject gameData;
	
	public GameState gameState;
	public GameLevel gameLevel;
	public GameMedal gameMedal;
	public Device userDevice;
	
	public int score;
	public int highScore;
	public int totalTokens;
	
	public float ceilingMovementSpeedAtVeryEasyLevel;
	public float ceilingMovementSpeedAtEasyLevel;
	public float ceilingMovementSpeedAtMediumLevel;
	public float ceilingMovementSpeedAtHardLevel;
	public float ceilingMovementSpeedAtVeryHardLevel;	
	
	public static int gameLevelForTesting = 0;
	
	public UITexture splashScreenTexture;
	public Texture[] splashImage;

	public float myTimeScale = 1;
	
	public float waitTime = 1;
	public float deployerForce = 15.0f;
	
	[HideInInspector]
	public bool highScoreNotificationAudio = false;
	[HideInInspector]
	public int noMedalScore = 9; 
	[HideInInspector]
	public int bronzeLevelScore = 19;
	[HideInInspector]
	public int silverLevelScore = 29; 
	
	[HideInInspector]
	private int veryEasyLevelScore = 3;
	[HideInInspector]
	private int easyLevelScore = 9;
	[HideInInspector]
	private int mediumLevelScore = 19;
	[HideInInspector]
	private int hardLevelScore = 29;
		
	private static int gameOverCounter = 0;
	
	public enum GameState
	{
		GameReady,
		Tutorial,
		GameRunning,
		GamePause,
		GameOver
	}
	public enum GameMedal
	{
		NoMedal,
		Bronze,
		Silver,
		Gold
	}
	
	public enum GameLevel
	{
		VeryEasy,
		Easy,
		Medium,
		Hard,
		VeryHard
	}
	
	public enum Device 
	{ 
		IPhone5, 
		IPhone4, 
		Ipad
	};

	void Awake()
	{
		Application.targetFrameRate = 60;
		        
        // The stored balance is read first, so SetScore(0) below redisplays and re-saves that same
        // balance.
        totalTokens = PlayerPrefs.GetInt("totalTokens", 0);
                        
        // GameData is created only when no object with that tag is present, so this check never
        // adds a second one.
        if (!GameObject.FindGameObjectWithTag ("GameData"))
        	Instantiate(gameData);
        	
        // These lookups must finish before the branches below, which reach the UI and camera
        // through gameControllerScript.
        gameControllerScript = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameControllerScript>();
			
        adsManagerScript = GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManagerScript>();
        socialShareManagerScript = GameObject.FindGameObjectWithTag("SocialShareManager").GetComponent<SocialShareManagerScript>();
		gameCenterScript = GameObject.FindGameObjectWithTag("GameCenter").GetComponent<GameCenter>();
		
		// It is loaded before SetScore(0), so the first comparison is against the stored best and
		// not against 0.
		highScore = PlayerPrefs.GetInt("highScore", 0);

		if (isTestingMode)
		{
			gameLevel = (GameLevel) gameLevelForTesting;
			
			gameState =  GameState.GameReady;
			gameControllerScript.uIScript.buttonForTestingMode.SetActive(true);
					
			// Score is placed just above the previous level's cap without calling SetScore, so the
			// label, medal and tokens stay untouched here.
			SetScoreForTestingMode();
			// Color numbers start at 1, matching the 1–5 that SetLevel passes, so index 2 (Medium)
			// gives color 3.
			gameControllerScript.cameraScript.SetColor((gameLevelForTesting + 1));
			
			gameControllerScript.uIScript.tokenLabel.text = totalTokens.ToString();
			
		}
		else
		{
			gameLevel = GameLevel.VeryEasy;
			gameState = GameState.GameReady;
			
			// This adds 0 to score, so the call only refreshes the labels and medal and, because
			// the state is GameReady, sets the ceiling speed to 0.01.
			SetScore(0);
			
			gameControllerScript.uIScript.buttonForTestingMode.SetActive(false);
		}

	}
	
	// Use this for initialization
	void Start () 
	{
		SetBoundaries();
	}
	
	/// <summary>
	/// Only the x of each side boundary moves; the gap is 27 units on IPhone4, 32 on IPhone5 and 24
	/// on Ipad (19 − (−8) = 27).
	/// </summary>
	private void SetBoundaries()
	{
		
		if (userDevice == Device.IPhone4)
		{
			boundaryLeft.transform.localPosition = new Vector3(-8.0f, boundaryLeft.transform.localPosition.y, boundaryLeft.transform.localPosition.z);
			boundaryRight.transform.localPosition = new Vector3(19.0f, boundaryRight.transform.localPosition.y, boundaryRight.transform.localPosition.z);

		}
		else if (userDevice == Device.IPhone5)
		{
			boundaryLeft.transform.localPosition = new Vector3(-10.5f, boundaryLeft.transform.localPosition.y, boundaryLeft.transform.localPosition.z);
			boundaryRight.transform.localPosition = new Vector3(21.5f, boundaryRight.transform.localPosition.y, boundaryRight.transform.localPosition.z); 
		}
		else if (userDevice == Device.Ipad)
		{
			boundaryLeft.transform.localPosition = new Vector3(-6.5f, boundaryLeft.transform.localPosition.y, boundaryLeft.transform.localPosition.z);
			boundaryRight.transform.localPosition = new Vector3(17.5f, boundaryRight.transform.localPosition.y, boundaryRight.transform.localPosition.z); 
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// GamePause and Tutorial match no branch and keep the last speed.
		if (isTestingMode == true)
		{
			if (gameState == GameState.GameRunning)
			{
				if (gameLevel == GameLevel.VeryEasy)
					ceilingMovementSpeed = ceilingMovementSpeedAtVeryEasyLevel;
				else if (gameLevel == GameLevel.Easy)
					ceilingMovementSpeed = ceilingMovementSpeedAtEasyLevel;
				else if (gameLevel == GameLevel.Medium)
					ceilingMovementSpeed = ceilingMovementSpeedAtMediumLevel;
				else if (gameLevel == GameLevel.Hard)
					ceilingMovementSpeed = ceilingMovementSpeedAtHardLevel;
				else if (gameLevel == GameLevel.VeryHard)
					ceilingMovementSpeed = ceilingMovementSpeedAtVeryHardLevel;
			}
			else if (gameState == GameState.GameReady)
				ceilingMovementSpeed = 0.01f;
				
			else if (gameState == GameState.GameOver)
				ceilingMovementSpeed = 0.01f;
				
		}// if (isTestingMode == true)
	} 
	
	/// <summary>
	/// value is an increment, not a new score: SetScore(1) at 9 gives 10, which is bronze, Easy and
	/// one more token, and a new best if the best was 9.
	/// </summary>
	public void SetScore(int value)
	{
		score = score + value;
		
		if (score > highScore)
		{
			highScore = score;
			
			// The flag makes the sound and the best-score notice fire only the first time the best
			// is passed, not on every later point.
			if (!highScoreNotificationAudio)
			{
				gameControllerScript.audioManagerScript.PlayHighScoreNotification();
				highScoreNotificationAudio = true;
				
				// show high score notification on scoreBoard
				gameControllerScript.uIScript.ActivateBestScoreTextNotification();
			}
		}		
		gameControllerScript.uIScript.scoreLabel.text = score.ToString();
			
		SetMedal(score);
		SetLevel(score);
		// SetTokens gets the increment, so each point scored also adds a token.
		SetTokens(value);
	}
	
	public void SetTokens(int value)
	{
		totalTokens = totalTokens + value;
		
		PlayerPrefs.SetInt("totalTokens", totalTokens);
		
		gameControllerScript.uIScript.tokenLabel.text = totalTokens.ToString();
	}
	
	/// <summary>
	/// Score is set to the first value of the chosen level, so Hard gives 19 + 1 = 20.
	/// </summary>
	public void SetScoreForTestingMode()
	{
		if (gameLevel == GameLevel.VeryEasy)
			score = 0;
		else if (gameLevel == GameLevel.Easy)
			score = veryEasyLevelScore + 1;
		else if (gameLevel == GameLevel.Medium)
			score = easyLevelScore + 1;
		else if (gameLevel == GameLevel.Hard)
			score = mediumLevelScore + 1;
		else if (gameLevel == GameLevel.VeryHard)
			score = hardLevelScore + 1;
	}
	
	private void SetMedal(int currentScore)
	{

		// A score below 0 matches no branch and keeps the previous medal.
		if (currentScore >= 0 && currentScore <= noMedalScore)
			gameMedal = GameMedal.NoMedal;
		else if (currentScore > noMedalScore && currentScore <= bronzeLevelScore)
			gameMedal = GameMedal.Bronze;
		else if (currentScore > bronzeLevelScore && currentScore <= silverLevelScore )
			gameMedal = GameMedal.Silver;
		else if (currentScore > silverLevelScore)
			gameMedal = GameMedal.Gold;
		
		
		gameControllerScript.uIScript.SetMedal((int)gameMedal, currentScore);		
		
	}
	
	/// <summary>
	/// Level, speed and color change only while the game runs. In any other state the ceiling drops
	/// to 0.01, which happens when game over calls SetScore(0).
	/// </summary>
	private void SetLevel(int currentScore)
	{	
		if (gameState == GameState.GameRunning)
		{
			if (currentScore >= 0 && currentScore <= veryEasyLevelScore)
			{
				gameLevel = GameLevel.VeryEasy;
				gameControllerScript.cameraScript.SetColor(1);
				ceilingMovementSpeed = ceilingMovementSpeedAtVeryEasyLevel;
			}
			else if (currentScore > veryEasyLevelScore && currentScore <= easyLevelScore)
			{
				gameLevel = GameLevel.Easy;
				ceilingMovementSpeed = ceilingMovementSpeedAtEasyLevel;
				gameControllerScript.cameraScript.SetColor(2);
			}
			else if (currentScore > easyLevelScore && currentScore <= mediumLevelScore)
			{
				gameLevel = GameLevel.Medium;
				ceilingMovementSpeed = ceilingMovementSpeedAtMediumLevel;
				gameControllerScript.cameraScript.SetColor(3);
			}
			else if (currentScore > mediumLevelScore && currentScore <= hardLevelScore)
			{
				gameLevel = GameLevel.Hard;
				ceilingMovementSpeed = ceilingMovementSpeedAtHardLevel;
				gameControllerScript.cameraScript.SetColor(4);
			}
			else if (currentScore > hardLevelScore)
			{
				gameLevel = GameLevel.VeryHard;
				ceilingMovementSpeed = ceilingMovementSpeedAtVeryHardLevel;
				gameControllerScript.cameraScript.SetColor(5);
			}
		}
		else
		{
			ceilingMovementSpeed = 0.01f;
		}
			
	}
	
	public void StartGame()
	{
		gameState = GameState.GameRunning;
		
		// Score is passed as the increment, so at score 0 this only reapplies SetLevel under
		// GameRunning and sets the VeryEasy speed and color.
		if (!isTestingMode)
			SetScore(score);
	}
	
	/// <summary>
	/// PlayerScript watches the Tutorial state for the first tap, which calls StopTutorial and then
	/// StartGame.
	/// </summary>
	public void StartTutorial()
	{
		gameState = GameState.Tutorial;
		
		gameControllerScript.uIScript.ActivateTutorialPanel();
		gameControllerScript.InputTargetTweenPosition.PlayForward();
		gameControllerScript.playerScript.hand.SetActive(true);
	}
	
	public void StopTutorial()
	{
		gameControllerScript.uIScript.DeactivateTutorialPanel();	
		gameControllerScript.InputTargetTweenPosition.enabled = false;
		gameControllerScript.playerScript.hand.SetActive(false);
	}
	
	public void CallAdsEvent() 
	{	
		// The counter goes up before the check, so game overs keep counting while ads are switched
		// off by the stored flag.
		gameOverCounter++;
		
		if (PlayerPrefs.GetInt("NoAngleAdsFromMivator", 0) != 1)
		{
			// With ads allowed, they show on the 4th, 8th, 12th game over and so on.
			if(gameOverCounter % 4 == 0)
			{
				adsManagerScript.ShowStaticAds();
				
			}
		}
		
	}

	public void RewardAfterWatchedVideo()
	{
		int[] bonusCoin = {5, 10};
		// Range with int arguments excludes its upper bound, so the index is 0 or 1 and the reward
		// is 5 or 10 tokens.
		int randomIndex = Random.Range(0, bonusCoin.Length);
		
		int myBonus = bonusCoin[randomIndex];	
		
		SetTokens(myBonus);
		
		string myAlert = "Congratulations! You got " + myBonus.ToString() + " tokens!";		
		gameControllerScript.uIScript.ShowAlert(myAlert);
		
	}
	
}
