/*
 * Walks whole jobs through the running scenes by clicks, taps, drags and waits. It covers the
 * station's bonus, settings and exit prompt, and the store and machine select with their coin
 * checks. It also covers a won and a lost round, the result, record and inventory screens, and a
 * charge reported by the payment SDK. The waits give turns, drops and scene loads time before the
 * asserts. Several tests set GD's fields in the callback passed to World.Load, so the scene starts
 * with those values.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test a job, through the scenes as the program builds them.</summary>
public class JobTests
{
	[Fact]
	public void StationPaysTheBonusStoresSettingsAndAsksBeforeQuitting()
	{
		// Booted fresh, the station shows 200 coins and offers a bonus of 100. Both station tests
		// close the bonus panel before anything else.
		World.Boot(GD.SCN_STATION);
		Assert.Equal("200", World.Text("MainPanel/Money"));
		Assert.Equal("100", World.Text("ContinuousPanel/Bonus"));

		Commands.Click("ContinuousOkBtn");
		Commands.Click("SettingBtn");
		Commands.Click("MusicSwitch");
		Commands.Click("SoundSwitch");
		Commands.Click("SettingBackBtn");
		// With both switches off, sound volume is 0 and the station music stops. After the restart
		// the off settings load again, and a play request keeps the music silent.
		Assert.Equal(0.0f, NGUITools.soundVolume);
		Assert.False(World.Get<AudioSource>("Station").isPlaying);
		World.Restart();
		GD.Load();
		Assert.False(GD.mMusic || GD.mSound);
		GameObject.Find("Station").SendMessage("msgPlayMusic", true);
		Assert.False(World.Get<AudioSource>("Station").isPlaying);

		// The exit prompt disables StoreBtn while open. NoBtn restores it, and YesBtn sets
		// Host.quit.
		Commands.Click("ExitBtn");
		Assert.True(World.Get<MainPanel>("MainPanel").isOpenExitPanel);
		Assert.False(World.Enabled("StoreBtn"));
		Commands.Click("NoBtn");
		Assert.True(World.Enabled("StoreBtn"));
		Commands.Click("ExitBtn");
		Commands.Click("YesBtn");
		Assert.True(Host.quit);
	}

	[Theory]
	[InlineData("StoreBtn", "scnStore")]
	[InlineData("ResultBtn", "scnResult")]
	[InlineData("StartBtn", "scnSelect")]
	public void StationLeadsToItsScreens(string button, string level)
	{
		World.Load(GD.SCN_STATION);
		Commands.Click("ContinuousOkBtn");
		Commands.Click(button);
		// The frame step lets the level change take effect before the loaded name is read.
		Commands.Frame();

		Assert.Equal(level, Application.loadedLevelName);
	}

	[Fact]
	public void StoreSellsForTheCoinsAndRefusesTooFew()
	{
		// The setup gives 300 coins. BuyBtn1 takes 200, leaving 100, marks item 0 bought and
		// removes its button.
		World.Load(GD.SCN_STORE, () => { GD.Load(); GD.mMoney = 300; });

		Commands.Click("BuyBtn1");
		Assert.Equal(100, GD.mMoney);
		Assert.True(GD.mBuyToyItemState[0]);
		Assert.Null(GameObject.Find("BuyBtn1"));
		Assert.Equal("100", World.Text("StorePanel/Money"));

		// At 100 coins BuyBtn2 is refused and the money stays. The money panel opens, BackBtn is
		// disabled, and the money label's red channel drops to 0.5 until MoneyBackBtn closes the
		// panel.
		Commands.Click("BuyBtn2");
		Assert.Equal(100, GD.mMoney);
		Assert.True(World.Get<UIPanel>("NoMoneyPanel").enabled);
		Assert.False(World.Enabled("BackBtn"));
		Assert.Equal(0.5f, World.Get<UILabel>("StorePanel/Money").color.r);
		Commands.Click("MoneyBackBtn");
		Assert.False(World.Get<UIPanel>("NoMoneyPanel").enabled);
		Assert.Equal(1.0f, World.Get<UILabel>("StorePanel/Money").color.r);
		Assert.True(World.Enabled("BackBtn"));

		// Cutting the images to five leaves the next page's third slot empty, with no buy button
		// and an empty price.
		World.Get<SceneStore>("Store").mItemImages = GD.mBuyToyItemName.Take(5).ToArray();
		Commands.Click("NextBtn");
		Assert.Equal("A013", World.Get<UISprite>("Item2").spriteName);
		Assert.Null(GameObject.Find("BuyBtn3"));
		Assert.Equal("", World.Text("Price3"));
	}

	[Fact]
	public void SelectEntersAnOwnedMachineThroughTheLoadingScreen()
	{
		// Machine 0 is owned, so StartBtn goes through the loading scene and, after about two
		// seconds, into the race with 100 coins left.
		World.Load(GD.SCN_SELECT);
		Assert.Equal("name00", World.Get<UISprite>("MainPage/Name").spriteName);
		Commands.Click("StartBtn");
		Commands.Frame();
		Assert.Equal(GD.SCN_LOADING, Application.loadedLevelName);

		Commands.Wait(2.1f);
		Assert.Equal(GD.SCN_RACE00, Application.loadedLevelName);
		Assert.Equal(100, GD.mMoney);
	}

	[Fact]
	public void SelectSellsALockedMachineOnce()
	{
		World.Load(GD.SCN_SELECT, () => { GD.Load(); GD.mMoney = 250; });
		// With 250 coins and a price of 200, the first entry leaves 50 and marks machine 1 owned.
		// The second entry still leaves 50, so the price is charged once.
		Assert.Equal("200", World.Text("NextPage/Price"));

		// The first entry buys the machine; the second costs nothing.
		for (int entry = 0; entry < 2; entry++)
		{
			Commands.Click("NextBtn");
			Commands.Wait(1.1f);
			Commands.Click("StartBtn");
			Assert.Equal(50, GD.mMoney);
			Assert.True(GD.mBuySceneState[1]);
			Commands.Wait(2.2f);
			Assert.Equal(GD.SCN_RACE01, Application.loadedLevelName);

			// The select scene is reloaded and stepped two frames before the next pass clicks
			// again.
			Application.LoadLevel(GD.SCN_SELECT);
			Commands.Frame();
			Commands.Frame();
		}
	}

	[Fact]
	public void SelectOpensTheMoneyPanelForTooFewCoins()
	{
		World.Load(GD.SCN_SELECT);
		// A leftward drag turns to the next machine (bg01) and a rightward one turns back (bg00).
		// A tap near the left edge turns forward again. Each step waits out the turn.
		Commands.Drag(700, 100);
		Commands.Wait(1.1f);
		Assert.Equal("bg01", World.Get<UISprite>("Background").spriteName);
		Commands.Drag(100, 700);
		Commands.Wait(1.1f);
		Assert.Equal("bg00", World.Get<UISprite>("Background").spriteName);
		Commands.Tap(100, 320);
		Commands.Wait(1.1f);
		Assert.Equal("bg01", World.Get<UISprite>("Background").spriteName);

		// A tap in the middle of machine 1's page with too few coins opens the money panel instead
		// of buying or leaving.
		Commands.Tap(480, 320);
		Assert.True(World.Get<UIPanel>("NoMoneyPanel").enabled);
		Assert.False(GD.mBuySceneState[1]);
		Assert.Equal(GD.SCN_SELECT, Application.loadedLevelName);
	}

	static void UntilDropped()
	{
		// Waits until the catcher reports CS_NONE, which both round tests treat as the end of the
		// claw's trip.
		Catcher catcher = World.Get<Catcher>("Catcher");
		World.Until(() => catcher.GetCatcherState() == CATCHER_STATE.CS_NONE);
	}

	[Fact]
	public void ARoundWithAToyInTheChuteWins()
	{
		// LowerClaw returns the placed toys. Toy 1 is hit by CrookCheck, hangs under it after 0.6
		// s and loses its parent when the claw finishes.
		GameObject toy = World.LowerClaw()[1];
		Assert.True(World.Get<AudioSource>("Race").isPlaying);
		int kind = System.Array.IndexOf(GD.KEY_TOYTYPE, toy.GetComponent<Toy>().mToyType);
		Commands.Hit("CrookCheck", toy.name + "/Body");
		Commands.Wait(0.6f);
		Assert.Equal("CrookCheck", toy.transform.parent.name);
		UntilDropped();
		Assert.Null(toy.transform.parent);

		// Landing in SuccessRegion counts one toy of its kind, one win and one streak step. It
		// also plays the effect, turns the toy and records its kind in the result slot.
		Commands.Hit("SuccessRegion", toy.name + "/Body");
		Assert.Equal(1, GD.mToyCount[kind]);
		Assert.Equal(1, GD.mSuccessCnt);
		Assert.Equal(1, GD.mContinuousSuccessCount);
		Assert.True(World.Get<Sprite>("SuccessEffect").IsPlaying());
		Commands.Wait(0.5f);
		Assert.NotEqual(0.0f, toy.transform.eulerAngles.y);
		int slot = GD.mToyResultPos;
		Assert.Equal(kind, GD.mCatchToyKindIndex[slot]);

		// The toy completes the set: the count panel opens and pays the all-catch coins once.
		for (int i = 0; i < 4; i++) GD.mCatchToyKindState[i] = i != slot;
		Commands.Tap(480, 320);
		Commands.Wait(1.2f);
		Assert.True(GD.mCatchToyKindState[slot]);
		Assert.Equal(GD.TOY_RESULT[kind], World.Get<UISprite>("Result" + (slot + 1)).spriteName);
		Assert.True(World.Get<GamePanel>("GamePanel").isOpenCountPanel);
		// Money is 99 plus mAllCatchMoney both here and after CountOkBtn, so the all-catch coins
		// are added once.
		Assert.Equal(99 + GD.mAllCatchMoney, GD.mMoney);
		Assert.Equal(GD.mMoney.ToString(), World.Text("GamePanel/Money"));
		Commands.Click("CountOkBtn");
		Commands.Wait(0.5f);
		Assert.Equal(99 + GD.mAllCatchMoney, GD.mMoney);
		Assert.True(World.Enabled("PutMoneyBtn"));
	}

	[Fact]
	public void AnEmptyClawLosesAndTheBrokenStreakEarnsItsTitle()
	{
		World.LowerClaw();
		// The streak is set before Escape opens the exit prompt while the empty claw finishes.
		// Breaking a streak of 2 sets title index 1.
		GD.mContinuousSuccess = true;
		GD.mContinuousSuccessCount = 2;
		Commands.Key(KeyCode.Escape);
		UntilDropped();
		Commands.Wait(0.2f);

		Assert.True(GD.mDesignationState[1]);
		Assert.NotNull(GameObject.Find("GamePanel/Fail"));
		// No coin goes in behind the exit prompt; closing it offers the button again.
		Assert.False(World.Enabled("PutMoneyBtn"));
		Commands.Key(KeyCode.Escape);
		Assert.True(World.Enabled("PutMoneyBtn"));
		Assert.Equal(0, GD.mSuccessCnt);
		// One play and no win are counted.
		Assert.Equal(1, GD.mPlayCnt);

		// With no coins, PutMoneyBtn must not open the catch panel.
		GD.mMoney = 0;
		Commands.Click("PutMoneyBtn");
		Assert.False(World.Get<GamePanel>("GamePanel").isOpenCatchPanel);
	}

	[Fact]
	public void ResultPagesShowCaughtToysAndEarnedTitles()
	{
		// The setup picks Chinese and marks toy 1 caught and title 0 earned before the scene
		// starts, so the pages show those states.
		World.Load(GD.SCN_RESULT, () => { Application.systemLanguage = SystemLanguage.Chinese; GD.Load(); GD.mToyCount[1] = 1; GD.mDesignationState[0] = true; });
		Assert.Equal("A001a", World.Get<UISprite>("Item1").spriteName);
		Assert.Equal("A002", World.Get<UISprite>("Item2").spriteName);
		Assert.False(World.Enabled("PrevBtn"));

		// Two NextBtn clicks reach the third and last page: Page3 is checked and NextBtn is off.
		// The earned and unearned titles are expected to use different sprite names.
		Commands.Click("NextBtn");
		Commands.Click("NextBtn");
		Assert.Equal("titleFirst_cn", World.Get<UISprite>("Item4").spriteName);
		Assert.Equal("titleSecond_bg_cn", World.Get<UISprite>("Item5").spriteName);
		Assert.True(World.Get<UICheckbox>("Page3").isChecked);
		Assert.False(World.Enabled("NextBtn"));
	}

	[Fact]
	public void RecordShowsThePlayAndWinCounts()
	{
		World.Load(Scenes.RECORD, () => { GD.mPlayCnt = 7; GD.mSuccessCnt = 3; });

		Assert.Equal("7", World.Text("PlayCnt"));
		Assert.Equal("3", World.Text("SuccessCnt"));
	}

	[Fact]
	public void InventoryEquipsListedItemsAndSwapsOnClick()
	{
		World.Load(Scenes.INVENTORY);
		// draggedItem is static, so it is cleared first. An item left held from an earlier test
		// would change what the slot clicks do.
		UIItemSlot.draggedItem = null;
		InvEquipment equipment = World.Get<InvEquipment>("Equipment");
		Assert.Equal("Sword", equipment.GetItem(InvBaseItem.Slot.Weapon).baseItem.name);
		Assert.Equal("Armor", equipment.GetItem(InvBaseItem.Slot.Body).baseItem.name);

		var slots = new[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Body, InvBaseItem.Slot.Head };
		InvGameItem[] before = slots.Select(equipment.GetItem).ToArray();
		// RandomItemBtn is expected to change exactly one of the four slots.
		Commands.Click("RandomItemBtn");
		Assert.Single(slots.Where((s, i) => equipment.GetItem(s) != before[i]));

		InvGameItem sword = equipment.GetItem(InvBaseItem.Slot.Weapon);
		// Clicking the weapon slot and then StorageSlot2 moves the sword into storage index 1. The
		// weapon slot is left empty and the storage slot shows the sword's name.
		Commands.Click("WeaponSlot");
		Commands.Click("StorageSlot2");
		Assert.Null(equipment.GetItem(InvBaseItem.Slot.Weapon));
		Assert.Same(sword, World.Get<UIItemStorage>("Storage").GetItem(1));
		Assert.Equal(sword.name, World.Text("StorageSlot2"));
	}

	[Fact]
	public void PaymentReportsACharge_Unpaid()
	{
		World.Boot(GD.SCN_LOADING);
		// Before any charge, product 3 reports no result. After doCharge the log gets a "not paid"
		// line for it and the result turns to failed.
		Assert.Equal(PaymentResultCode.PAYMENT_NORESULT, PaymentSDK.getInstance.getResult(3));

		PaymentSDK.getInstance.doCharge(3);

		Assert.Contains("2,3,not paid", World.Log);
		Assert.Equal(PaymentResultCode.PAYMENT_FAILED, PaymentSDK.getInstance.getResult(3));
	}
}
