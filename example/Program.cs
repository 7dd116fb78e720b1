// The game's start, doing the engine host's part: it loads the scene (Scene.cs) as level 0 and runs
// frames of 1/60 s from commands typed on standard input, delivering taps, mouse input and the
// physics contacts that the engine would report.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Options are read in one pass; any unrecognised argument, or an option missing its value,
	/// prints the usage line and returns before anything is launched.
	/// </summary>
	public static void Main(string[] args)
	{
		// Setting the invariant culture makes parsing and printing without an explicit culture
		// (int.Parse, the Time.time format) use '.' as the decimal point whatever the machine's
		// locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		string data = "data";
		int width = 1136, height = 640;
		bool testing = false;
		for (int i = 0; i < args.Length; i++)
		{
			// A value such as 800x480 splits on 'x' into width 800 and height 480.
			if (args[i] == "--size" && i + 1 < args.Length && args[i + 1].Contains('x'))
			{
				var size = args[++i].Split('x');
				width = int.Parse(size[0]);
				height = int.Parse(size[1]);
			}
			else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
			else if (args[i] == "--testing") testing = true;
			else
			{
				Console.WriteLine("usage: [--size WIDTHxHEIGHT] [--data FOLDER] [--testing]");
				return;
			}
		}
		Launch(data, width, height, testing);
		Console.WriteLine("commands: frames N | click NAME | press X Y | drag X Y | release X Y | key NAME | hit OBJECT TAG | pause | offline | online | show | quit");
		string line;
		// The loop ends at end of input or as soon as the engine is no longer running.
		while (Engine.running && (line = Console.ReadLine()) != null)
		{
			// A command with too few words fails on word[1] or word[2] with
			// IndexOutOfRangeException, and a non-numeric argument fails with FormatException;
			// both print "bad command" and the loop reads the next line.
			try { Do(line); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine("bad command: " + line); }
			// As Unity's console does, a script's exception is logged and the game goes on.
			catch (Exception e) { Console.WriteLine("Exception: " + e); }
		}
	}

	public static void Launch(string dataFolder, int width, int height, bool testing)
	{
		// The folder is created before it becomes persistentDataPath, so files saved there have an
		// existing directory.
		Directory.CreateDirectory(dataFolder);
		Application.persistentDataPath = dataFolder;
		Screen.width = width;
		Screen.height = height;
		Scene.testingMode = testing;
		// Scene.testingMode is set before level 0 is registered with Scene.Build as its builder,
		// since Build copies the flag into the GameManager.
		Engine.RegisterLevel(0, Scene.Build);
		Engine.Start();
	}

	public static void Do(string line)
	{
		// Runs of spaces are dropped, so a blank line yields no words and does nothing.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return;
		switch (word[0])
		{
			case "frames":
				Frames(int.Parse(word[1]));
				Console.WriteLine($"t = {Time.time:0.00} s");
				break;
			case "click": Click(word[1]); break;
			case "press": Mouse(word, true, true, false); break;
			case "drag": Mouse(word, false, true, false); break;
			case "release": Mouse(word, false, false, true); break;
			case "key":
				// The key is down for exactly one frame, then cleared. Any name other than escape
				// sends KeyCode.None with keyDown still true.
				Input.keyDown = true;
				Input.key = word[1] == "escape" ? KeyCode.Escape : KeyCode.None;
				Frames(1);
				Input.keyDown = false;
				Input.key = KeyCode.None;
				Console.WriteLine("key " + word[1]);
				break;
			case "hit": Hit(word[1], word[2]); break;
			case "pause":
				// Imitates the app going to the background and coming back: pause, lose focus,
				// unpause, regain focus, in that order.
				Engine.Broadcast("OnApplicationPause", true);
				Engine.Broadcast("OnApplicationFocus", false);
				Engine.Broadcast("OnApplicationPause", false);
				Engine.Broadcast("OnApplicationFocus", true);
				Console.WriteLine("paused and resumed");
				break;
			case "offline":
			case "online":
				Application.internetReachability = word[0] == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
				Console.WriteLine(word[0]);
				break;
			case "show": Show(); break;
			case "quit":
				Application.Quit();
				Console.WriteLine("quit");
				break;
			default: Console.WriteLine("unknown command: " + word[0]); break;
		}
	}

	static void Frames(int count)
	{
		// Each frame advances 1/60 s, so "frames 60" is one second of game time; the loop stops
		// early if the engine stops.
		for (int i = 0; i < count && Engine.running; i++) Engine.Frame();
	}

	/// <summary>
	/// press sets down and held, drag sets held only, release sets up only. Down and up are cleared
	/// after the single frame, but held keeps its value, so frames after a press still see the
	/// button held until a release.
	/// </summary>
	static void Mouse(string[] word, bool down, bool held, bool up)
	{
		Input.mousePosition = new Vector3(float.Parse(word[1], CultureInfo.InvariantCulture), float.Parse(word[2], CultureInfo.InvariantCulture), 0);
		Input.mouseDown = down;
		Input.mouseHeld = held;
		Input.mouseUp = up;
		Frames(1);
		Input.mouseDown = Input.mouseUp = false;
		Console.WriteLine($"{word[0]} at {Input.mousePosition}");
	}

	static void Click(string name)
	{
		// The first live object with a UIButton and that exact name is used; `b &&` uses Unity's
		// object truth test to skip objects without a button.
		var button = Engine.Live().Select(g => g.GetComponent<UIButton>()).FirstOrDefault(b => b && b.gameObject.name == name);
		if (!button) Console.WriteLine("refused: no button " + name + " is shown");
		else if (!UICamera.eventHandler.useMouse) Console.WriteLine("refused: input is off");
		else
		{
			Console.WriteLine("clicked " + name);
			// The button's onClick delegates run in the order they were added.
			EventDelegate.Execute(button.onClick);
		}
	}

	// The contact the engine would report: the object is put on top of the nearest collider of that tag.
	static void Hit(string objectName, string tag)
	{
		// Only objects with a Collider can take part in a contact.
		var live = Engine.Live().Where(g => g.GetComponent<Collider>()).ToList();
		// OBJECT matches a name or a tag. Objects with a non-kinematic Rigidbody sort first (key
		// 0), so a moving body is chosen over a static one with the same tag.
		var body = live.Where(g => g.name == objectName || g.tag == objectName)
			.OrderBy(g => g.GetComponent<Rigidbody>() is Rigidbody r && r && !r.isKinematic ? 0 : 1).FirstOrDefault();
		// The target is the collider of tag TAG nearest to the body by centre distance, never the
		// body itself.
		var target = body == null ? null : live.Where(g => g.tag == tag && g != body)
			.OrderBy(g => (g.transform.position - body.transform.position).magnitude).FirstOrDefault();
		if (target == null)
		{
			Console.WriteLine($"no contact: no {objectName} or {tag} is active");
			return;
		}
		Collider a = body.GetComponent<Collider>(), b = target.GetComponent<Collider>();
		Vector3 p = target.transform.position;
		// x is clamped to the target's x extent: a body at x 10 over a target at x 0 with x extent
		// 1.5 lands at x 1.5. y is the target's y plus both y extents, and z is kept.
		float x = Math.Clamp(body.transform.position.x, p.x - b.extents.x, p.x + b.extents.x);
		body.transform.position = new Vector3(x, p.y + b.extents.y + a.extents.y, body.transform.position.z);
		Console.WriteLine($"{body.name} hit {target.name} at {body.transform.position}");
		// If either collider is a trigger, each side gets OnTriggerEnter with the other's
		// collider. Otherwise each gets OnCollisionEnter with a Collision built from the other's
		// collider.
		if (a.isTrigger || b.isTrigger)
		{
			body.SendMessage("OnTriggerEnter", b);
			target.SendMessage("OnTriggerEnter", a);
		}
		else
		{
			body.SendMessage("OnCollisionEnter", new Collision(b));
			target.SendMessage("OnCollisionEnter", new Collision(a));
		}
	}

	static void Show()
	{
		// Show needs objects tagged GameController and Player to exist, and reads its state
		// straight from their scripts.
		var game = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
		var manager = game.gameManager;
		var ui = game.uIScript;
		var live = Engine.Live().ToList();
		// Count<T> counts live objects that carry a T component.
		int Count<T>() where T : Component => live.Count(g => g.GetComponent<T>());
		var ball = GameObject.FindGameObjectWithTag("Player").transform;
		Console.WriteLine($"state {manager.gameState}, level {manager.gameLevel}, score {manager.score}, best {manager.highScore}, tokens {manager.totalTokens}");
		Console.WriteLine($"medal {manager.gameMedal}: {ui.messageForMedal.text}");
		Console.WriteLine("alert: " + (ui.alertNotification.gameObject.activeInHierarchy ? ui.alertNotification.text : "none"));
		var panels = new[] { ui.splashScreen, ui.mainMenuPanel, ui.tutorialPanel, ui.gameOverPanel, ui.unlockAllPanel, ui.holdAndView, ui.fadeIn.gameObject };
		Console.WriteLine("panels: " + string.Join(", ", panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
		Console.WriteLine($"buttons ({(UICamera.eventHandler.useMouse ? "input on" : "input off")}): "
			+ string.Join(", ", live.Where(g => g.GetComponent<UIButton>()).Select(g => g.name)));
		var arrow = ball.GetComponent<PlayerScript>().arrow;
		// The dot count is the number of arrow dots whose own objects are active.
		int dots = game.arrowScript.arrowDotsMeshRenderArray.Count(d => d.gameObject.activeSelf);
		Console.WriteLine($"ball at {ball.position}, velocity {ball.GetComponent<Rigidbody>().velocity}, arrow {(arrow.activeSelf ? $"shown, {dots} dots" : "hidden")}");
		Console.WriteLine($"camera x {game.myCamera.transform.position.x:0.00}, colour {Camera.main.backgroundColor}");
		Console.WriteLine("platforms at x: " + string.Join(", ", live.Where(g => g.GetComponent<PlatformScript>()).Select(g => g.transform.position.x.ToString("0.0", CultureInfo.InvariantCulture))));
		Console.WriteLine($"active ceilings {Count<CeilingScript>()}, obstacles {Count<ObstacleScript>()}, deployers {Count<DeployerScript>()}");
		// Sound is reported as muted when the AudioManager's own AudioSource has volume 0.
		Console.WriteLine($"sound {(UnityEngine.Object.FindObjectOfType<AudioManagerScript>().GetComponent<AudioSource>().volume == 0 ? "muted" : "on")}, character {game.playerSelectionControllerScript.playerBall.sprite}");
	}
}
