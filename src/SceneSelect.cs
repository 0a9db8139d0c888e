/*
 * Runs a paged scene picker that reuses three panels as the previous, current and next page, each
 * with a fixed slot recorded at start. Buttons, left and right touches, and drags move the panels
 * with position tweens. When the tween that ends on the centre slot finishes, it calls
 * msgUpdatePage, which snaps all three panels back to their slots, refills them for mPageIndex and
 * its neighbours, and turns input back on. Clicking the centre page buys a locked scene from
 * GD.mMoney, or opens the not-enough-money panel if there is too little, and otherwise loads that
 * page's race scene.
 */
using UnityEngine;

/// <summary>
/// Candy Desk - Select Scene
/// </summary>
public class SceneSelect : Scene
{
	public UILabel mMoneyLabel;
	public TouchPanel mTouchPanel;
	
	public UIPanel mNoEnoughMoney;
	public UIImageButton mMoneyBack;
	/// <summary>
	/// True while the not-enough-money panel is open. OnEscape uses it to choose between closing
	/// that panel and leaving the scene.
	/// </summary>
	private bool mOpenMoneyPanel;
	
	public UIImageButton mPrevBtn;
	public UIImageButton mNextBtn;
	public UIImageButton mStartBtn;
	public UIImageButton mBackBtn;
	public UIImageButton mEvaluateBtn;
	public UIImageButton mUpdateBtn;
	public UISprite mBgImg;
	public string[] mBgImgNames;
	public UIPanel mPrevPage;
	public UIPanel mMainPage;
	public UIPanel mNextPage;
	
	public string mScnImgCtrlName;
	/// <summary>
	/// The length of this array is the page count. mScnNameDF, mScnNameCN and the GD scene arrays
	/// are indexed by the same page index, so they need at least as many entries.
	/// </summary>
	public string[] mScnImgNames;
	public string mScnNameCtrlName;
	public string[] mScnNameDF;
	public string[] mScnNameCN;
	public string mScnPriceCtrlName;
	public string mScnLockCtrlName;
	public string mScnMoneyCtrlName;
	public string mScnPriceBkCtrlName;
	/// <summary>
	/// Child names of each page's mark checkboxes. The first GD.mBuySceneMark[index] of them are
	/// ticked.
	/// </summary>
	public string[] mScnMarkCtrlNames;
	
	/// <summary>
	/// Index of the scene on the centre panel, from 0 to mScnImgNames.Length - 1. It changes as
	/// soon as a scroll starts, not when the scroll ends.
	/// </summary>
	private int mPageIndex;
	/// <summary>
	/// Seconds a panel takes to travel one full slot distance. Shorter remaining distances take
	/// proportionally less time.
	/// </summary>
	public float mScrollTIme = 1.0f;
	/// <summary>
	/// Rest positions of the three slots, read in Start. Panels swap between slots, but these
	/// positions stay fixed.
	/// </summary>
	private Vector3 mMainPos = Vector3.zero;
	private Vector3 mPrevPos = Vector3.zero;
	private Vector3 mNextPos = Vector3.zero;
	
	/// <summary>
	/// Will be called by Unity upon initialization
	/// </summary>
	protected override void Start()
	{
		base.Start();
		
		// Play background music
		BGMManager bgm = GetComponent<BGMManager>();
		if (bgm != null) {bgm.PlayRandom(true);}
		
		msgOpenMoneyPanel(false);
		// 初始化状态
		mPageIndex = 0;
		// The slots must be captured before msgUpdatePage runs, because it snaps every panel to
		// them.
		mPrevPos = mPrevPage.transform.localPosition;
		mNextPos = mNextPage.transform.localPosition;
		mMainPos = mMainPage.transform.localPosition;
		
		msgUpdatePage(null);
		
		Adunion4Unity.Instance.showBannerAd(1);
	}
	/// <summary>
	/// Will be called by Unity upon every frame rendered
	/// </summary>
	protected override void Update()
	{
		base.Update();
	}
	
