using UnityEngine;

/// <summary>
/// Base of every scene script: loads the records on start, turns the back key into OnEscape and
/// changes scenes, directly or through the loading screen.
/// </summary>
public class Scene : MonoBehaviour
{
	// The level that the loading screen opens once mNextLevelTime has run out.
	private static string mNextLevel = null;
	private static float mNextLevelTime = 0.0f;

	protected virtual void Start()
	{
		GD.Load();
	}

	protected virtual void Update()
	{
		if (mNextLevel != null && Application.loadedLevelName == GD.SCN_LOADING)
		{
			mNextLevelTime -= Time.deltaTime;
			if (mNextLevelTime <= 0.0f)
			{
				string level = mNextLevel;
				mNextLevel = null;
				LoadLevel(level);
			}
		}

		// Android's back key
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnEscape();
		}
	}

	protected virtual void OnEscape()
	{
	}

	protected void LoadLevel(string name)
	{
		Debug.Log("Scene::LoadLevel " + name);
		Application.LoadLevel(name);
	}

	/// <summary>
	/// Shows the loading scene for the given seconds, then loads the named level.
	/// </summary>
	protected void LoadLevelByLoadingScreen(string name, float time)
	{
		mNextLevel = name;
		mNextLevelTime = time;
		LoadLevel(GD.SCN_LOADING);
	}
}
