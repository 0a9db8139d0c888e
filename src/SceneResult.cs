/*
 * Shows a paged collection. mPageIndex chooses which slice of entries fills the fixed row of
 * mItems sprites, and the page marks and the previous and next buttons follow it. Start resets to
 * page zero, redraws and shows a banner ad. The previous and next handlers only step the index and
 * leave clamping to UpdatePage. Back closes the banner before it loads the station scene.
 */
using UnityEngine;

public class SceneResult : Scene {
	
	public UIImageButton mPrevPage;
	public UIImageButton mNextPage;
	public int mItemGetCount;
	public UISpriteNative[] mItems;
	public string[] mDesignation_df;
	public string[] mDesignation_cn;
	public string[] mDesignation_bg_df;
	public string[] mDesignation_bg_cn;
	public UICheckbox[] mPageMarks;
	private int mPageIndex;
	
	// Use this for initialization
	protected override void Start () {
		base.Start ();
		BGMManager bgm = GetComponent<BGMManager> ();
		if (bgm != null) {
			bgm.PlayRandom (true);
		}
		mPageIndex = 0;
		UpdatePage ();
		Adunion4Unity.Instance.showBannerAd(1);
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();
	}

	protected override void OnEscape() {
		msgBack(null);
	}
	
	private void UpdatePage() {
		// Clamps the index into the range 0 to mPageMarks.Length minus 1. With no page marks it
		// drops to -1 and is then raised back to 0.
		int page_index = mPageIndex;
		if (page_index >= mPageMarks.Length) {
			page_index = mPageMarks.Length - 1;
		}
		if (page_index < 0) {
			page_index = 0;
		}
		mPageIndex = page_index;
		for (int i = 0; i < mPageMarks.Length; i++) {
			if (mPageMarks[i] != null) {
				if (i == mPageIndex) {
					mPageMarks[i].isChecked = true;
				} else {
					mPageMarks[i].isChecked = false;
				}
			}
		}
		if (mPrevPage != null) {
			// Previous is enabled on every page but the first, and next on every page but the
			// last.
			UIImageButtonEnabler.EnableImageButton(mPrevPage.gameObject, mPageIndex > 0 && mPageIndex < mPageMarks.Length);
		}
		if (mNextPage != null) {
			UIImageButtonEnabler.EnableImageButton(mNextPage.gameObject, mPageIndex >= 0 && mPageIndex < mPageMarks.Length - 1);
		}
		// Each page shows mItems.Length entries, so with 6 slots page 2 starts at entry 12.
		int item_index = mItems.Length * mPageIndex;
		int item_no = 0;
		int designation_index = 0;
		for (int i = 0; i < mItems.Length; i++) {
			item_no = item_index + i;
			
			UISprite item = mItems[i].GetComponent<UISprite>();
			// A toy whose collected count reaches mItemGetCount shows its image. Otherwise the
			// RESULT_BG image is used while item_no is inside that table.
			if (item_no < GD.KEY_TOYTYPE.Length && GD.mToyCount[item_no] >= mItemGetCount) {
				item.enabled = true;
				mItems[i].enabled = true;
				mItems[i].defaultImageName = GD.KEY_TOYTYPE[item_no];
				mItems[i].chineseImageName = GD.KEY_TOYTYPE[item_no];
				mItems[i].Reset();
			} else if (item_no < GD.RESULT_BG.Length) {
				item.enabled = true;
				mItems[i].enabled = true;
				mItems[i].defaultImageName = GD.RESULT_BG[item_no];
				mItems[i].chineseImageName = GD.RESULT_BG[item_no];
				mItems[i].Reset();
			} else {
				// Designation entries come after the toy types: with 18 toy types, item_no 20 maps
				// to designation 2, which shows its earned image or its background image.
				designation_index = item_no - GD.KEY_TOYTYPE.Length;

				if (designation_index < GD.KEY_DESIGNATION.Length) {
					item.enabled = true;
					mItems[i].enabled = true;

					if (GD.mDesignationState[designation_index]) {
						mItems[i].defaultImageName = mDesignation_df[designation_index];
						mItems[i].chineseImageName = mDesignation_cn[designation_index];
					} else {
						mItems[i].defaultImageName = mDesignation_bg_df[designation_index];
						mItems[i].chineseImageName = mDesignation_bg_cn[designation_index];
					}
					mItems[i].Reset();
				} else {
					// Slots past the last designation are hidden.
					item.enabled = false;
					mItems[i].enabled = false;
				}
			}
		}
	}
	
	private void msgBack(UnityEngine.Object obj) {
		Debug.Log ("SceneResult::msgBack" );
		UIImageButtonEnabler.EnableImageButton(obj, false);
		Adunion4Unity.Instance.closeBannerAd();
		LoadLevel (GD.SCN_STATION);
	}
	
	private void msgPrevPage(UnityEngine.Object obj) {
		Debug.Log ("SceneResult::msgPrevPage" );
		mPageIndex -= 1;
		UpdatePage ();
	}
	
	private void msgNextPage(UnityEngine.Object obj) {
		Debug.Log ("SceneResult::msgNextPage" );
		mPageIndex += 1;
		UpdatePage ();
	}
}
