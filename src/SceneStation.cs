using UnityEngine;

/// <summary>
/// Cupcake Taster - Station Scene
/// </summary>
public class SceneStation : Scene
{
	public UIPanel mMainPanel;
	
	// Use this for initialization
	protected override void Start()
	{
		base.Start();
		
		// Play background music
		msgPlayMusic(true);
		
		// An interstitial is requested every time this scene starts, including on return from the
		// select and store scenes.
		Adunion4Unity.Instance.showInterstitialAd("gamestart");
		
		Adunion4Unity.Instance.showBannerAd(1);
	}
	
	// Update is called once per frame
	protected override void Update()
	{
		base.Update();
	}
	
	/// <summary>
	/// Escape closes the open panel, checking exit, settings and continuous in that order. With
	/// none open it raises the exit prompt.
	/// </summary>
	protected override void OnEscape()
	{
		if (mMainPanel != null)
		{
			MainPanel pnl = mMainPanel.GetComponent<MainPanel>();
			if (pnl != null)
			{
				if (pnl.isOpenExitPanel)
				{
					mMainPanel.SendMessage("msgExitBack", SendMessageOptions.DontRequireReceiver);
				} else if (pnl.isOpenSettingPanel) {
					mMainPanel.SendMessage("msgSettingBack", SendMessageOptions.DontRequireReceiver);
				} else if (pnl.isOpenContinuousPanel) {
                    mMainPanel.SendMessage("msgExitContinuous", SendMessageOptions.DontRequireReceiver);
                } else {
					mMainPanel.SendMessage("msgExit", gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	/// <summary>
	/// Messages use DontRequireReceiver, so a missing handler on the panel is ignored rather than
	/// reported as an error.
	/// </summary>
	private void EnableMainPanel(bool enable)
	{
		if (mMainPanel != null)
		{
			mMainPanel.SendMessage("EnableAllButton", enable, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	// msg
	/// <summary>
	/// msgUpdate : process with Update button
	/// </summary>
	private void msgUpdate(UnityEngine.Object obj)
	{
		Debug.Log("SceneStation::msgUpdate");
		
		EnableMainPanel(true);
	}
	
	/// <summary>
	/// msgExitGame : really exit game
	/// </summary>
	private void msgExitGame(UnityEngine.Object obj)
	{
		Debug.Log("SceneStation::msgExitGame");
		
		PaymentSDK.getInstance.exitGame();
	}
	
	/// <summary>
	/// msgExit : process with exit button
	/// </summary>
	private void msgExit(UnityEngine.Object obj)
	{
		Debug.Log("SceneStation::msgExit");
		
		// Main buttons are disabled first so they stay inert behind the prompt.
		EnableMainPanel(false);
		
		if (mMainPanel != null)
		{
			mMainPanel.SendMessage("msgOpenExitPanel", true, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// msgStart : enter select move scene
	/// </summary>
	private void msgStart(UnityEngine.Object obj)
	{
		Debug.Log("SceneStation::msgStartGame");
		
		LoadLevel(GD.SCN_SELECT);
	}
	
	/// <summary>
	/// msgStore : enter store scene
	/// </summary>
	private void msgStore(UnityEngine.Object obj)
	{
		Debug.Log("SceneStation::msgStore");
		
		LoadLevel(GD.SCN_STORE);
	}
	
	/// <summary>
	/// msgResult : enter result scene
	/// </summary>
	private void msgResult(UnityEngine.Object obj)
	{
		Debug.Log("SceneStation::msgResult");
		
		LoadLevel(GD.SCN_RESULT);
	}
	
	/// <summary>
	/// msgEvaluate : process with score button
	/// </summary>
	private void msgEvaluate(UnityEngine.Object obj)
	{
		Debug.Log("SceneStation::msgEvaluate");
		
		Adunion4Unity.Instance.linkTo("gamescore");
		
		EnableMainPanel(true);
	}
	
	/// <summary>
	/// msgSetting : process with setting 
	/// </summary>
	private void msgSetting(UnityEngine.Object obj)
	{
		Debug.Log("SceneStation::msgSetting");
		
		EnableMainPanel(false);
		
		if (mMainPanel != null)
		{
			mMainPanel.SendMessage("msgOpenSettingPanel", true, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void msgEnableMainPanel(UnityEngine.Object obj)
	{
		Debug.Log("SceneStation::msgEnableMainPanel");
		
		EnableMainPanel(true);
	}
	
	private void msgPlayMusic(bool play)
	{
		// Play background music
		BGMManager bgm = GetComponent<BGMManager>();
		if (bgm != null)
		{
			if (play)
			{
				bgm.PlayRandom(true);
			} else {
				bgm.Stop();
			}
		}
	}
	
	private void msgPlaySound(bool play)
	{
		// Sound effects are either at full volume or muted, with no level in between.
		NGUITools.soundVolume = play ? 1:0;
	}
}
