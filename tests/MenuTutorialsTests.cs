/*
 * Plays the menu stages of the main tutorial as a player would, using Play's helpers to start the
 * menu scene with a chosen save stage and build, tap buttons by name and check which pop-up is up
 * and which button the tutorial frames. Each test follows one stage from its first message to the
 * tap that ends it, and checks the save, money, analytics events and race handicaps that the stage
 * is expected to leave behind. Theories run the same path for each build (F1, offroad, boat) with
 * the texts and button names that differ between them.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;
using State = SaveGame.TutorialInfo.MaintutorialState;

public class MenuTutorialsTests
{
	[Theory]
	[InlineData(State.RacingSeries, TypeBuild.F1, "MESSAGE_TUTORIAL_LADDER_TRY_F1", "F1Race")]
	[InlineData(State.Offroad, TypeBuild.Dirt, "MESSAGE_TUTORIAL_OFFROAD_READY", "OffroadRace")]
	[InlineData(State.Boats, TypeBuild.Boat, "MESSAGE_TUTORIAL_BOAT_READY", "BoatRace")]
	public void RaceTutorialLeadsThroughCareerToTheTiersOneRace(State _state, TypeBuild _build, string _text, string _race)
	{
		Menu(_build, _state);
		// The pop-up is given as its text followed by its buttons in brackets, and "nothing" means
		// no button is framed.
		Shows("MESSAGE_TUTORIAL_LADDER_REAL_EVENT [OK]", "nothing");
		Tap("OK");
		Shows("none", "Career");
		// While the tutorial points at Career, Workshop is dimmed to 0.35 alpha; the tap on it
		// still lands, but the menu is expected to stay in StateMainMenu.
		Assert.Equal(0.35f, Alpha("Workshop"));
		Tap("Workshop");
		Assert.Equal("StateMainMenu", Get<MenuState2>("menuState2").fsm.GetCurrentState().GetType().Name);
		Tap("Career");
		Shows(_text + " [OK]", "nothing");
		Tap("OK");
		Shows("none", _race);
		// Passing false leaves out inactive objects, so this checks that the framed race is the
		// only active button left under the tier node.
		Assert.Equal(new[] { _race }, Get<TierNode>("tierNode").gameObject.GetComponentsInChildren<BoundingBoxButton>(false).Select(b => b.name));
		Tap(_race);
		Shows("none", "Go");
		Assert.True(Get<BoundingBoxButton>(_race).relativeHitPosition.magnitude < 1f, "the race button gets the hit on itself");
	}

	[Theory]
	[InlineData(TypeBuild.F1, "MESSAGE_TUTORIAL_BOSSES_TRY_BOSS", "F1Boss")]
	[InlineData(TypeBuild.Dirt, "MESSAGE_TUTORIAL_BOSSES_TRY_BOSS_OFFROAD", "OffroadBoss")]
	[InlineData(TypeBuild.Boat, "MESSAGE_TUTORIAL_BOSSES_TRY_BOSS_BOAT", "BoatBoss")]
	public void BossesTutorialHidesBossesUnderThePopUpThenLeadsToTheBuildsBoss(TypeBuild _build, string _text, string _boss)
	{
		Menu(_build, State.Bosses);
		Tap("OK");
		Tap("Career");
		Shows("MESSAGE_TUTORIAL_BOSSES_READY [OK]", "nothing");
		TierNode node = Get<TierNode>("tierNode");
		// The three boss buttons are hidden while the READY pop-up is up and are all shown after
		// its OK.
		Assert.False(node.F1Boss.gameObject.activeSelf || node.OffroadBoss.gameObject.activeSelf || node.BoatBoss.gameObject.activeSelf);
		Tap("OK");
		Assert.True(node.F1Boss.gameObject.activeSelf && node.OffroadBoss.gameObject.activeSelf && node.BoatBoss.gameObject.activeSelf);
		Assert.Null(Object.FindObjectOfType<TierIntro>());
		Shows(_text + " [OK]", "nothing");
		Tap("OK");
		Shows("none", _boss);
		Tap(_boss);
		Shows("none", "Go");
		Tap("Go");
		// The boss race of this stage is expected to get +10 on both handicap offsets, against -6
		// at the end of the shop stage.
		Assert.Equal(10f, Blackboard.Instance.raceConfig.handicapSettings.handicapOffset);
		Assert.Equal(10f, Blackboard.Instance.raceConfig.handicapSettings.hardPathOffset);
	}

	[Theory]
	[InlineData(TypeBuild.F1, Blackboard.ScenarioType.F1, "Chassis", "F1Boss")]
	[InlineData(TypeBuild.Boat, Blackboard.ScenarioType.WATER, "ChassisBoat", "BoatBoss")]
	public void ShopTutorialRunsTheWholeChain(TypeBuild _build, Blackboard.ScenarioType _scenario, string _chassis, string _boss)
	{
		// The callback sets decal 27 to level 3 before the first frames, and the next assert
		// expects the shop stage to have put it back to 0.
		Menu(_build, State.Shop, _save => _save.vehiclePartsStatus.Get(_scenario, "decal", 27).level = 3);
		SaveGame save = Blackboard.Instance.saveGame;
		Assert.Equal(0, save.vehiclePartsStatus.Get(_scenario, "decal", 27).level);
		foreach (string name in new[] { "OK", "Workshop", _chassis })
			Tap(name);
		Shows("none", "chassis_1");
		Tap("chassis_1");
		Tap("OK");
		Assert.Equal(1500, save.money);
		Shows("none", "Buy");
		foreach (string name in new[] { "Buy", "OK", "Back", "OK" })
			Tap(name);
		Shows("none", "Customize");
		Tap("Customize");
		Tap("Decal");
		// The first three items of the bottom bar are expected to be decals 1, 2 and 27 in that
		// order.
		Assert.Equal(new[] { "decal_1", "decal_2", "decal_27" }, Enumerable.Range(0, 3).Select(i => Get<MenuBottomBar>("menuBottomBar").GetItem(i).name));
		Tap("OK");
		Assert.Equal(5, save.money2);
		Tap("decal_1");
		Shows("none", "Buy2");
		foreach (string name in new[] { "Buy2", "OK", "Back", "Back" })
			Tap(name);
		Shows("none", "Back");
		Tap("Back");
		Shows("none", "Career");
		Tap("Career");
		Shows("none", _boss);
		Tap(_boss);
		Tap("Go");
		// The second colon-separated field of each sent event must run 50, 51, ... 81 in order:
		// Range(50, 32) gives 32 values ending at 81.
		Assert.Equal(Enumerable.Range(50, 32), GameAnalyticsSDK.GameAnalytics.sent.Select(e => int.Parse(e.Split(':')[1])));
		Assert.Equal(-6f, Blackboard.Instance.raceConfig.handicapSettings.handicapOffset);
		Assert.Equal(-6f, Blackboard.Instance.raceConfig.handicapSettings.hardPathOffset);
	}

	[Fact]
	public void EndTutorialLoopsTheOfferUntilTheVideoIsWatched()
	{
		Menu(TypeBuild.F1, State.End);
		Shows("MESSAGE_TUTORIAL_END_0 [OK]", "nothing");
		Tap("OK");
		Shows("MESSAGE_TUTORIAL_END_1 [OK]", "nothing");
		Tap("OK");
		Tap("DISCARD");
		Shows("SPECIAL_Q [YES] [NO]", "nothing");
		Tap("NO");
		Shows("SPECIAL_REWARD [WATCH VIDEO] [DISCARD]", "nothing");
		// With no video available, WATCH VIDEO leaves the same offer up and writes no save file.
		Singleton<FyberManager>.Instance.videoAvailable = false;
		Tap("WATCH VIDEO");
		Shows("SPECIAL_REWARD [WATCH VIDEO] [DISCARD]", "nothing");
		Assert.Null(Saved());
		Singleton<FyberManager>.Instance.videoAvailable = true;
		Tap("WATCH VIDEO");
		Shows("none", "nothing");
		// Watching the video is expected to give 20 of money2 and mark the main tutorial Done in
		// the saved file.
		Assert.Equal(20, Saved().money2);
		Assert.Equal(State.Done, Saved().tutorialInfo.mainTutorialState);
	}

	[Theory]
	[InlineData(3, true)]
	[InlineData(2, false)]
	public void DailyRacesTutorialWaitsForTheMapWhenEnoughBossesAreBeaten(int _bossesBeaten, bool _plays)
	{
		Menu(TypeBuild.F1, State.Done, _save =>
		{
			// F1 boss stage 1 plus boat boss stage _bossesBeaten - 1 makes the two sum to
			// _bossesBeaten: 3 gives 1 + 2, 2 gives 1 + 1.
			_save.careerProgression.GetTierProgression(0).f1BossStage.bossStage = 1;
			_save.careerProgression.GetTierProgression(0).boatBossStage.bossStage = _bossesBeaten - 1;
		});
		Shows("none", "nothing");
		Tap("Career");
		if (!_plays)
		{
			Shows("none", "nothing");
			return;
		}
		Shows("MESSAGE_TUTORIAL_DAILY_RACES_LET_ME [OK]", "nothing");
		Tap("OK");
		Tap("OK");
		Shows("none", "DailyRace");
		Tap("DailyRace");
		Shows("none", "Go");
		// The save file is expected to appear only once Go is tapped.
		Assert.Null(Saved());
		Tap("Go");
		Assert.True(Saved().dailyRacesEnabled);
	}

	[Fact]
	public void UnusedTutorialsRemoveThemselvesAtStart()
	{
		Menu(TypeBuild.F1, State.Shop);
		Assert.Null(Object.FindObjectOfType<TutorialShop2>());
		Assert.Null(Object.FindObjectOfType<TutorialMultiplayer>());
		Assert.Null(Object.FindObjectOfType<TutorialEarnMoney>());
		// FindObjectsOfType also returns subclasses of TutorialBosses2, so only an object of
		// exactly that type counts here.
		Assert.Null(Object.FindObjectsOfType<TutorialBosses2>().FirstOrDefault(t => t.GetType() == typeof(TutorialBosses2)));
		Assert.NotNull(Object.FindObjectOfType<TutorialShop>());
		Assert.Null(Object.FindObjectOfType<TutorialEnd>());
	}
}
