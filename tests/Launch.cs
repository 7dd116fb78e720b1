// Test helper: launches the game as the start does, each time in its own PlayerPrefs folder, delivers
// the start's commands and reads what the game and its stand-ins print.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public sealed class Launch
{
	readonly StringWriter output = new StringWriter();
	public readonly string Folder;

	// The PlayerPrefs folders of this run's launches, under one folder emptied as the run starts.
	static readonly string Root = Fresh(Path.Combine(Path.GetTempPath(), "game-tests"));

	static string Fresh(string path)
	{
		if (Directory.Exists(path)) Directory.Delete(path, true);
		return path;
	}

	// The statics as the program starts, read before the first launch.
	static readonly Dictionary<FieldInfo, object> initial = new[] { typeof(GameManager), typeof(Engine), typeof(Host) }
		.SelectMany(t => t.Assembly.GetTypes())
		.Where(t => !t.IsDefined(typeof(CompilerGeneratedAttribute)) && !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsLiteral)
		.ToDictionary(f => f, f => f.GetValue(null));

	// A new launch of the program: its statics start afresh, as in a new process.
	public Launch(string folder = null, string size = "1136x640", bool testing = false, Action before = null)
	{
		foreach (var (field, value) in initial)
		{
			object now = field.GetValue(null);
			var clear = now?.GetType().GetMethod("Clear", Type.EmptyTypes);
			if (clear != null) clear.Invoke(now, null);
			else if (!field.IsInitOnly) field.SetValue(null, value);
		}
		Folder = Directory.CreateDirectory(folder ?? Path.Combine(Root, Guid.NewGuid().ToString("N"))).FullName;
		Console.SetOut(output);
		UnityEngine.Random.InitState(7);
		Application.persistentDataPath = Folder;
		before?.Invoke();
		var screen = size.Split('x');
		Host.Launch(Folder, int.Parse(screen[0]), int.Parse(screen[1]), testing);
	}

	// A later launch, past the splash, on the main menu.
	public static Launch Menu(Action before = null, bool testing = false)
	{
		var launch = new Launch(testing: testing, before: () =>
		{
			PlayerPrefs.SetInt("gamePlayCounter", 1);
			before?.Invoke();
		});
		launch.Do("frames 200");
		return launch;
	}

	// A run started with Play from the main menu.
	public static Launch Running(Action before = null, bool testing = false)
	{
		var launch = Menu(before, testing);
		launch.Do("click Play", "frames 40");
		return launch;
	}

	public string Do(params string[] lines)
	{
		int start = output.GetStringBuilder().Length;
		foreach (var line in lines) Host.Do(line);
		return output.ToString().Substring(start);
	}

	// Press, drag and release at the ball plus (dx, dy) in world units, then a frame for the throw.
	public string Aim(float dx, float dy, params string[] meanwhile)
	{
		string at = At(dx, dy);
		return Do(new[] { "press " + at, "drag " + at }.Concat(meanwhile).Concat(new[] { "release " + at, "frames 1" }).ToArray());
	}

	// The screen point, as the commands take it, of the ball plus (dx, dy) in world units.
	public string At(float dx, float dy)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(Ball.position + new Vector3(dx, dy, 0));
		return FormattableString.Invariant($"{p.x} {p.y}");
	}

	public GameControllerScript Game => GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
	public GameManager Manager => Game.gameManager;
	public UIScript UI => Game.uIScript;
	public Transform Ball => GameObject.FindGameObjectWithTag("Player").transform;
	public Vector3 Velocity => Ball.GetComponent<Rigidbody>().velocity;

	public static List<T> Live<T>() where T : Component => Engine.Live().Select(g => g.GetComponent<T>()).Where(c => c).ToList();

	public static object Call(object target, string method, params object[] arguments) =>
		target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, arguments);
}