	protected override void OnEscape()
	{
		// While the money panel is open, Back only closes it and re-enables the buttons. With the
		// panel closed, Back leaves for the station scene.
		if (mOpenMoneyPanel)
		{
			msgNoEnoughMoneyBack();
		} else {
			msgBack(null);
		}
	}
	// msg
	/// <summary>
	/// msgBack : process with back button
	/// </summary>
	private void msgBack(UnityEngine.Object obj)
	{
		Debug.Log("SceneSelect::msgBack");

		// disable back button
		UIImageButtonEnabler.EnableImageButton(obj, false);
        Adunion4Unity.Instance.closeBannerAd();
		LoadLevel(GD.SCN_STATION);
	}
	
	/// <summary>
	/// msgUpdate : process with update button
	/// </summary>
	private void msgUpdate(UnityEngine.Object obj)
	{
		Debug.Log("SceneSelect::msgUpdate");
		
		if (PaymentSDK.getInstance.haveMoreGame())
			PaymentSDK.getInstance.startMoreGame();
	}

	/// <summary>
	/// msgEvaluate : used for evaluation button
	/// </summary>
	private void msgEvaluate(UnityEngine.Object obj)
	{
		Debug.Log("SceneSelect::msgEvaluate");
        Adunion4Unity.Instance.linkTo("gamescore");
	}
	
	/// <summary>
	/// msgPrevPage : process with prev button
	/// </summary>
	private void msgPrevPage(UnityEngine.Object obj)
	{
		Debug.Log("SceneSelect::msgPrevPage");
		
		// If a previous page exists, the prev panel slides to the centre and the centre panel
		// slides to the next slot. On the first page both return to their rest slots instead,
		// which undoes a partial drag. Only the panel ending at the centre calls msgUpdatePage, so
		// the refresh runs once.
		TweenPosition tweenPos = mPrevPage.GetComponent<TweenPosition>();
		tweenPos.from = mPrevPage.transform.localPosition;
		
		if (mPageIndex > 0)
		{
			tweenPos.to = mMainPos;
			tweenPos.callWhenFinished = "msgUpdatePage";
			tweenPos.eventReceiver = gameObject;
		} else {
			tweenPos.callWhenFinished = string.Empty;
			tweenPos.eventReceiver = null;
			tweenPos.to = mPrevPos;
		}
		
		// The duration scales with the distance left. For example, with mScrollTIme 1 and slots
		// 400 apart, a panel already dragged 100 units has 300 left and gets 0.75 seconds. The
		// centre panel reuses this duration.
		float duration = mScrollTIme * Vector3.Distance(tweenPos.to, tweenPos.from) / Vector3.Distance(mMainPos, mPrevPos);
		tweenPos.duration = duration;
		tweenPos.Reset();
		tweenPos.Play(true);
		
		tweenPos = mMainPage.GetComponent<TweenPosition>();
		tweenPos.from = mMainPage.transform.localPosition;
		
		if (mPageIndex > 0)
		{
			tweenPos.callWhenFinished = string.Empty;
			tweenPos.eventReceiver = null;
			tweenPos.to = mNextPos;
		} else {
			tweenPos.to = mMainPos;
			tweenPos.callWhenFinished = "msgUpdatePage";
			tweenPos.eventReceiver = gameObject;
		}
		
		tweenPos.duration = duration;
		tweenPos.Reset();
		tweenPos.Play(true);
		
		// The references rotate so the panel heading to the centre becomes mMainPage. The index
		// drops now, so the later msgUpdatePage fills content for the new page.
		if (mPageIndex > 0)
		{
			UIPanel temp = mNextPage;
			mNextPage = mMainPage;
			mMainPage = mPrevPage;
			mPrevPage = temp;
			
			mPageIndex--;
		}
		
		// Input stays off until msgUpdatePage runs from the tween callback.
		EnableAllButton(false);
	}
	
