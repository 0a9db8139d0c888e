// The engine's part of the player's input: clicks and presses on buttons as NGUI delivers them,
// keys, touches, physics contacts and time, and a print of what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Commands
{
	public const float FRAME = 1.0f / 30.0f;

	/// <summary>Runs one typed command; a mistake is reported and changes nothing.</summary>
	public static void Run(string line)
	{
		string[] w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try
		{
			switch (w[0])
			{
				case "click": Click(w[1]); break;
				case "press": Press(w[1], true); break;
				case "release": Press(w[1], false); break;
				case "key": Key(Enum.Parse<KeyCode>(w[1], true)); break;
				case "tap": Tap(Number(w[1]), Number(w[2])); break;
				case "drag": Drag(Number(w[1]), Number(w[2])); break;
				case "hit": Hit(w[1], w[2]); break;
				case "wait": Wait(Number(w[1])); break;
				case "show": Show(); return;
				default: Console.WriteLine("unknown command: " + w[0]); return;
			}
			// One more frame, so that a scene loaded by the command has started.
			if (!Host.quit) Frame();
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			Console.WriteLine("can't do that: " + line.Trim() + " (" + e.Message + ")");
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Frame() { Host.Frame(FRAME); }

	public static void Wait(float seconds)
	{
		for (float t = 0; t < seconds && !Host.quit; t += FRAME) Frame();
	}

	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) throw new ArgumentException("no active object " + name);
		return go;
	}

	/// <summary>A button answers only while it is active and its UIImageButton enabled.</summary>
	static GameObject Button(string name)
	{
		GameObject go = Find(name);
		UIImageButton button = go.GetComponent<UIImageButton>();
		if (button != null && !button.enabled) throw new ArgumentException(name + " is disabled");
		return go;
	}

	public static void Click(string name)
	{
		Button(name).SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Frame();
	}

	public static void Press(string name, bool pressed)
	{
		Button(name).SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
		Frame();
	}

	public static void Key(KeyCode key)
	{
		Input.keysDown.Add(key);
		Frame();
		Input.keysDown.Clear();
	}

	public static void Tap(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.mouseHeld = true;
		Frame();
		Input.mouseHeld = false;
		Frame();
	}

	/// <summary>Holds at x1, moves to x2 over a few frames, lets go.</summary>
	public static void Drag(float x1, float x2)
	{
		Input.mouseHeld = true;
		for (int i = 0; i <= 5; i++)
		{
			Input.mousePosition = new Vector3(x1 + (x2 - x1) * i / 5, Screen.height / 2, 0);
			Frame();
		}
		Input.mouseHeld = false;
		Frame();
	}

	/// <summary>A physics contact: a's components get OnCollisionEnter and OnTriggerEnter from b.</summary>
	public static void Hit(string a, string b)
	{
		GameObject target = Find(a);
		GameObject other = Find(b);
		Collider collider = other.GetComponent<Collider>();
		if (collider == null) throw new ArgumentException(b + " has no collider");
		target.SendMessage("OnCollisionEnter", new Collision(other), SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnTriggerEnter", collider, SendMessageOptions.DontRequireReceiver);
		Frame();
	}

	/// <summary>The scene, the money, and what the active widgets show.</summary>
	public static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName + ", money " + GD.mMoney);
		foreach (GameObject go in Host.sceneObjects.Where(o => o.transform.parent == null))
		{
			Show(go, go.name);
		}
	}

	static void Show(GameObject go, string path)
	{
		UIPanel panel = go.GetComponent<UIPanel>();
		if (!go.activeSelf || (panel != null && !panel.enabled)) return;
		UILabel label = go.GetComponent<UILabel>();
		if (label != null && label.enabled) Console.WriteLine("  label " + path + ": " + label.text);
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null && sprite.enabled) Console.WriteLine("  sprite " + path + ": " + sprite.spriteName);
		UICheckbox check = go.GetComponent<UICheckbox>();
		if (check != null) Console.WriteLine("  checkbox " + path + ": " + (check.isChecked ? "on" : "off"));
		UIImageButton button = go.GetComponent<UIImageButton>();
		if (button != null) Console.WriteLine("  button " + path + (button.enabled ? "" : " (disabled)"));
		Toy toy = go.GetComponent<Toy>();
		if (toy != null) Console.WriteLine("  toy " + path + " at " + go.transform.position);
		MainCamera camera = go.GetComponent<MainCamera>();
		if (camera != null) Console.WriteLine("  camera " + path + ": " + camera.cameraState);
		if (go.GetComponent<Player>() != null) Console.WriteLine("  claw " + path + " at " + go.transform.position);
		for (int i = 0; i < go.transform.GetChildCount(); i++)
		{
			GameObject child = go.transform.GetChild(i).gameObject;
			Show(child, path + "/" + child.name);
		}
	}
}
