/*
 * Each test launches the game through the Launch helper, drives it with text commands (frames,
 * press, drag, release, click, hit, key, online, offline) and checks scene objects, PlayerPrefs
 * and the console text that Do returns for just those commands. A new Launch given an earlier
 * Folder reads the PlayerPrefs written there, which is how restarts are tested. Launch.Menu and
 * Launch.Running supply the usual starting states, and the assembly-wide attribute in Launch keeps
 * these tests from running in parallel over the shared statics.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

// One test a job, through the scene the start builds and the commands it delivers.
public class JobTests
{
	/// <summary>
	/// Counts non-overlapping occurrences by how much the text shrinks when they are removed: "ab"
	/// in "abab" gives (4 - 0) / 2 = 2. The part must not be empty, since its length is the
	/// divisor.
	/// </summary>
	static int Count(string text, string part) => (text.Length - text.Replace(part, "").Length) / part.Length;

	[Fact]
	public void LaunchClosesTheSplashStartsTheTutorialLaysTheWorldAndReadsSavedScores()
	{
		var first = new Launch();
		first.Do("frames 1");
		// After one frame the splash is up and mouse input is off, so early taps cannot reach the
		// menu.
		Assert.True(first.UI.splashScreen.activeSelf);
		Assert.False(UICamera.eventHandler.useMouse);
		// 200 frames is enough to get past the splash, as the following asserts show.
		first.Do("frames 200");
		Assert.False(first.UI.splashScreen.activeSelf);
		Assert.True(UICamera.eventHandler.useMouse);
		Assert.Equal(GameManager.GameState.Tutorial, first.Manager.gameState);
		Assert.Equal(4, Launch.Live<PlatformScript>().Count(p => p.transform.position.x >= 16));
		var obstacles = Launch.Live<ObstacleScript>();
		Assert.True(obstacles.Count >= 2);
		// Every obstacle is nested two levels below a ceiling, so parent.parent carries the
		// CeilingScript.
		Assert.All(obstacles, o => Assert.True(o.transform.parent.parent.GetComponent<CeilingScript>()));

		// The prefs written here go into the first launch's folder, and the second launch reads
		// them back as it would after a restart.
		PlayerPrefs.SetInt("highScore", 7);
		PlayerPrefs.SetInt("totalTokens", 12);
		var second = new Launch(first.Folder);
		second.Do("frames 200");
		Assert.True(second.UI.mainMenuPanel.activeSelf);
		Assert.False(second.UI.tutorialPanel.activeSelf);
		Assert.Equal(7, second.Manager.highScore);
		Assert.Equal("12", second.UI.tokenLabel.text);
	}

	[Fact]
	public void TheTutorialsFirstTapAndPlayStartTheGame()
	{
		var first = new Launch();
		// A single tap at one screen point, with press and release at the same spot, ends the
		// tutorial and starts the run.
		first.Do("frames 200", "press 300 100", "release 300 100");
		Assert.Equal(GameManager.GameState.GameRunning, first.Manager.gameState);
		Assert.False(first.UI.tapToPlay.activeSelf);

		var menu = Launch.Menu();
		// Play passes through GameReady first; the run only reaches GameRunning after about 20
		// more frames.
		menu.Do("click Play", "frames 20");
		Assert.False(menu.UI.mainMenuPanel.activeSelf);
		Assert.Equal(GameManager.GameState.GameReady, menu.Manager.gameState);
		menu.Do("frames 20");
		Assert.Equal(GameManager.GameState.GameRunning, menu.Manager.gameState);

		var help = Launch.Menu();
		// Help reopens the tutorial from the menu, and its tap starts the run without bringing the
		// menu back.
		help.Do("click Help", "frames 40");
		Assert.True(help.UI.tutorialPanel.activeSelf);
		Assert.False(help.UI.mainMenuPanel.activeSelf);
		help.Do("press 300 100", "release 300 100", "frames 30");
		Assert.Equal(GameManager.GameState.GameRunning, help.Manager.gameState);
		Assert.False(help.UI.mainMenuPanel.activeSelf);
	}

	[Fact]
	public void ADragBelowLeftThrowsUpAndRightWhileAFlatOrCancelledDragOrALaterTapDoesNot()
	{
		var run = Launch.Running();
		// A flat drag to the left of the ball is not thrown.
		run.Aim(-3, 0);
		Assert.Equal(Vector3.zero, run.Velocity);
		// A space key sent between the drag and the release cancels the aim.
		run.Aim(-3, -3, "key space");
		Assert.Equal(Vector3.zero, run.Velocity);
		// Dragging down and to the left throws the ball up and to the right, slingshot style.
		run.Aim(-3, -3);
		Assert.True(run.Velocity.x > 0 && run.Velocity.y > 0);
		// The landing stops the ball, and a tap with no drag length after it adds no throw.
		run.Do("hit Player PlatformUpperPart", "press 700 300", "release 700 300", "frames 1");
		Assert.Equal(Vector3.zero, run.Velocity);
	}

	[Fact]
	public void CoinsScoreAndLandingsGiveControlBack()
	{
		var run = Launch.Running();
		// The saved best is 0 in a fresh folder, so the first coin already beats it and shows the
		// best-score notice.
		string first = run.Do("hit Player Coin");
		Assert.Equal(1, run.Manager.score);
		Assert.Equal(1, run.Manager.totalTokens);
		Assert.Contains("Sound token", first);
		Assert.True(run.UI.bestScoreNotificationText.activeSelf);
		run.Aim(-3, -3);
		// A landing zeroes the velocity and hands control back, so the next aim throws again.
		run.Do("hit Player PlatformUpperPart");
		Assert.Equal(Vector3.zero, run.Velocity);
		run.Aim(-3, -3);
		Assert.NotEqual(Vector3.zero, run.Velocity);
		string second = run.Do("hit Player Coin");
		Assert.Equal(2, run.Manager.score);
		// Two coins both beat the best, but the high-score sound plays only once per run.
		Assert.Equal(1, Count(first + second, "Sound high score"));
	}

	[Fact]
	public void PlatformsCeilingsAndDeployersComeBackAheadAsTheBallGoesOn()
	{
		var run = Launch.Running();
		// At least one deployer starts out attached beneath an obstacle.
		Assert.Contains(Launch.Live<DeployerScript>(), d => d.transform.parent?.parent?.GetComponent<ObstacleScript>() != null);
		run.Do("frames 180");
		// After 180 frames some deployers have been let go (no longer kinematic) and are falling.
		var falling = Launch.Live<DeployerScript>().Where(d => !d.deployerRigidBody.isKinematic).ToList();
		Assert.NotEmpty(falling);
		Assert.All(falling, d => Assert.True(d.deployerRigidBody.velocity.y < 0));
		int pooled = run.Game.deployerSet.Count;
		// A deployer that reaches its plane goes back into the game's deployerSet pool.
		run.Do("hit Deployer PlaneForDeployer");
		Assert.Equal(pooled + 1, run.Game.deployerSet.Count);

		int platformCount = Launch.Live<PlatformScript>().Count;
		float farthestCeiling = Launch.Live<CeilingScript>().Max(c => c.transform.position.x);
		// Each pass scores, lands and waits, so the camera and ball move well ahead of the start.
		for (int i = 0; i < 6; i++) run.Do("hit Player Coin", "hit Player PlatformUpperPart", "frames 150");
		float cameraX = Camera.main.transform.position.x;
		var platforms = Launch.Live<PlatformScript>();
		// The platform count does not change: platforms are moved ahead and reused, not created.
		Assert.Equal(platformCount, platforms.Count);
		Assert.DoesNotContain(platforms, p => p.isStartingPlatform);
		// No platform is left more than 17 units behind the camera.
		Assert.All(platforms, p => Assert.True(p.transform.position.x - cameraX >= -17));
		var ceilings = Launch.Live<CeilingScript>();
		Assert.Contains(ceilings, c => c.transform.position.x > farthestCeiling);
		// Recycled ceilings still each carry an obstacle.
		Assert.All(ceilings, c => Assert.Contains(Launch.Live<ObstacleScript>(), o => o.transform.parent.parent == c.transform));
	}

	[Fact]
	public void TheBreakablePlatformCracksThreeTimesAndBreaksWhileTheGameRuns()
	{
		// The before hook forces the Hard level in testing mode, presumably so that a breakable
		// platform is laid.
		var run = Launch.Running(() => GameManager.gameLevelForTesting = (int)GameManager.GameLevel.Hard, testing: true);
		var part = Launch.Live<PlatformUpperPartScript>().First(p => p.isBreakable);
		// The ball is placed one unit above the chosen part before the landing is sent.
		run.Ball.position = part.transform.position + Vector3.up;
		string landing = run.Do("hit Player PlatformUpperPart");
		// The landing lights the first crack, and each further 125 frames lights one more, with
		// one crack sound each.
		Assert.Equal(1, part.crackArray.Count(c => c.activeSelf));
		string cracking = run.Do("frames 125");
		Assert.Equal(2, part.crackArray.Count(c => c.activeSelf));
		cracking += run.Do("frames 125");
		Assert.Equal(3, part.crackArray.Count(c => c.activeSelf));
		Assert.Equal(3, Count(landing + cracking, "Sound platform crack"));
		Assert.True(part.platformCollider.activeSelf);
		// After the third crack, another 125 frames breaks the part: its collider turns off and
		// the animator's Effect is set to 4.
		Assert.Contains("Sound platform break", run.Do("frames 125"));
		Assert.False(part.platformCollider.activeSelf);
		Assert.Equal(4, part.spriteAnimator.GetInteger("Effect"));
	}

	[Fact]
	public void WaterOrABoundaryEndsTheGameSavesAndReportsTheBestAndEveryFourthShowsAnAd()
	{
		var run = Launch.Running();
		run.Do("hit Player Coin");
		// Falling into the water ends the game; the 40 frames let the game-over panel come up.
		string water = run.Do("hit Player Plane", "frames 40");
		Assert.Equal(GameManager.GameState.GameOver, run.Manager.gameState);
		Assert.True(run.UI.gameOverPanel.activeSelf);
		Assert.Equal("1", run.UI.scoreNumberLabel.text);
		Assert.Equal("1", run.UI.highScoreNumberLabel.text);
		Assert.Equal(1, PlayerPrefs.GetInt("highScore"));
		Assert.Contains("Leaderboard: reported 1", water);
		run.Do("click Replay", "frames 40");
		string boundary = run.Do("hit Player Boundary");
		Assert.Equal(GameManager.GameState.GameOver, run.Manager.gameState);
		Assert.Contains("Sound game over", boundary);

		// Runs one replay and another water game over, returning that cycle's output.
		string GameOver() => run.Do("click Replay", "frames 40", "hit Player Plane");
		// water, boundary and this call make three game overs with no interstitial, so the fourth
		// call below is the first to show one.
		Assert.DoesNotContain("interstitial", water + boundary + GameOver());
		Assert.Contains("interstitial", GameOver());
		// Once the no-ads purchase event fires, four more game overs show no interstitial.
		StoreEvents.OnItemPurchased(IstoreImplementation.NoMore_Ads, "");
		Assert.DoesNotContain("interstitial", string.Concat(Enumerable.Range(0, 4).Select(i => GameOver())));
	}

	[Fact]
	public void ReplayRunsAtOnceFromTheMinimumDistanceAndHomeReturnsToTheMenuWithTheKeptData()
	{
		var run = Launch.Running();
		var data = GameObject.FindGameObjectWithTag("GameData");
		var ads = run.Manager.adsManagerScript;
		// Replay goes straight to a running game, with no menu or splash in between.
		run.Do("hit Player Plane", "click Replay", "frames 40");
		Assert.Equal(GameManager.GameState.GameRunning, run.Manager.gameState);
		Assert.False(run.UI.splashScreen.activeSelf);
		// The first laid platform sits at x 7, the smallest gap that RuleTests finds.
		Assert.Equal(7, Launch.Live<PlatformScript>().Where(p => !p.isStartingPlatform).Min(p => p.transform.position.x));
		// Both objects are the same instances as before the replay, so they are kept across it
		// rather than rebuilt.
		Assert.True(GameObject.FindGameObjectWithTag("GameData") == data);
		Assert.True(run.Manager.adsManagerScript == ads);
		Assert.Contains("Leaderboard: reported", run.Do("hit Player Plane"));
		// Home returns to the main menu in the GameReady state.
		run.Do("click Home", "frames 40");
		Assert.Equal(GameManager.GameState.GameReady, run.Manager.gameState);
		Assert.True(run.UI.mainMenuPanel.activeSelf);
	}

	[Fact]
	public void TheSoundToggleMutesBothSourcesAcrossARestart()
	{
		var menu = Launch.Menu();
		// One Sound click sets both the effects source and the background source to zero volume.
		menu.Do("click Sound");
		var audio = Object.FindObjectOfType<AudioManagerScript>();
		Assert.Equal(0, audio.GetComponent<AudioSource>().volume);
		Assert.Equal(0, audio.backgroundAudio.volume);
		// The relaunch reuses the folder, so the saved mute keeps the background silent and shows
		// the mute sign.
		var again = new Launch(menu.Folder);
		again.Do("frames 200");
		audio = Object.FindObjectOfType<AudioManagerScript>();
		Assert.Equal(0, audio.backgroundAudio.volume);
		Assert.True(again.UI.muteSign.activeSelf);
		again.Do("click Sound");
		// The second click restores the effects to 1 and the background to 0.9.
		Assert.Equal(1, audio.GetComponent<AudioSource>().volume);
		Assert.Equal(0.9f, audio.backgroundAudio.volume);
	}

	[Fact]
	public void CharactersAreChosenOrBoughtWithTokens()
	{
		// The before hook sets 55 saved tokens before the game reads them.
		var menu = Launch.Menu(() => PlayerPrefs.SetInt("totalTokens", 55));
		// Picking Item2 plays one scroll sound, closes the player menu and saves 2 as the last
		// character.
		string chosen = menu.Do("click Players", "frames 30", "click Item2", "frames 2");
		Assert.Equal(1, Count(chosen, "Sound scroll"));
		Assert.False(menu.UI.isActivatedPlayerMenu);
		Assert.Equal(2, PlayerPrefs.GetInt("lastCharacterSelected"));
		Assert.Equal("Character2", menu.Game.playerSelectionControllerScript.playerBall.sprite.name);
		// Buying Item5 costs 50 of the 55 tokens, leaving 5, saves the unlock and plays the unlock
		// sound instead of the scroll.
		string bought = menu.Do("click Item5", "frames 2");
		Assert.DoesNotContain("Sound scroll", bought);
		Assert.Equal(5, menu.Manager.totalTokens);
		Assert.Equal(1, PlayerPrefs.GetInt("unlockCharacter5"));
		Assert.Equal("UNLOCKED", menu.UI.alertNotification.text);
		Assert.Contains("Sound player unlock", bought);
		// Item6 cannot be afforded with 5 tokens, so nothing is spent or saved.
		menu.Do("click Item6");
		Assert.Equal("NOT ENOUGH COINS", menu.UI.alertNotification.text);
		Assert.Equal(5, menu.Manager.totalTokens);
		Assert.Equal(0, PlayerPrefs.GetInt("unlockCharacter6"));

		// After a game over, opening the player menu and picking a character starts a new run at
		// score 0 with that character.
		menu.Do("click Play", "frames 40", "hit Player Plane", "frames 100", "click Players", "frames 30");
		Assert.True(menu.UI.isActivatedPlayerMenu);
		menu.Do("click Item5", "frames 100");
		Assert.Equal(GameManager.GameState.GameRunning, menu.Manager.gameState);
		Assert.Equal(0, menu.Manager.score);
		Assert.Equal("Character5", menu.Game.playerSelectionControllerScript.playerBall.sprite.name);
		Assert.Equal(5, PlayerPrefs.GetInt("lastCharacterSelected"));
	}

	[Fact]
	public void StorePurchasesAnswerUnpaidUntilThePurchaseCompletes()
	{
		var menu = Launch.Menu();
		// NoAds and UnlockAll each print "not paid" until a purchase event arrives, so nothing is
		// unlocked yet.
		string unpaid = menu.Do("click NoAds", "click Players", "frames 30", "click UnlockAll");
		Assert.Equal(2, Count(unpaid, "not paid"));
		Assert.Equal(0, PlayerPrefs.GetInt("unlockAllCharacters"));
		Assert.True(menu.UI.noAdsButton.activeSelf);
		// The All_Characters purchase unlocks ids 1 to 15 and also hides the no-ads button.
		StoreEvents.OnItemPurchased(IstoreImplementation.All_Characters, "");
		Assert.All(Enumerable.Range(1, 15), id => Assert.Equal(1, PlayerPrefs.GetInt("unlockCharacter" + id)));
		Assert.False(menu.UI.unlockAllPanel.activeSelf);
		Assert.False(menu.UI.noAdsButton.activeSelf);

		var other = Launch.Menu();
		// NoMore_Ads on its own hides the no-ads button but unlocks no characters.
		StoreEvents.OnItemPurchased(IstoreImplementation.NoMore_Ads, "");
		Assert.False(other.UI.noAdsButton.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("unlockAllCharacters"));
	}

	[Fact]
	public void TheRewardedVideoGivesTokensAndGivesTheSoundBack()
	{
		var run = Launch.Running();
		run.Do("hit Player Plane", "frames 40");
		Assert.True(run.UI.showAdsButtonTweenPosition.gameObject.activeSelf);
		int tokens = run.Manager.totalTokens;
		// The rewarded video adds either 5 or 10 tokens, reports the amount and restores both
		// volumes.
		Assert.Contains("rewarded video shown", run.Do("click VideoAds"));
		int bonus = run.Manager.totalTokens - tokens;
		Assert.Contains(bonus, new[] { 5, 10 });
		Assert.Equal("Congratulations! You got " + bonus + " tokens!", run.UI.alertNotification.text);
		var audio = Object.FindObjectOfType<AudioManagerScript>();
		Assert.Equal(1, audio.GetComponent<AudioSource>().volume);
		Assert.Equal(0.9f, audio.backgroundAudio.volume);
	}

	[Fact]
	public void LeaderboardRateMoreGamesAndShareReachTheirServicesOnlyOnline()
	{
		var menu = Launch.Menu();
		// Online, Leaderboard reports to its service while Rate and MoreGames each open a URL,
		// which gives two.
		string online = menu.Do("click Leaderboard", "click Rate", "click MoreGames");
		Assert.Contains("Leaderboard: ", online);
		Assert.Equal(2, Count(online, "OpenURL"));
		// Offline, none of the three reach their service and an alert is shown instead.
		string offline = menu.Do("offline", "click Leaderboard", "click Rate", "click MoreGames");
		Assert.DoesNotContain("OpenURL", offline);
		Assert.DoesNotContain("Leaderboard: ", offline);
		Assert.Equal("NO INTERNET CONNECTION", menu.UI.alertNotification.text);

		menu.Do("click ShareFacebook");
		// While a Facebook share runs, holdAndView covers the screen and clicks are refused until
		// the post finishes.
		menu.Do("online", "click Play", "frames 40", "hit Player Plane", "frames 40", "click ShareFacebook");
		Assert.True(menu.UI.holdAndView.activeSelf);
		Assert.Contains("refused: input is off", menu.Do("click Replay"));
		Assert.Contains("Facebook: posted", menu.Do("frames 200"));
		Assert.Equal("SHARE SUCCESSFUL", menu.UI.alertNotification.text);
		Assert.False(menu.UI.holdAndView.activeSelf);
		Assert.True(UICamera.eventHandler.useMouse);

		// The Twitter share keeps holdAndView up past sign-in, and it only clears after a further
		// 1600 frames.
		Assert.Contains("Twitter: signed in", menu.Do("click ShareTwitter", "frames 200"));
		Assert.True(menu.UI.holdAndView.activeSelf);
		menu.Do("frames 1600");
		Assert.False(menu.UI.holdAndView.activeSelf);
		Assert.True(UICamera.eventHandler.useMouse);
	}

	[Fact]
	public void TheBackKeyGoesHomeClosesThePlayerMenuAndQuits()
	{
		var run = Launch.Running();
		// Escape from the game-over screen goes back to the main menu.
		run.Do("hit Player Plane", "frames 40", "key escape", "frames 40");
		Assert.Equal(GameManager.GameState.GameReady, run.Manager.gameState);
		Assert.True(run.UI.mainMenuPanel.activeSelf);
		// Escape with the player menu open only closes that menu; the engine keeps running.
		run.Do("click Players", "frames 30", "key escape");
		Assert.False(run.UI.isActivatedPlayerMenu);
		Assert.True(Engine.running);
		// Escape from the bare menu quits, and Engine.running turns false.
		Assert.Contains("Application Quit", run.Do("frames 30", "key escape"));
		Assert.False(Engine.running);
	}

	[Fact]
	public void TestingModeCyclesTheLevelsAndStartsTheNextRunAtThatLevel()
	{
		var run = Launch.Running(testing: true);
		// In testing mode the Tokens button leaves 50 tokens in a fresh folder.
		run.Do("click Tokens");
		Assert.Equal(50, run.Manager.totalTokens);
		run.Do("hit Player Plane", "frames 40");
		// Five clicks go Easy, Medium, Hard, Very Hard, then wrap to Very Easy.
		var texts = Enumerable.Range(0, 5).Select(i => { run.Do("click TestingLevel"); return run.UI.gameLevelText.text; }).ToArray();
		Assert.Equal(new[] { "Easy Level", "Medium Level", "Hard Level", "Very Hard Level", "Very Easy Level" }, texts);
		// Two more clicks move from Very Easy to Medium, and Replay then starts at that level with
		// score 10 and Medium ceiling speed.
		run.Do("click TestingLevel", "click TestingLevel", "click Replay", "frames 40");
		Assert.Equal(GameManager.GameState.GameRunning, run.Manager.gameState);
		Assert.Equal(GameManager.GameLevel.Medium, run.Manager.gameLevel);
		Assert.Equal(10, run.Manager.score);
		Assert.Equal(run.Manager.ceilingMovementSpeedAtMediumLevel, run.Manager.ceilingMovementSpeed);
		string at = run.At(-3, -3);
		run.Do("press " + at, "drag " + at);
		Assert.Equal(run.Game.arrowScript.numberOfDotsInMediumLevel, run.Game.arrowScript.arrowDotsMeshRenderArray.Count(d => d.gameObject.activeSelf));
	}
}