	/// <summary>
	/// msgNextPage : process with next button
	/// </summary>
	private void msgNextPage(UnityEngine.Object obj)
	{
		Debug.Log("SceneSelect::msgNextPage");
		
		TweenPosition tweenPos = mNextPage.GetComponent<TweenPosition>();
		tweenPos.callWhenFinished = "msgUpdatePage";
		tweenPos.from = mNextPage.transform.localPosition;
		
		// This mirrors msgPrevPage. Unless on the last page, the next panel slides to the centre
		// and the centre panel moves to the prev slot. On the last page both spring back to their
		// rest slots.
		if (mPageIndex < (mScnImgNames.Length - 1))
		{
			tweenPos.to = mMainPos;
			tweenPos.eventReceiver = gameObject;
			tweenPos.callWhenFinished = "msgUpdatePage";
		} else {
			tweenPos.to = mNextPos;
			tweenPos.callWhenFinished = string.Empty;
			tweenPos.eventReceiver = null;
		}
		
		float duration = mScrollTIme * Vector3.Distance(tweenPos.to, tweenPos.from) / Vector3.Distance(mMainPos, mNextPos);
		tweenPos.duration = duration;
		tweenPos.Reset();
		tweenPos.Play(true);
		
		tweenPos = mMainPage.GetComponent<TweenPosition>();
		tweenPos.from = mMainPage.transform.localPosition;
		
		if (mPageIndex < (mScnImgNames.Length - 1))
		{
			tweenPos.to = mPrevPos;
			tweenPos.callWhenFinished = string.Empty;
			tweenPos.eventReceiver = null;
		} else {
			tweenPos.to = mMainPos;
			tweenPos.eventReceiver = gameObject;
			tweenPos.callWhenFinished = "msgUpdatePage";
		}
		
		tweenPos.duration = duration;
		tweenPos.Reset();
		tweenPos.Play(true);
		
		// The references rotate the other way from msgPrevPage, and the index advances before the
		// tween ends.
		if (mPageIndex < (mScnImgNames.Length - 1))
		{
			UIPanel temp = mPrevPage;
			mPrevPage = mMainPage;
			mMainPage = mNextPage;
			mNextPage = temp;
			
			mPageIndex++;
		}
		
		EnableAllButton(false);
	}
	
	/// <summary>
	/// msgLeftTouch : as if user touchs left drag panel
	/// </summary>
	private void msgLeftTouch(UnityEngine.Object obj)
	{
		Debug.Log("SceneSelect::msgLeftTouch");
		
		// A left touch moves forward one page.
		msgNextPage(obj);
	}
	
	/// <summary>
	/// msgRightTouch : as if user touchs right drag panel
	/// </summary>
	private void msgRightTouch(UnityEngine.Object obj)
	{
		Debug.Log("SceneSelect::msgRightTouch");
		
		// A right touch moves back one page, the opposite of msgLeftTouch.
		msgPrevPage(obj);
	}
	
	/// <summary>
	/// msgClickTouch : as if user touchs center drag panel
	/// </summary>
	private void msgClickTouch(UnityEngine.Object obj)
	{
		Debug.Log("SceneSelect::msgClickTouch");
		
		string scnName = GD.SCN_RACE00;

		// Buttons are turned off first. On the not-enough-money path they stay off until
		// msgNoEnoughMoneyBack turns them back on.
		EnableAllButton(false);

		// A locked scene is bought on click when affordable. For example, 500 money and a price of
		// 300 leave 200; the scene is marked bought and GD.UpdateRecords is called before loading.
		if (!GD.mBuySceneState[mPageIndex])
		{
			if (GD.mMoney < GD.mBuyScenePrice[mPageIndex])
			{
				msgOpenMoneyPanel(true);
				return;
			} else {
				GD.mMoney -= GD.mBuyScenePrice[mPageIndex];
				GD.mBuySceneState[mPageIndex] = true;
                GD.UpdateRecords();
			}
		}
		
		// Pages 0 to 3 map to the four race scenes. Any other index keeps the SCN_RACE00 default.
		switch (mPageIndex)
		{
			case 0:
			scnName = GD.SCN_RACE00;
			break;
			
			case 1:
			scnName = GD.SCN_RACE01;
			break;
			
			case 2:
			scnName = GD.SCN_RACE02;
			break;
			
			case 3:
			scnName = GD.SCN_RACE03;
			break;
		}

        Adunion4Unity.Instance.closeBannerAd();
		LoadLevelByLoadingScreen(scnName, 2f);
	}
	
