using UnityEngine;

/// <summary>
/// Cupcake Taster - Store Scene
/// </summary>
public class SceneStore : Scene
{
	public UILabel mMoneyLabel;
	public UIImageButton mPrevPage;
	public UIImageButton mNextPage;
	public UICheckbox[] mPageMarks;
	
	private int mPageIndex;
	
	// item
	public UISprite[] mItems;
	public UILabel[] mPrices;
	public UIImageButton[] mBuyBtn;
	public string[] mItemImages;
	
	// panel buttons
	public UIPanel mPanel;
	public UIImageButton[] mPanelButtons;
	
	// no enough money panel
	public UIPanel mNoEnoughMoney;
	public UIImageButton mMoneyBack;
	private bool mOpenMoneyPanel;
	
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
		// initialize page index is 0
		mPageIndex = 0;
		UpdatePage();
	}
	
	/// <summary>
	/// Will be called by Unity upon Update
	/// </summary>
	protected override void Update()
	{
		base.Update();
	}
	
	/// <summary>
	/// Escape closes the money panel first; otherwise it leaves the store.
	/// </summary>
	protected override void OnEscape()
	{
		if (mOpenMoneyPanel)
		{
			msgNoEnoughMoneyBack();
		} else {
			msgBack(null);
		}
	}
	
	/// <summary>
	/// UpdatePage : update cover with mPageIndex
	/// </summary>
	private void UpdatePage()
	{
		// make sure index is valid
		int index = mPageIndex;
		// The page count is mPageMarks.Length. The index is clamped into range here, so prev and
		// next may overshoot freely. With no marks the index ends at 0.
		if (index >= mPageMarks.Length) {index = mPageMarks.Length - 1;}
		if (index < 0) {index = 0;}
		mPageIndex = index;
		
		// update page flag
		for (int i = 0; i < mPageMarks.Length; i++)
		{
			if (mPageMarks[i] != null)
			{
				if (i == mPageIndex)
				{
					mPageMarks[i].isChecked = true;
				} else {
					mPageMarks[i].isChecked = false;
				}
			}
		}
		
		// update prev and next button
		if (mPrevPage != null)
		{
			UIImageButtonEnabler.EnableImageButton(mPrevPage.gameObject, (mPageIndex > 0 && mPageIndex < mPageMarks.Length));
		}
		
		if (mNextPage != null)
		{
			UIImageButtonEnabler.EnableImageButton(mNextPage.gameObject, (mPageIndex >= 0 && mPageIndex < mPageMarks.Length - 1));
		}
		
		// update page content
		int start = mItems.Length * mPageIndex;
		int itemIndex = 0;
		
		for (int i = 0; i < mItems.Length; i++)
		{
			itemIndex = start + i;
			
			// On the last page, slots past the end of mItemImages have their image, price and buy
			// button hidden.
			if (itemIndex < mItemImages.Length)
			{
				// show image
				mItems[i].enabled = true;
				mItems[i].spriteName = mItemImages[itemIndex];
				mItems[i].MakePixelPerfect();
				
				// show buy button
				mPrices[i].text = GD.mBuyToyItemPrice[itemIndex].ToString();
				// Bought items lose their buy button.
				UIImageButtonEnabler.EnableImageButton(mBuyBtn[i].gameObject, !GD.mBuyToyItemState[itemIndex]);
				NGUITools.SetActive(mBuyBtn[i].gameObject, !GD.mBuyToyItemState[itemIndex]);
			} else {
				mItems[i].enabled = false;
				mPrices[i].text = "";
				NGUITools.SetActive(mBuyBtn[i].gameObject, false);
			}
		}
		mMoneyLabel.text = GD.mMoney.ToString();
	}
	
	// msg
	/// <summary>
	/// msgBack : process with back button
	/// </summary>
	private void msgBack(UnityEngine.Object obj)
	{
		Debug.Log("SceneStore::msgBack");
		
		// disable back button
		UIImageButtonEnabler.EnableImageButton(obj, false);
		
		LoadLevel(GD.SCN_STATION);
	}
	
	/// <summary>
	/// msgPrevPage : process with prev button
	/// </summary>
	private void msgPrevPage(UnityEngine.Object obj)
	{
		Debug.Log("SceneStore::msgPrevPage");
		
		// pervious page
		mPageIndex--;
		UpdatePage();
	}
	
	/// <summary>
	/// msgNextPage : process with next button
	/// </summary>
	private void msgNextPage(UnityEngine.Object obj)
	{
		Debug.Log("SceneStore::msgNextPage");
		
		// next page
		mPageIndex++;
		UpdatePage();
	}
	
	/// <summary>
	/// buy : and item
	/// </summary>
	private void msgBuy1()
	{
		// msgBuy1 to msgBuy3 map to slots 0 to 2 of the current page.
		Buy(0);
	}
	
	private void msgBuy2()
	{
		Buy(1);
	}
	
	private void msgBuy3()
	{
		Buy(2);
	}
	
	private void Buy(int index)
	{
		Debug.Log("SceneStore::msgBuy");
		
		// Same slot-to-item mapping as UpdatePage. Money equal to the price is enough to buy.
		int itemIndex = mItems.Length * mPageIndex + index;
		
		// enough money to buy
		if (GD.mMoney < GD.mBuyToyItemPrice[itemIndex])
		{
			// no enough money
			msgOpenMoneyPanel(true);
			// Panel buttons stay off until msgNoEnoughMoneyBack.
			EnableAllButton(false);
		} else {
			// enough money
			GD.mMoney -= GD.mBuyToyItemPrice[itemIndex];
			GD.mBuyToyItemState[itemIndex] = true;
            GD.UpdateRecords();
            // The refresh hides the new item's buy button and shows the reduced balance.
            UpdatePage();
		}
	}
	
	private void msgNoEnoughMoneyBack()
	{
		Debug.Log("SceneStore::msgNoEnoughMoneyBack");
		
		msgOpenMoneyPanel(false);
		EnableAllButton(true);
	}
	
	private void msgOpenMoneyPanel(bool open)
    {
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
	
	private void EnableColorScaler(bool enable)
	{
		ColorScaler scaler = mPanel.GetComponent<ColorScaler>(); 
		if (scaler != null)
		{
			scaler.enabled = enable;
		}
	}
	
	private void EnableAllButton(bool bEnable)
	{
		Debug.Log("SceneStore:EnableAllButton");
		for (int i = 0; i < mPanelButtons.Length; i++)
		{
			if (mPanelButtons[i] != null)
			{
				UIImageButtonEnabler.EnableImageButton(mPanelButtons[i].gameObject, bEnable);
			}
		}
	}
}
