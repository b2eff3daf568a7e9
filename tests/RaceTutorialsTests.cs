/*
 * Plays the race scene at given tutorial stages: driving cars by name, reading the buttons offered
 * by the rankings, and checking what the save file, the gas meter, the map jump and the analytics
 * events hold afterwards. The second test checks that a race started outside the career is left as
 * a normal race.
 */
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;
using static Play;
using State = SaveGame.TutorialInfo.MaintutorialState;

public class RaceTutorialsTests
{
	[Fact]
	public void BossRaceLosingLocksTheExitsAndNextMovesToTheShopStage()
	{
		Race(State.Bosses);
		RaceState race = Get<RaceState>("raceState");
		Assert.Equal(0.35f, Alpha("Money"));
		Assert.Equal(0.35f, Alpha("Money2"));
		// In the tutorial boss race the pause menu's exit and retry buttons are hidden and the
		// player's car has no VehicleFeedback.
		Assert.False(race.statePause.pauseMenu.exitButton.gameObject.activeSelf || race.statePause.pauseMenu.retryButton.gameObject.activeSelf);
		Assert.Null(race.carUser.GetComponent<VehicleFeedback>());
		RaceScene.Drive("You", 18);
		Assert.Equal("Next", RaceScene.Rankings());
		// Nothing is saved until Next moves the stage on to Shop.
		Assert.Null(Saved());
		Tap("Next");
		Assert.Equal(State.Shop, Saved().tutorialInfo.mainTutorialState);
		Assert.False(MenuState2.jumpToMap);
	}

	[Fact]
	public void RaceOutsideTheCareerLeavesEverythingAlone()
	{
		Race(State.Bosses, true);
		Assert.Null(Object.FindObjectOfType<TutorialBossRaceLosing>());
		Assert.Equal(1f, Alpha("Money"));
		Assert.NotNull(Get<RaceState>("raceState").carUser.GetComponent<VehicleFeedback>());
		RaceScene.Drive("You", 18);
		// Outside the career, MainMenu is offered as well, and Next jumps to the map without
		// writing a save.
		Assert.Equal("MainMenu, Next", RaceScene.Rankings());
		Tap("Next");
		Assert.Null(Saved());
		Assert.True(MenuState2.jumpToMap);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void BossRaceWinningRefillsGasAfterALostRaceAndNextMovesToTheEndStage(bool _lost)
	{
		Race(State.Shop);
		if (_lost)
			RaceScene.Drive("Rival1", 18);
		RaceScene.Drive("You", 18);
		Assert.Equal(_lost ? "Retry, Next" : "Next", RaceScene.Rankings());
		Shows(_lost ? "MESSAGE_TUTORIAL_SHOP_RACE_LOST [OK]" : "none", "nothing");
		if (_lost)
		{
			// Confirming the lost-race message is expected to add one unit of gas.
			int gas = Blackboard.Instance.gasMeter.GetNumUnits();
			Tap("OK");
			Assert.Equal(gas + 1, Blackboard.Instance.gasMeter.GetNumUnits());
		}
		Tap("Next");
		Assert.Equal(State.End, Saved().tutorialInfo.mainTutorialState);
	}

	[Fact]
	public void CheckCurvesSendsThePlayersWrongWayCountAndPositionOncePerLapForThreeLaps()
	{
		Race(State.Done);
		RaceScene.Drive("Rival1", 3);
		RaceScene.Drive("Rival2", -1);
		RaceScene.Drive("You", 3);
		RaceScene.Drive("You", -1);
		RaceScene.Drive("You", 1);
		for (int lap = 0; lap < 3; lap++)
			RaceScene.Drive("You", 6);
		// Expects one wrong-way count and one position event per lap, for three laps, in this
		// order.
		Assert.Equal(new[]
		{
			"Tutorial:18:Lap_1_Curve1:OppositeDirection 0", "Tutorial:18:Lap_1_Curve1:Position 2",
			"Tutorial:27:Lap_2_Curve1:OppositeDirection 1", "Tutorial:27:Lap_2_Curve1:Position 1",
			"Tutorial:36:Lap_3_Curve1:OppositeDirection 1", "Tutorial:36:Lap_3_Curve1:Position 1"
		}, GameAnalytics.sent);
	}
}
