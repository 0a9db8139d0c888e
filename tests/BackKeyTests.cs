/*
 * Drives scenes with the Escape key and checks that each press closes the innermost open panel
 * first. Each assert therefore depends on the presses before it. A scene with no panel open goes
 * back to the station, or asks to exit where it is the station or a race.
 */
using UnityEngine;
using Xunit;

/// <summary>What the back key does in each scene, in its order.</summary>
public class BackKeyTests
{
	/// <summary>
	/// One press is Escape followed by a frame step, so the scene reacts before the asserts read
	/// its state.
	/// </summary>
	static void Back()
	{
		Commands.Key(KeyCode.Escape);
		Commands.Frame();
	}

	[Fact]
	public void StationClosesExitThenSettingsThenAttendanceThenAsksToExit()
	{
		World.Load(GD.SCN_STATION);
		MainPanel panel = World.Get<MainPanel>("MainPanel");
		panel.SendMessage("msgOpenSettingPanel", true);
		panel.SendMessage("msgOpenExitPanel", true);

		// Exit was opened last, so it closes first and settings stays open.
		Back();
		Assert.False(panel.isOpenExitPanel);
		Assert.True(panel.isOpenSettingPanel);
		// Closing settings leaves the attendance panel, which came up with the station. Once that
		// closes, the fourth press asks to exit, and StartBtn is off behind the prompt.
		Back();
		Assert.False(panel.isOpenSettingPanel);
		Assert.True(panel.isOpenContinuousPanel);
		Back();
		Assert.False(panel.isOpenContinuousPanel);
		Back();
		Assert.True(panel.isOpenExitPanel);
		Assert.False(World.Enabled("StartBtn"));
	}

	[Theory]
	[InlineData("scnStore", "Store", true)]
	[InlineData("scnSelect", "Select", true)]
	[InlineData("scnResult", "Result", false)]
	[InlineData(Scenes.RECORD, "Record", false)]
	public void BackClosesTheMoneyPanelElseReturnsToTheStation(string level, string root, bool moneyPanel)
	{
		World.Load(level);
		// Store and Select open the money panel by message. Escape must close it without leaving
		// the scene, and only the next press returns to the station.
		if (moneyPanel)
		{
			GameObject.Find(root).SendMessage("msgOpenMoneyPanel", true);
			Back();
			Assert.False(World.Get<UIPanel>("NoMoneyPanel").enabled);
			Assert.Equal(level, Application.loadedLevelName);
		}

		Back();
		Assert.Equal(GD.SCN_STATION, Application.loadedLevelName);
	}

	[Fact]
	public void RaceClosesTheExitPromptThenTheCountPanelElseAsksToExit()
	{
		World.Load(GD.SCN_RACE00);
		GamePanel panel = World.Get<GamePanel>("GamePanel");

		Back();
		Assert.True(panel.isOpenExitPanel);
		Assert.False(World.Enabled("PutMoneyBtn"));
		Back();
		Assert.False(panel.isOpenExitPanel);
		Assert.True(World.Enabled("PutMoneyBtn"));

		// With the count panel open, Escape is expected to close it without raising the exit
		// prompt.
		GameObject.Find("Race").SendMessage("msgCount");
		Back();
		Assert.False(panel.isOpenCountPanel);
		Assert.False(panel.isOpenExitPanel);
	}
}
