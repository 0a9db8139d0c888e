using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine and fresh records for each test, the records in a temporary file.</summary>
static class World
{
	public static readonly List<string> Log = new List<string>();

	public static void Fresh()
	{
		Host.Reset();
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "claw-tests-" + Guid.NewGuid() + ".json");
		Restart();
		Application.systemLanguage = SystemLanguage.English;
		UnityEngine.Random.seed = 1;
		Log.Clear();
		Debug.output = Log.Add;
	}

	/// <summary>
	/// A scene as the program loads it, without the persistent "Main Camera". setup runs on fresh
	/// records before the scene starts; records it changes after GD.Load are kept.
	/// </summary>
	public static void Load(string level, Action setup = null)
	{
		Fresh();
		setup?.Invoke();
		Scenes.Register();
		Application.LoadLevel(level);
		Commands.Frame();
		Commands.Frame();
	}

	/// <summary>The program's start: the persistent "Main Camera", then the level.</summary>
	public static void Boot(string level)
	{
		Fresh();
		Scenes.Boot(level);
		Commands.Frame();
		Commands.Frame();
	}

	/// <summary>A race round up to the claw touching the floor, with the given fail rates; returns the toys in the machine.</summary>
	public static GameObject[] LowerClaw(int liftFail = 0, int moveFail = 0, int fallFail = 0)
	{
		Load(GD.SCN_RACE00);
		GD.mLiftFailRate = liftFail;
		GD.mMoveFailRate = moveFail;
		GD.mFallFailRate = fallFail;
		Commands.Click("PutMoneyBtn");
		Commands.Click("CatchBtn");
		Commands.Wait(0.3f);
		Commands.Hit("Catcher", "Floor");
		return Toys();
	}

	public static GameObject[] Toys() { return Host.sceneObjects.Where(o => o.GetComponent<Toy>() != null).ToArray(); }

	public static T Get<T>(string name) where T : class
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static string Text(string name) { return Get<UILabel>(name).text; }

	public static bool Enabled(string button) { return Get<UIImageButton>(button).enabled; }

	/// <summary>Runs frames until the condition holds, ten seconds at most.</summary>
	public static void Until(Func<bool> condition)
	{
		for (int i = 0; i < 300 && !condition(); i++) Commands.Frame();
		Assert.True(condition());
	}

	/// <summary>The game's static records as at a new start of the program, the stored file kept.</summary>
	public static void Restart()
	{
		foreach (var field in mStart)
		{
			field.Key.SetValue(null, field.Value is Array a ? a.Clone() : field.Value);
		}
		PlayerPrefs.path = PlayerPrefs.path;
	}

	static readonly Dictionary<FieldInfo, object> mStart = Snapshot(typeof(GD));

	static Dictionary<FieldInfo, object> Snapshot(Type type)
	{
		var values = new Dictionary<FieldInfo, object>();
		foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		{
			object v = f.GetValue(null);
			values[f] = v is Array a ? a.Clone() : v;
		}
		return values;
	}
}