	/// <summary>
	/// msgDragTouch : as if user drag left and right
	/// </summary>
	private void msgDragTouch(float drag_length)
	{
		// The drag becomes a fraction of screen width, clamped to -1..1; for example, 200 pixels
		// on an 800-wide screen gives 0.25. With evenly spaced slots, all three panels then shift
		// a quarter of the spacing toward the prev slot. Positions are computed from the rest
		// slots, so each call replaces the last instead of accumulating.
		float offset_percent = Mathf.Clamp(drag_length/Screen.width, -1, 1);
		
		mPrevPage.transform.localPosition = mPrevPos + (mPrevPos - mMainPos) * offset_percent;
		mMainPage.transform.localPosition = mMainPos + (mPrevPos - mMainPos) * offset_percent;
		mNextPage.transform.localPosition = mNextPos + (mMainPos - mNextPos) * offset_percent;
	}
	
	private void msgUpdatePage(UnityEngine.Object obj)
	{
		Debug.Log("SceneSelect::msgUpdatePage");
		
		// Pages past the end of mBgImgNames keep the current background.
		if ((mBgImg != null) && (mPageIndex < mBgImgNames.Length))
		{
			mBgImg.spriteName = mBgImgNames[mPageIndex];
		}
		
		// Neighbours wrap, so page 0's prev panel shows the last scene and the last page's next
		// panel shows scene 0. EnableAllButton hides those panels in exactly those cases.
		int index = mPageIndex > 0 ? (mPageIndex - 1) : (mScnImgNames.Length - 1);

		UpdatePage(mPrevPage, mPrevPos, index);
		
		index = mPageIndex;

		UpdatePage(mMainPage, mMainPos, index);

		index = mPageIndex < (mScnImgNames.Length - 1) ? (mPageIndex + 1) : 0;

		UpdatePage(mNextPage, mNextPos, index);

		mMoneyLabel.text = GD.mMoney.ToString();
		
		EnableAllButton(true);
	}
	
	/// <summary>
	/// Places a panel at a slot, stops its tween, and fills the children found by name for scene
	/// index. Each named child is expected to exist with the component read from it.
	/// </summary>
	private void UpdatePage(UIPanel page, Vector3 pos, int index)
	{
		page.transform.localPosition = pos;
		
		TweenPosition tp = page.GetComponent<TweenPosition>();
		// Disabling the tween keeps it from moving the panel off the slot it was just placed in.
		tp.enabled = false;
		
		GameObject scnImg = Util.FindChild(page.gameObject, mScnImgCtrlName, true);
		UISprite scnSprite = scnImg.GetComponent<UISprite>();
		scnSprite.spriteName = mScnImgNames[index];
		
		GameObject scnName = Util.FindChild(page.gameObject, mScnNameCtrlName, true);
		UISpriteNative spriteNative = scnName.GetComponent<UISpriteNative>();
		spriteNative.defaultImageName = mScnNameDF[index];
		spriteNative.chineseImageName = mScnNameCN[index];
		spriteNative.Reset();
		
		GameObject scnPrice = Util.FindChild(page.gameObject, mScnPriceCtrlName, true);
		UILabel scnLabel = scnPrice.GetComponent<UILabel>();
		
		GameObject scnLock = Util.FindChild(page.gameObject, mScnLockCtrlName, true);
		UISprite scnLockSprite = scnLock.GetComponent<UISprite>();
		
		GameObject scnMoney = Util.FindChild(page.gameObject, mScnMoneyCtrlName, true);
		UISprite scnMoneySprite = scnMoney.GetComponent<UISprite>();
		
		GameObject scnPriceBK = Util.FindChild(page.gameObject, mScnPriceBkCtrlName, true);
		UISprite scnPriceBKSprite = scnPriceBK.GetComponent<UISprite>();
		
		
		// A bought scene shows its marks, with the first GD.mBuySceneMark[index] ticked (for
		// example 2 of 3), and hides the coin, price, lock and price background. A locked scene
		// shows those four and hides the marks.
		if (GD.mBuySceneState[index])
		{
			for (int i = 0; i < mScnMarkCtrlNames.Length; i++)
			{
				GameObject scnMark = Util.FindChild(page.gameObject, mScnMarkCtrlNames[i], true);
				UICheckbox scnMarkCheckBox = scnMark.GetComponent<UICheckbox>();
				NGUITools.SetActive(scnMarkCheckBox.gameObject, true);
				scnMarkCheckBox.isChecked = (GD.mBuySceneMark[index] > i);
			}
			NGUITools.SetActive(scnMoneySprite.gameObject, false);
			NGUITools.SetActive(scnLabel.gameObject, false);
			NGUITools.SetActive(scnLockSprite.gameObject, false);
			NGUITools.SetActive(scnPriceBKSprite.gameObject, false);
		} else {
			for (int i = 0; i < mScnMarkCtrlNames.Length; i++)
			{
				GameObject scnMark = Util.FindChild(page.gameObject, mScnMarkCtrlNames[i], true);
				UICheckbox scnMarkCheckBox = scnMark.GetComponent<UICheckbox>();
				NGUITools.SetActive(scnMarkCheckBox.gameObject, false);
			}
			NGUITools.SetActive(scnMoneySprite.gameObject, true);
			NGUITools.SetActive(scnLabel.gameObject, true);
			scnLabel.text = GD.mBuyScenePrice[index].ToString();
			NGUITools.SetActive(scnLockSprite.gameObject, true);
			NGUITools.SetActive(scnPriceBKSprite.gameObject, true);
		}
	}
	
