using System;
using System.Collections.Generic;
using System.IO;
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
