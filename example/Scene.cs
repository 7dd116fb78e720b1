// The scene that Unity would load from the game's scene file: the objects, components, tags and
// inspector links that the scripts in src/ look up or read. No art: sprites, textures and clips are
// named, blank placeholders.
using System.Linq;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Read only inside Build, so it has to be set before the level is built.
	/// </summary>
	public static bool testingMode;

	public static void Build()
	{
		// The GameController is made first, so its script wakes and starts before the others.
		var controller = Make("GameController", null, tag: "GameController");
		// Created before any other object, so the controller's links to its manager and player
		// selection exist when the rest of the scene is wired to them.
		var game = controller.AddComponent<GameControllerScript>();
		var manager = controller.AddComponent<GameManager>();
		var players = controller.AddComponent<PlayerSelectionController>();
		game.gameManager = manager;
		game.playerSelectionControllerScript = players;
		manager.isTestingMode = testingMode;
		BuildWorld(game);
		BuildPlayer(game, players);
		var cameraObject = BuildCamera(manager);
		BuildAudio();
		manager.gameData = GameDataPrefab();
		// The ceiling speeds rise by 0.01 per level, from 0.02 at very easy to 0.06 at very hard.
		manager.cameraMovementSpeed = 0.2f;
		manager.ceilingMovementSpeedAtVeryEasyLevel = 0.02f;
		manager.ceilingMovementSpeedAtEasyLevel = 0.03f;
		manager.ceilingMovementSpeedAtMediumLevel = 0.04f;
		manager.ceilingMovementSpeedAtHardLevel = 0.05f;
		manager.ceilingMovementSpeedAtVeryHardLevel = 0.06f;
		manager.splashImage = new[] { new Texture("splash wide"), new Texture("splash 3:2"), new Texture("splash 4:3") };
		BuildUI(game, manager, players);
		// The viewport corners are children of the main camera, at local (-6, 5, 10) and (6, -5,
		// 10): a box 12 wide and 10 high, 10 units in front of the camera.
		var viewport = Make("ViewportCamera", null);
		viewport.AddComponent<Camera>();
		var corners = viewport.AddComponent<UIViewport>();
		corners.topLeft = Make("ViewportTopLeft", cameraObject, -6, 5, 10).transform;
		corners.bottomRight = Make("ViewportBottomRight", cameraObject, 6, -5, 10).transform;
	}

	static void BuildWorld(GameControllerScript game)
	{
		// Ceilings start at y 9. The obstacle pool and the reference objects sit at y -30, far
		// below the play area.
		game.parentPlatform = Make("Platforms", null);
		game.parentCeiling = Make("Ceilings", null, 0, 9);
		game.parentObstacleSet = Make("ObstaclePool", null, 0, -30);
		var references = Make("References", null, 0, -30);
		// Seven obstacle references get ids 1 to 7, and obstacleSetArray gets one empty set per
		// reference, so both arrays have seven entries.
		game.obstacleReferenceArray = Enumerable.Range(1, 7).Select(id => Obstacle(references, id)).ToArray();
		game.obstacleSetArray = game.obstacleReferenceArray.Select(o => new GameControllerScript.ObstaclesSet()).ToArray();
		// Each obstacle type is pooled 8 times, and each of the four platform types 5 times.
		game.numberOfEachTypeOfObstacle = 8;
		game.platformReferenceArray = Enumerable.Range(1, 4).Select(id => Platform(references, id)).ToArray();
		game.platformSetArray = game.platformReferenceArray.Select(p => new GameControllerScript.ObstaclesSet()).ToArray();
		game.numberOfEachTypeOfPlatform = 5;
		// The starting platform is a type-1 platform under Platforms, flagged as the start, with
		// its coin hidden.
		var start = Platform(game.parentPlatform, 1);
		start.GetComponent<PlatformScript>().isStartingPlatform = true;
		start.GetComponent<PlatformScript>().coinOnPlatform.SetActive(false);

		// The deployer is a kinematic body of mass 0.05 with a 0.5 by 0.5 box. It lives under
		// References, and the controller is told to use 40 of them.
		var deployer = Make("Deployer", references, tag: "Deployer");
		var body = deployer.AddComponent<Rigidbody>();
		body.mass = 0.05f;
		body.isKinematic = true;
		Box(deployer, 0.5f, 0.5f);
		deployer.AddComponent<DeployerScript>().deployerRigidBody = body;
		game.deployer = deployer;
		game.numberOfDeployer = 40;

		// Each call builds a separate ceiling and passes it through Engine.Prefab.
		game.ceilingsArray = new[] { Ceiling(), Ceiling(), Ceiling() };
		// Each level gets two patterns of five numbers, one per obstacle place on a ceiling
		// (Place0 to Place4). The nonzero values 1 to 7 match the obstacle ids.
		game.obstaclePatternForVeryEasyLevel = Patterns(new[] { 0, 0, 1, 0, 0 }, new[] { 0, 2, 0, 0, 0 });
		game.obstaclePatternForEasyLevel = Patterns(new[] { 0, 3, 0, 4, 0 }, new[] { 1, 0, 0, 5, 0 });
		game.obstaclePatternForMediumLevel = Patterns(new[] { 2, 0, 6, 0, 3 }, new[] { 0, 7, 1, 0, 4 });
		game.obstaclePatternForHardLevel = Patterns(new[] { 1, 2, 0, 5, 6 }, new[] { 3, 0, 4, 7, 0 });
		game.obstaclePatternForVeryHardLevel = Patterns(new[] { 5, 6, 0, 1, 2 }, new[] { 7, 3, 0, 4, 5 });

		// In front of the play area, so that every aiming ray meets it first.
		Box(Make("InputWall", null, 0, 0, -5, "InputWall"), 100000, 1000);
		// The water at y -6 carries PlaneScript and the tag Plane. The floor for deployers lies
		// one unit lower, at y -7.
		var water = Make("Water", null, 0, -6, tag: "Plane");
		Box(water, 100000, 1);
		water.AddComponent<PlaneScript>();
		Box(Make("Floor", null, 0, -7, tag: "PlaneForDeployer"), 100000, 1);
	}

	static GameControllerScript.SetType[] Patterns(params int[][] rows) =>
		rows.Select(r => new GameControllerScript.SetType { set = r }).ToArray();

	static GameObject Obstacle(GameObject parent, int id)
	{
		// Each obstacle is a 1 by 2 box with an end point 2 units to its right and two deployer
		// points at y -1.5, at x 0 and x 1.5.
		var obstacle = Make("Obstacle" + id, parent, tag: "Obstacle");
		Box(obstacle, 1, 2);
		var script = obstacle.AddComponent<ObstacleScript>();
		script.id = id;
		script.endPoint = Make("EndPoint", obstacle, 2, 0);
		script.deployerPoint = new[] { Make("DeployerStart", obstacle, 0, -1.5f), Make("DeployerEnd", obstacle, 1.5f, -1.5f) };
		// Only the even ids 2, 4 and 6 get a rotating blade, with speeds set for the three easiest
		// levels only.
		if (id % 2 == 0)
		{
			var blade = Make("Blade", obstacle).AddComponent<RotationScript>();
			blade.rotationSpeedInVeryEasyLevel = 1;
			blade.rotationSpeedInEasyLevel = 2;
			blade.rotationSpeedInMediumLevel = 3;
		}
		return obstacle;
	}

	// Type 3 is the long platform; type 4 breaks.
	static GameObject Platform(GameObject parent, int id)
	{
		// Widths by id: 1→3, 2→4, 3→8, 4→3. An id outside 1 to 4 throws IndexOutOfRangeException.
		float width = new[] { 3f, 4f, 8f, 3f }[id - 1];
		var platform = Make("Platform" + id, parent);
		var script = platform.AddComponent<PlatformScript>();
		var upper = Make("UpperPart", platform, tag: "PlatformUpperPart");
		Box(upper, width, 0.5f);
		var part = upper.AddComponent<PlatformUpperPartScript>();
		part.platformId = id;
		// Only type 4 is breakable. Its three crack objects exist on every type.
		part.isBreakable = id == 4;
		part.platformCollider = upper;
		part.spriteAnimator = Make("Sprite", upper).AddComponent<Animator>();
		part.crackArray = new[] { Make("Crack1", upper), Make("Crack2", upper), Make("Crack3", upper) };
		// The lower part is 4 high, centred at y -2.25, so it spans -4.25 to -0.25. That meets the
		// 0.5-high upper part, which spans -0.25 to 0.25.
		Box(Make("LowerPart", platform, 0, -2.25f, tag: "PlatformLowerPart"), width, 4);
		// The coin floats 1.5 above the platform in a 1 by 1 trigger box, so it reports trigger
		// contacts.
		var coin = Make("Coin", platform, 0, 1.5f, tag: "Coin");
		Box(coin, 1, 1, true);
		coin.AddComponent<CoinScript>().spriteCoin = Make("CoinSprite", coin);
		script.platformUpperPartScript = part;
		script.coinOnPlatform = coin;
		script.platformSizeObject = Make("Size", platform);
		return platform;
	}

	static GameObject Ceiling()
	{
		var ceiling = Make("Ceiling", null);
		var script = ceiling.AddComponent<CeilingScript>();
		// The roof is 20 wide and centred at x 10, so it spans x 0 to 20. The end point at x 20
		// marks its right end.
		Box(Make("Roof", ceiling, 10, 0, tag: "Ceiling"), 20, 1);
		script.ceilingEndPoint = Make("EndPoint", ceiling, 20, 0);
		script.ceilingEndPoint.AddComponent<CeilingEndPointScript>().thisCeiling = ceiling;
		// Obstacle places sit at x 2, 6, 10, 14 and 18, each 1.5 below the ceiling.
		script.obstaclePlace = Enumerable.Range(0, 5).Select(i => Make("Place" + i, ceiling, 2 + 4 * i, -1.5f).transform).ToArray();
		return Engine.Prefab(ceiling);
	}

	static void BuildPlayer(GameControllerScript game, PlayerSelectionController players)
	{
		// The player is a 1-high box at y 0.75, so its bottom is at 0.25: exactly the top of the
		// starting platform's 0.5-high upper part centred at y 0.
		var player = Make("Player", null, 0, 0.75f, tag: "Player");
		player.AddComponent<Rigidbody>();
		Box(player, 1, 1);
		var script = player.AddComponent<PlayerScript>();
		script.step = 600;
		script.torqueSpeed = 10;
		// One Material instance is shared by the player script, the arrow script and every dot
		// renderer, so a colour change on it shows on all of them.
		var dotColour = new Material("arrow dot");
		script.playerArrowDotColor = dotColour;
		script.canThrowColor = new Color(1, 1, 1);
		script.animationColor = new Color(1, 0.9f, 0.2f);
		script.canNotThrowColor = new Color(1, 0.3f, 0.3f);
		var arrow = Make("Arrow", player);
		var arrowScript = arrow.AddComponent<ArrowScript>();
		arrowScript.playerArrowDotColor = dotColour;
		arrowScript.arrowLineAnimationColor = new Material("arrow animation");
		arrowScript.animationSpeed = 0.1f;
		arrowScript.numberOfDotsInMediumLevel = 8;
		arrowScript.numberOfDotsInHardLevel = 6;
		arrowScript.numberOfDotsInVeryHardLevel = 4;
		// Ten dots are made, spaced 0.8 along z (0.8 to 8.0). The per-level counts of 8, 6 and 4
		// never exceed them.
		arrowScript.arrowDotsMeshRenderArray = Enumerable.Range(1, 10).Select(i =>
		{
			var dot = Make("Dot" + i, arrow, 0, 0, 0.8f * i);
			var dotScript = dot.AddComponent<ArrowDotScript>();
			dotScript.dotId = i;
			dotScript.arrowDotSizeForIpad = Vector3.one * 0.3f;
			dotScript.arrowDotSizeForIphone = Vector3.one * 0.25f;
			var renderer = dot.AddComponent<MeshRenderer>();
			renderer.material = dotColour;
			return renderer;
		}).ToArray();
		// The arrow starts hidden. Show reports it as shown only once a script activates it.
		arrow.SetActive(false);
		script.arrow = arrow;
		game.arrowScript = arrowScript;
		script.hand = Make("Hand", player);
		players.playerBall = Make("Ball", player).AddComponent<SpriteRenderer>();
		// The tutorial target tween is built stopped. When played, it moves the target from (-2,
		// -1.5) to (-3.5, -3) over 1.5 s.
		script.inputTarget = Make("InputTarget", null, -2, -1.5f);
		var tutorial = Tween<TweenPosition>(script.inputTarget, 1.5f, false);
		tutorial.from = new Vector3(-2, -1.5f, 0);
		tutorial.to = new Vector3(-3.5f, -3, 0);
		game.InputTargetTweenPosition = tutorial;

		var targets = Make("Targets", null, tag: "Targets");
		// The x scale of 7/45 places CameraPoint, at local x 45, at world x 7, the main camera's
		// starting x.
		targets.transform.localScale = new Vector3(7f / 45, 1, 1);
		Make("CameraPoint", targets, 45, 0, tag: "CameraPoint");
	}

	static GameObject BuildCamera(GameManager manager)
	{
		// Camera at (7, 3, -10) with orthographic size 7.
		var cameraObject = Make("MainCamera", null, 7, 3, -10, "MainCamera");
		cameraObject.AddComponent<Camera>().orthographicSize = 7;
		var colours = cameraObject.AddComponent<CameraScript>();
		colours.color1 = new Color(0.55f, 0.8f, 0.95f);
		colours.color2 = new Color(0.5f, 0.85f, 0.6f);
		colours.color3 = new Color(0.95f, 0.8f, 0.45f);
		colours.color4 = new Color(0.95f, 0.55f, 0.4f);
		colours.color5 = new Color(0.6f, 0.45f, 0.8f);
		manager.boundaryLeft = Boundary(cameraObject, "BoundaryLeft");
		manager.boundaryRight = Boundary(cameraObject, "BoundaryRight");
		return cameraObject;
	}

	static GameObject Boundary(GameObject cameraObject, string name)
	{
		// Both boundaries sit at local z 10 under the camera, which is world z 0, the play area's
		// depth. Each is a 1 by 40 trigger box.
		var boundary = Make(name, cameraObject, 0, 0, 10, "Boundary");
		Box(boundary, 1, 40, true);
		boundary.AddComponent<BoundaryScript>();
		return boundary;
	}

	static void BuildAudio()
	{
		// The AudioManager has two AudioSources: its own, whose volume Show reads for mute, and
		// the child one that plays the background music.
		var audio = Make("AudioManager", null, tag: "AudioManager");
		audio.AddComponent<AudioSource>();
		var background = Make("BackgroundMusic", audio).AddComponent<AudioSource>();
		background.clip = new AudioClip("background music");
		var script = audio.AddComponent<AudioManagerScript>();
		script.backgroundAudio = background;
		// Clip positions follow this list, from 0 (ball bounce) to 10 (scroll).
		script.audioClip = new[] { "ball bounce", "ball release", "water", "game over", "high score", "platform crack",
			"platform break", "token", "button click", "player unlock", "scroll" }.Select(n => new AudioClip(n)).ToArray();
	}

	static GameObject GameDataPrefab()
	{
		var data = Make("GameData", null, tag: "GameData");
		data.AddComponent<GameData>();
		var ads = Make("AdsManager", data, tag: "AdsManager").AddComponent<AdsManagerScript>();
		// Video caching resets after 30 seconds.
		ads.heyzapId = "publisher-id";
		ads.resetVideoCachingAfterInSeconds = 30;
		Make("SocialShareManager", data, tag: "SocialShareManager").AddComponent<SocialShareManagerScript>();
		Make("GameCenter", data, tag: "GameCenter").AddComponent<GameCenter>();
		Make("InappHandler", data).AddComponent<InappHandler>();
		// The GameData object and its tagged manager children are built as one object and then
		// passed through Engine.Prefab.
		return Engine.Prefab(data);
	}

	static void BuildUI(GameControllerScript game, GameManager manager, PlayerSelectionController players)
	{
		var root = Make("UIRoot", null, tag: "UIRoot");
		var ui = root.AddComponent<UIScript>();
		// UICamera.eventHandler finds this component, and Host.Click refuses taps while its
		// useMouse is off.
		Make("UICamera", root).AddComponent<UICamera>();

		var common = ui.commonPanel = Make("Common", root);
		ui.scoreLabel = Label(common, "Score");
		ui.tokenContainer = Make("TokenBoard", common);
		// The token board tween starts stopped, from (0, 1, 0) to the default zero vector.
		ui.tokenBoardTweenPosition = Tween<TweenPosition>(ui.tokenContainer, 0.3f, false);
		ui.tokenBoardTweenPosition.from = new Vector3(0, 1, 0);
		ui.tokenLabel = Label(ui.tokenContainer, "TokenCount");
		ui.bestScoreNotificationText = Make("BestScore", common);
		ui.debugLabel = Label(common, "Debug");
		ui.alertNotification = Label(common, "Alert");
		// The alert label gets two stopped tweens, alpha from 0 and position to (0, 1, 0). Neither
		// is stored in a UIScript field.
		Tween<TweenAlpha>(ui.alertNotification.gameObject, 0.3f, false).from = 0;
		Tween<TweenPosition>(ui.alertNotification.gameObject, 0.3f, false).to = new Vector3(0, 1, 0);
		ui.holdAndView = Make("HoldAndView", common);
		ui.priceMenu = Make("PriceMenu", common);
		var sound = Button(common, "Sound", ui.ButtonSound);
		ui.muteSign = Make("MuteSign", sound);
		ui.unMuteSign = Make("UnMuteSign", sound);
		ui.buttonForTestingMode = Make("TestingMode", common);
		// In the testing panel, the Tokens button runs DeleteAllDatatAndQuitGame.
		Button(ui.buttonForTestingMode, "Tokens", ui.DeleteAllDatatAndQuitGame);
		ui.gameLevelText = Label(Button(ui.buttonForTestingMode, "TestingLevel", ui.ButtonSetLevelForTestingMode), "LevelText");
		// The level text inside the TestingLevel button gets a 1 s alpha tween from 0 that calls
		// ResetAlphaForTestingButton when it finishes.
		ui.alphaButtonForTestingMode = Tween<TweenAlpha>(ui.gameLevelText.gameObject, 1, false, ui.ResetAlphaForTestingButton);
		ui.alphaButtonForTestingMode.from = 0;
		ui.splashScreen = Make("Splash", common);
		// The splash starts inactive. Its texture is handed to the manager, and its tween fades
		// alpha to 0 over 1 s, then calls CloseSplashScreen.
		ui.splashScreen.SetActive(false);
		manager.splashScreenTexture = ui.splashScreen.AddComponent<UITexture>();
		ui.splashScreenTweenAlpha = Tween<TweenAlpha>(ui.splashScreen, 1, false, ui.CloseSplashScreen);
		ui.splashScreenTweenAlpha.to = 0;
		ui.fadeOut = Make("FadeOut", root).AddComponent<UITexture>();
		// Both fades are enabled from the start. Fade-out goes from alpha 1 to 0 and then calls
		// ActionAfterFadeOut; fade-in goes from 0 to 1 and then calls RestartGame.
		Tween<TweenAlpha>(ui.fadeOut.gameObject, 0.5f, true, ui.ActionAfterFadeOut).to = 0;
		ui.fadeIn = Make("FadeIn", root).AddComponent<UITexture>();
		Tween<TweenAlpha>(ui.fadeIn.gameObject, 0.5f, true, ui.RestartGame).from = 0;

		var menu = ui.mainMenuPanel = Make("MainMenu", root);
		// Play runs ButtonPlay first, then DeactiveMainMenuPanel.
		var play = Button(menu, "Play", ui.ButtonPlay, ui.DeactiveMainMenuPanel);
		ui.playButton = play.GetComponent<UIButton>();
		ui.playButtonTweenRotation = Tween<TweenRotation>(play, 1, true);
		Button(menu, "Help", ui.ButtonHelp, ui.DeactiveMainMenuPanel);
		Button(menu, "Players", ui.ButtonActivatePlayerMenu);
		Button(menu, "Rate", ui.ButtonRating);
		Button(menu, "Leaderboard", ui.ButtonLeaderBoard);
		ui.buttonMoreGamesTweenPosition = Tween<TweenPosition>(Button(menu, "MoreGames", ui.ButtonMoreGames), 0.3f, false);
		ui.noAdsButton = Button(menu, "NoAds", ui.ButtonNoAds);

		var over = ui.gameOverPanel = Make("GameOver", root);
		// The game-over panel slides in from (0, 5, 0) over 0.5 s, then ActiveShowVideoAdsButton
		// runs.
		Tween<TweenPosition>(over, 0.5f, true, ui.ActiveShowVideoAdsButton).from = new Vector3(0, 5, 0);
		ui.scoreNumberLabel = Label(over, "FinalScore");
		ui.highScoreNumberLabel = Label(over, "FinalBest");
		// Medal index 0 is NoMedal, then Bronze, Silver, Gold.
		ui.medalArray = new[] { "NoMedal", "Bronze", "Silver", "Gold" }.Select(n => Make(n, over)).ToArray();
		ui.messageForMedal = Label(over, "MedalMessage");
		// Both share buttons take the screenshot before sharing.
		ui.shareTextTweenRotation = Tween<TweenRotation>(Button(over, "ShareFacebook", ui.TakeScreenshot, ui.ButtonShareOnFacebook), 1, true);
		Button(over, "ShareTwitter", ui.TakeScreenshot, ui.ButtonShareOnTwitter);
		Button(over, "Home", ui.ButtonHome);
		Button(over, "Players", ui.ButtonActivatePlayerMenu);
		ui.restartButtonTweenRotation = Tween<TweenRotation>(Button(over, "Replay", ui.ButtonReplay), 1, true);
		ui.showAdsButtonTweenPosition = Tween<TweenPosition>(Button(over, "VideoAds", ui.ButtonShowVideoAds), 0.3f, false);

		ui.tutorialPanel = Make("Tutorial", root);
		Make("TutorialArrow", ui.tutorialPanel).AddComponent<TutorialArrow>();
		ui.tapToPlay = Make("TapToPlay", ui.tutorialPanel);
		ui.homeButtonTweenPosition = Tween<TweenPosition>(Button(ui.tutorialPanel, "HomeOnTutorial", ui.ButtonHomeOnTutorial), 0.3f, true);

		var select = ui.selectPlayerPanel = Make("SelectPlayer", root);
		// The player menu tween is stopped, sliding from (0, -10, 0), and calls
		// ActionAfterPlayerMenuTween when it finishes.
		ui.selectPlayerTweenPosition = Tween<TweenPosition>(select, 0.3f, false, ui.ActionAfterPlayerMenuTween);
		ui.selectPlayerTweenPosition.from = new Vector3(0, -10, 0);
		ui.unlockAllPanel = Make("UnlockAllPanel", select);
		ui.buttonUnlockAllTweenPostion = Tween<TweenPosition>(Button(ui.unlockAllPanel, "UnlockAll", ui.ButtonUnlockAllCharaters), 0.3f, false);
		var grid = Make("Grid", select, tag: "UIGrid");
		var centre = grid.AddComponent<UICenterOnChild>();
		// Items 1 to 15 sit 0.6 apart from x 0, and price is 10 times the id: item 15 is at x 8.4
		// and costs 150.
		players.characters = new Sprite[15];
		for (int id = 1; id <= 15; id++)
		{
			players.characters[id - 1] = new Sprite("Character" + id);
			var itemObject = Make("Item" + id, grid, (id - 1) * 0.6f, 0);
			var item = itemObject.AddComponent<Item>();
			item.id = id;
			item.price = 10 * id;
			item.lockedSprite = Make("Locked", itemObject).AddComponent<UISprite>();
			item.unlockedSprite = Make("Unlocked", itemObject).AddComponent<UISprite>();
			item.priceMenu = Make("Price", itemObject);
			item.priceLabel = Label(item.priceMenu, "PriceLabel");
			// A tap on a centring grid centres the item first.
			var button = itemObject.AddComponent<UIButton>();
			// Centring is added before selection, so a tap moves the grid to centre the item
			// before SelectPlayer runs.
			button.onClick.Add(new EventDelegate(() => centre.CenterOn(itemObject.transform)));
			button.onClick.Add(new EventDelegate(item.SelectPlayer));
		}
	}

	/// <summary>
	/// The tag is set only when one is given. Position is local to the parent, and a null parent
	/// makes the object a root, so its position is then the world position.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0, string tag = null)
	{
		var g = new GameObject(name);
		if (tag != null) g.tag = tag;
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static void Box(GameObject g, float width, float height, bool trigger = false)
	{
		var box = g.AddComponent<Collider>();
		// The box is width by height with a depth of 1, centred on the object.
		box.size = new Vector3(width, height, 1);
		box.isTrigger = trigger;
	}

	static UILabel Label(GameObject parent, string name) => Make(name, parent).AddComponent<UILabel>();

	// A button whose taps call the handlers, as NGUI's onClick does.
	static GameObject Button(GameObject parent, string name, params EventDelegate.Callback[] onClick)
	{
		var g = Make(name, parent);
		var button = g.AddComponent<UIButton>();
		foreach (var call in onClick) button.onClick.Add(new EventDelegate(call));
		return g;
	}

	static T Tween<T>(GameObject g, float duration, bool playing, params EventDelegate.Callback[] onFinished) where T : UITweener, new()
	{
		var tween = g.AddComponent<T>();
		tween.duration = duration;
		// A tween built with playing false stays disabled until a script enables or plays it.
		tween.enabled = playing;
		foreach (var call in onFinished) tween.onFinished.Add(new EventDelegate(call));
		return tween;
	}
}
