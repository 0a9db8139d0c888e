/*
 * Checks GD's static fields and checks against the program's rules. It covers saved records coming
 * back after a restart, clamping on load, the attendance bonus, titles for broken streaks,
 * top-ups, fail rates, the language choice and toys of unknown type. The asserts read outcomes
 * straight from GD's fields after each call.
 */
using System;
using UnityEngine;
using Xunit;

public class GDTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so World.Fresh runs before every one.
	/// </summary>
	public GDTests() { World.Fresh(); }

	[Fact]
	public void RecordsSurviveARestartThroughThePlayerPrefsFile()
	{
		GD.Load();
		GD.mMoney = 123;
		GD.mToyCount[4] = 2;
		GD.mDesignationState[1] = true;
		GD.mBuyToyItemState[3] = true;
		GD.mBuySceneState[2] = true;
		GD.mMusic = false;
		GD.Save();

		// The restart sits between save and load, so passing shows the values were read back
		// rather than left in memory.
		World.Restart();
		GD.Load();

		Assert.Equal(123, GD.mMoney);
		Assert.Equal(2, GD.mToyCount[4]);
		Assert.True(GD.mDesignationState[1]);
		Assert.True(GD.mBuyToyItemState[3]);
		Assert.True(GD.mBuySceneState[2]);
		Assert.False(GD.mMusic);
	}

	[Fact]
	public void LoadClampsNegativeCountsAndKeepsTheFreeMachineOwned()
	{
		// Negative stored money and count are expected to load as 0, and scene 0 stays owned even
		// when stored as 0.
		PlayerPrefs.SetInt("Money", -5);
		PlayerPrefs.SetInt("A002", -3);
		PlayerPrefs.SetInt("Scene0", 0);
		GD.Load();

		Assert.Equal(0, GD.mMoney);
		Assert.Equal(0, GD.mToyCount[1]);
		Assert.True(GD.mBuySceneState[0]);
	}

	[Theory]
	[InlineData(-1, 0, 1, 100)]		// first visit of the next day: day 1 pays 100
	[InlineData(0, 3, 3, 0)]		// the same day again: nothing
	[InlineData(-3, 4, 0, 0)]		// a gap: the streak starts over, nothing paid
	[InlineData(-1, 6, 7, 300)]		// past the sixth day the last bonus is paid
	public void AttendanceBonus(int lastDayOffset, int streak, int expectedStreak, int expectedBonus)
	{
		GD.Load();
		GD.mMoney = 50;
		GD.mContinuousDay = (ushort)streak;
		// The last visit is set relative to now. For example, offset -1 with streak 6 expects
		// streak 7, 300 paid and money 350. Every case expects the last day to move to today.
		GD.mLastDay = DateTime.Now.AddDays(lastDayOffset).ToBinary();

		bool paid = GD.CheckContinuousDay();

		Assert.Equal(expectedBonus > 0, paid);
		Assert.Equal(expectedStreak, GD.mContinuousDay);
		Assert.Equal(50 + expectedBonus, GD.mMoney);
		Assert.Equal(DateTime.Now.Date, DateTime.FromBinary(GD.mLastDay).Date);
	}

	[Fact]
	public void AFailureAfterAStreakLongerThanTheTitlesEarnsTheLast()
	{
		GD.mContinuousSuccess = true;
		// A streak of 9 runs past the titles and sets only index 5, the last. A streak of 2 sets
		// index 1 in AnEmptyClawLosesAndTheBrokenStreakEarnsItsTitle.
		GD.mContinuousSuccessCount = 9;

		GD.Failed();

		Assert.True(GD.mDesignationState[5]);
		Assert.Single(Array.FindAll(GD.mDesignationState, s => s));
		Assert.Equal(0, GD.mContinuousSuccessCount);
		Assert.False(GD.mContinuousSuccess);
	}

	[Fact]
	public void AFailureWithoutAStreakEarnsNothing()
	{
		GD.Failed();

		Assert.DoesNotContain(true, GD.mDesignationState);
	}

	[Theory]
	[InlineData(19, 39, true)]
	[InlineData(20, 20, false)]
	public void TopUpBelowTwentyCoinsOnly(int money, int expected, bool toppedUp)
	{
		GD.mMoney = money;

		Assert.Equal(toppedUp, GD.CheckEnterSceneMoney());
		Assert.Equal(expected, GD.mMoney);
	}

	[Fact]
	public void FailChecksNeverFailAtRateZeroAndAlwaysAtHundred()
	{
		// Repeating the checks 200 times exposes a check that only sometimes fails at rate 0 or
		// passes at 100.
		for (int i = 0; i < 200; i++)
		{
			GD.mLiftFailRate = GD.mMoveFailRate = GD.mFallFailRate = 0;
			Assert.False(GD.IsLiftFail() || GD.IsMoveFail() || GD.IsFallFail());
			GD.mLiftFailRate = GD.mMoveFailRate = GD.mFallFailRate = 100;
			Assert.True(GD.IsLiftFail() && GD.IsMoveFail() && GD.IsFallFail());
		}
	}

	[Theory]
	[InlineData(SystemLanguage.Chinese, Language.LANGUAGE_CHINESE)]
	[InlineData(SystemLanguage.Korean, Language.LANGUAGE_ENGLISH)]
	public void LanguageFollowsTheSystemLanguage(SystemLanguage system, Language expected)
	{
		// Korean is expected to give English.
		Application.systemLanguage = system;

		Assert.Equal(expected, GD.GetLang());
	}

	[Fact]
	public void AToyOfAnUnknownTypeCountsNothing()
	{
		var toy = new GameObject("toy").AddComponent<Toy>();
		toy.mToyType = "Z999";
		// With one play counted, an unknown type must leave every toy count, the success count and
		// the streak flag unchanged.
		GD.mPlayCnt = 1;

		GD.Successed(toy.gameObject);

		Assert.DoesNotContain(GD.mToyCount, c => c != 0);
		Assert.Equal(0, GD.mSuccessCnt);
		Assert.False(GD.mContinuousSuccess);
	}
}
