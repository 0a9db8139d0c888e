using UnityEngine;

/// <summary>
/// The station's interface: the main buttons, the money, and the exit, setting and attendance
/// (continuous day) panels. Entering the station pays the attendance bonus and the low-money
/// top-up.
/// </summary>
public class MainPanel : MonoBehaviour
{
	public GameObject mSceneObj;		// the station scene

	public GameObject mExitPanel;
	public GameObject mSettingPanel;
	public GameObject mContinuousPanel;

	public UIImageButton[] mButtons;	// the main buttons
	public UILabel mMoneyLabel;
	public UILabel mContinuousDayLabel;
	public UILabel mContinuousMoneyLabel;
	public UICheckbox mMusicCheck;
	public UICheckbox mSoundCheck;

	private bool mOpenExitPanel = false;
	private bool mOpenSettingPanel = false;
	private bool mOpenContinuousPanel = false;

	public bool isOpenExitPanel
	{
		get { return mOpenExitPanel; }
	}

	public bool isOpenSettingPanel
	{
		get { return mOpenSettingPanel; }
	}

	public bool isOpenContinuousPanel
	{
		get { return mOpenContinuousPanel; }
	}

	void Start()
	{
		GD.Load();
		mMusicCheck.isChecked = GD.mMusic;
		mSoundCheck.isChecked = GD.mSound;
		mSceneObj.SendMessage("msgPlaySound", GD.mSound, SendMessageOptions.DontRequireReceiver);

		int money = GD.mMoney;
		if (GD.CheckContinuousDay())
		{
			mContinuousDayLabel.text = GD.mContinuousDay.ToString();
			mContinuousMoneyLabel.text = (GD.mMoney - money).ToString();
			mOpenContinuousPanel = true;
			NGUITools.SetActive(mContinuousPanel, true);
			EnableAllButton(false);
		}

		GD.CheckEnterSceneMoney();

		mMoneyLabel.text = GD.mMoney.ToString();
	}

	private void msgOpenExitPanel(bool open)
	{
		mOpenExitPanel = open;
		NGUITools.SetActive(mExitPanel, open);
	}

	private void msgOpenSettingPanel(bool open)
	{
		mOpenSettingPanel = open;
		NGUITools.SetActive(mSettingPanel, open);
	}

	private void msgExitBack()
	{
		Debug.Log("MainPanel::msgExitBack");

		msgOpenExitPanel(false);
		mSceneObj.SendMessage("msgEnableMainPanel", gameObject, SendMessageOptions.DontRequireReceiver);
	}

	private void msgSettingBack()
	{
		Debug.Log("MainPanel::msgSettingBack");

		msgOpenSettingPanel(false);
		mSceneObj.SendMessage("msgEnableMainPanel", gameObject, SendMessageOptions.DontRequireReceiver);
	}

	private void msgExitContinuous()
	{
		Debug.Log("MainPanel::msgExitContinuous");

		mOpenContinuousPanel = false;
		NGUITools.SetActive(mContinuousPanel, false);
		EnableAllButton(true);
	}

	/// <summary>
	/// Hands the exit on to the scene, which raises the exit prompt.
	/// </summary>
	private void msgExit(GameObject sceneObject)
	{
		sceneObject.SendMessage("msgExit", gameObject, SendMessageOptions.DontRequireReceiver);
	}

	private void EnableAllButton(bool enable)
	{
		for (int i = 0; i < mButtons.Length; i++)
		{
			if (mButtons[i] != null)
			{
				UIImageButtonEnabler.EnableImageButton(mButtons[i].gameObject, enable);
			}
		}
	}

	/// <summary>
	/// The setting panel's music switch: stored, and the scene's music follows it.
	/// </summary>
	private void msgMusicSwitch(GameObject obj)
	{
		GD.mMusic = !GD.mMusic;
		GD.Save();
		mMusicCheck.isChecked = GD.mMusic;
		mSceneObj.SendMessage("msgPlayMusic", GD.mMusic, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The setting panel's sound switch: stored, and the sound volume follows it.
	/// </summary>
	private void msgSoundSwitch(GameObject obj)
	{
		GD.mSound = !GD.mSound;
		GD.Save();
		mSoundCheck.isChecked = GD.mSound;
		mSceneObj.SendMessage("msgPlaySound", GD.mSound, SendMessageOptions.DontRequireReceiver);
	}
}
