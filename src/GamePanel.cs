using UnityEngine;

/// <summary>
/// The race scene's interface: its panels (exit, count, money, catch), its buttons, the money, the
/// four target toys and the success and failure of a round.
/// </summary>
public class GamePanel : MonoBehaviour
{
	public GameObject mSceneObj;		// the race scene, which gets the round's messages

	public GameObject mExitPanel;
	public GameObject mCountPanel;
	public GameObject mMoneyPanel;
	public GameObject mCatchPanel;

	public UIImageButton mExitBtn;
	public UIImageButton mCatchBtn;
	public UIImageButton mPutMoneyBtn;

	public UILabel mMoneyLabel;
	public UISprite[] mResults;		// one for each of GD.mCatchToyKindIndex
	public GameObject mFailSprite;
	public string mSuccessSound = "success";

	private bool mOpenExitPanel = false;
	private bool mOpenCountPanel = false;
	private bool mOpenMoneyPanel = false;
	private bool mOpenCatchPanel = false;
	private GameObject mSound = null;

	public bool isOpenExitPanel
	{
		get { return mOpenExitPanel; }
		set { mOpenExitPanel = value; ShowPanel(mExitPanel, value); }
	}

	public bool isOpenCountPanel
	{
		get { return mOpenCountPanel; }
		set { mOpenCountPanel = value; ShowPanel(mCountPanel, value); }
	}

	public bool isOpenMoneyPanel
	{
		get { return mOpenMoneyPanel; }
		set { mOpenMoneyPanel = value; ShowPanel(mMoneyPanel, value); }
	}

	public bool isOpenCatchPanel
	{
		get { return mOpenCatchPanel; }
		set { mOpenCatchPanel = value; ShowPanel(mCatchPanel, value); }
	}

	private void ShowPanel(GameObject panel, bool show)
	{
		if (panel != null)
		{
			NGUITools.SetActive(panel, show);
		}
	}

	public void EnableExitBtn(bool enable)
	{
		if (mExitBtn != null)
		{
			UIImageButtonEnabler.EnableImageButton(mExitBtn.gameObject, enable);
		}
	}

	public void EnableCatch(bool enable)
	{
		if (mCatchBtn != null)
		{
			UIImageButtonEnabler.EnableImageButton(mCatchBtn.gameObject, enable);
		}
	}

	public void EnablePutMoney(bool enable)
	{
		if (mPutMoneyBtn != null)
		{
			UIImageButtonEnabler.EnableImageButton(mPutMoneyBtn.gameObject, enable);
		}
	}

	/// <summary>
	/// The put-money button: a round costs GD.PUT_MONEY_CNT. Without that much money, no round.
	/// </summary>
	private void msgPutMoney(GameObject obj)
	{
		Debug.Log("GamePanel::msgPutMoney");

		if (GD.mMoney < GD.PUT_MONEY_CNT)
		{
			return;
		}

		GD.mMoney -= GD.PUT_MONEY_CNT;
		GD.UpdateRecords();

		if (mFailSprite != null)
		{
			NGUITools.SetActive(mFailSprite, false);
		}

		msgUpdateResults();

		mSceneObj.SendMessage("msgEnableCatch", SendMessageOptions.DontRequireReceiver);
		mSceneObj.SendMessage("msgMainBoxTweenTexture", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Shows the money and the four target toys: a caught one by its image, the others by their
	/// background.
	/// </summary>
	private void msgUpdateResults()
	{
		if (mMoneyLabel != null)
		{
			mMoneyLabel.text = GD.mMoney.ToString();
		}

		for (int i = 0; i < mResults.Length && i < GD.mCatchToyKindIndex.Length; i++)
		{
			int kind = GD.mCatchToyKindIndex[i];
			mResults[i].spriteName = GD.mCatchToyKindState[i] ? GD.TOY_RESULT[kind] : GD.TOY_RESULT_BG[kind];
		}
	}

	/// <summary>
	/// The caught toy's target slot becomes GD.mToyResultPos, and the success sound plays until
	/// msgStopSound.
	/// </summary>
	private void msgSuccessGame()
	{
		Debug.Log("GamePanel::msgSuccessGame");

		GD.mToyResultPos = -1;
		for (short i = 0; i < GD.mCatchToyKindIndex.Length; i++)
		{
			if (GD.mCatchToyKindIndex[i] == GD.mToySuccessIndex)
			{
				GD.mToyResultPos = i;
				break;
			}
		}

		msgStopSound();
		mSound = Util.PlaySound(mSuccessSound, true, NGUITools.soundVolume);
	}

	private void msgStopSound()
	{
		if (mSound != null)
		{
			Destroy(mSound);
			mSound = null;
		}
	}

	/// <summary>
	/// Shows the failure and offers the put-money button again, unless the exit prompt or the count
	/// panel is open.
	/// </summary>
	private void msgFailGame()
	{
		Debug.Log("GamePanel::msgFailGame");

		if (mFailSprite != null)
		{
			NGUITools.SetActive(mFailSprite, true);
		}

		isOpenCatchPanel = false;
		isOpenMoneyPanel = true;
		EnablePutMoney(!isOpenExitPanel && !isOpenCountPanel);
		msgUpdateResults();
	}
}