	/// <summary>
	/// The prev and next buttons and side panels are shown or hidden by page index alone. The
	/// buttons are enabled only when bEnable is also true. On page 0 the prev side is hidden, and
	/// on the last page the next side is hidden.
	/// </summary>
	private void EnableAllButton(bool bEnable)
	{
		mTouchPanel.isTouchEnabled = bEnable;
		UIImageButtonEnabler.EnableImageButton(mStartBtn.gameObject, bEnable);
		UIImageButtonEnabler.EnableImageButton(mPrevBtn.gameObject, bEnable && (mPageIndex > 0 && mPageIndex < mScnImgNames.Length));
		NGUITools.SetActive(mPrevBtn.gameObject, (mPageIndex > 0 && mPageIndex < mScnImgNames.Length));
		UIImageButtonEnabler.EnableImageButton(mNextBtn.gameObject, bEnable && (mPageIndex >= 0 && mPageIndex < mScnImgNames.Length - 1));
		NGUITools.SetActive(mNextBtn.gameObject, (mPageIndex >= 0 && mPageIndex < mScnImgNames.Length - 1));
		UIImageButtonEnabler.EnableImageButton(mBackBtn.gameObject, bEnable);
		UIImageButtonEnabler.EnableImageButton(mEvaluateBtn.gameObject, bEnable);
		UIImageButtonEnabler.EnableImageButton(mUpdateBtn.gameObject, bEnable);
		
		NGUITools.SetActiveSelf(mPrevPage.gameObject, (mPageIndex > 0 && mPageIndex < mScnImgNames.Length));
		NGUITools.SetActiveSelf(mNextPage.gameObject, (mPageIndex >= 0 && mPageIndex < mScnImgNames.Length - 1));
	}

	private void msgNoEnoughMoneyBack()
	{
		Debug.Log("SceneSelect::msgNoEnoughMoneyBack");

		// Closing the money panel also turns back on the buttons that msgClickTouch turned off.
		msgOpenMoneyPanel(false);
		EnableAllButton(true);
	}
    
	/// <summary>
	/// Switched on together with the money panel and off when it closes. Nothing happens if the
	/// touch panel has no ColorScaler.
	/// </summary>
	private void EnableColorScaler(bool enable)
	{
		ColorScaler scaler = mTouchPanel.GetComponent<ColorScaler>(); 
		if (scaler != null)
		{
			scaler.enabled = enable;
		}
	}

    private void msgOpenMoneyPanel(bool open)
    {
        // The flag is stored even when the panel reference is missing, so OnEscape still follows
        // it.
        mOpenMoneyPanel = open;
        if (mNoEnoughMoney != null)
        {
            mNoEnoughMoney.enabled = open;
        }
        
		if (mMoneyBack != null)
        {
			UIImageButtonEnabler.EnableImageButton(mMoneyBack.gameObject, open);
        }
		
		EnableColorScaler(open);
    }
}
