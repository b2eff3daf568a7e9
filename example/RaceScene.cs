/*
 * Builds a race scene in code with Scene's helpers and keeps one text line per racer for the
 * driver to print. Build makes the UI camera and a RaceState whose rankings and pause buttons
 * start hidden. It then lays six checkpoints in a ring, with three cars at the first one, and a
 * curve trigger. LapCounter's lap and position events rewrite the racers' lines through Report.
 * Drive moves a car one checkpoint per frame so LapCounter sees every step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Scene;
using Object = UnityEngine.Object;

/// <summary>
/// The race scene as the game's scene holds it: the race's UI camera with its buttons, the user's
/// car "You" and two rivals on a track of checkpoints with its lap counter, a CheckCurves trigger on
/// one curve, and the race-side tutorials.
/// </summary>
public static class RaceScene
{
	/// <summary>
	/// Keyed by car name; Program checks it before accepting a drive command.
	/// </summary>
	public static Dictionary<string, string> racers = new Dictionary<string, string>();

	public static void Build(TypeBuild _build, bool _outsideCareer)
	{
		New();
		racers.Clear();
		// As after a career race started from the map.
		MenuState2.jumpToMap = true;
		Add<BuildManager>(Obj(null, "BuildManager", null, 0f, 0f)).typeBuild = _build;
		Blackboard.Instance.raceConfig.careerSettings.ignoreCareerSettings = _outsideCareer;
		Cam("camera2D", 0f, 1f, "UI");

		RaceState raceState = Add<RaceState>(Obj(null, "Race", null, 0f, 0f), "raceState");
		raceState.display.topBar.moneyButton = Button(null, "Money", null, -300f, 280f);
		raceState.display.topBar.money2Button = Button(null, "Money2", null, -100f, 280f);
		// The buttons are set straight into nested plain objects, because Wire fills only
		// MonoBehaviour fields that are null.
		RaceState.Rankings rankings = raceState.display.rankings;
		rankings.buttonMainMenu = Button(null, "MainMenu", null, -200f, -150f);
		rankings.buttonRetry = Button(null, "Retry", null, 0f, -150f);
		rankings.buttonNext = Button(null, "Next", null, 200f, -150f);
		// They stay hidden until RaceState.OnLapCompleted shows them.
		foreach (BoundingBoxButton b in new[] { rankings.buttonMainMenu, rankings.buttonRetry, rankings.buttonNext })
			b.gameObject.SetActive(false);
		GameObject pause = Obj(null, "PauseMenu", null, 0f, 0f);
		raceState.statePause.pauseMenu.exitButton = Button(null, "Exit", pause.transform, -100f, 0f);
		raceState.statePause.pauseMenu.retryButton = Button(null, "PauseRetry", pause.transform, 100f, 0f);
		pause.SetActive(false);

		LapCounter lapCounter = Add<LapCounter>(Obj(null, "Track", null, 0f, 0f, "Default"));
		// Six points 60 degrees apart on a radius of 200 around (10000, 0): for example i = 1
		// gives about (10100, 173.2).
		for (int i = 0; i < 6; i++)
			lapCounter.checkpoints.Add(Obj(null, "Checkpoint" + i, null, 10000f + 200f * (float)Math.Cos(i * Math.PI / 3), 200f * (float)Math.Sin(i * Math.PI / 3), "Default").transform);
		foreach (string name in new[] { "You", "Rival1", "Rival2" })
		{
			GameObject car = Obj(null, name, null, 0f, 0f, "Default");
			// Every car starts at checkpoint 0, which matches TargetData.checkpoint's default.
			car.transform.position = lapCounter.checkpoints[0].position;
			lapCounter.racers.Add(car.transform);
			// The initial text reads 1, 2, 3 in build order, matching LapCounter.Start, which sets
			// each position to its list index.
			racers[name] = "lap 0, position " + (racers.Count + 1);
		}
		raceState.carUser = lapCounter.racers[0].gameObject;
		raceState.carUser.AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 4f);
		raceState.carUser.AddComponent<VehicleFeedback>();
		// Both events carry the whole TargetData, so one Report rebuilds the line from its laps
		// and position.
		lapCounter.onLapCompleted += (_data, _laps) => Report(_data);
		lapCounter.onPositionChanged += (_data, _position) => Report(_data);

		GameObject curve = Obj(null, "Curve", null, 0f, 0f, "Default");
		// Two forward steps from the start put a car in this 10-unit trigger box.
		curve.transform.position = lapCounter.checkpoints[2].position;
		BoxCollider trigger = curve.AddComponent<BoxCollider>();
		trigger.size = new Vector3(10f, 10f, 10f);
		trigger.isTrigger = true;
		CheckCurves checkCurves = curve.AddComponent<CheckCurves>();
		Engine.SetField(checkCurves, "nTutorial", 18);
		Engine.SetField(checkCurves, "nomenclature", "Curve1");

		Add<TutorialBossRaceLosing>(Obj(null, "TutorialBossRaceLosing", null, 0f, 0f));
		Add<TutorialBossRaceWinning>(Obj(null, "TutorialBossRaceWinning", null, 0f, 0f));
		Wire();
	}

	static void Report(LapCounter.TargetData _data)
	{
		// Positions are 0-based, so position 0 prints as "position 1".
		racers[_data.target.name] = "lap " + _data.laps + ", position " + (_data.position + 1);
	}

	/// <summary>Moves the racer one checkpoint a frame, forward, or backward for a negative count.</summary>
	public static void Drive(string _racer, int _steps)
	{
		LapCounter lapCounter = Object.FindObjectOfType<LapCounter>();
		Transform car = lapCounter.racers.First(r => r.name == _racer);
		int n = lapCounter.checkpoints.Count;
		for (int i = 0; i < Math.Abs(_steps); i++)
		{
			// The +n keeps the modulo non-negative: stepping back from 0 with n = 6 gives (0 - 1 +
			// 6) % 6 = 5. Moving only to a neighbour, one frame each, matters because LapCounter
			// ignores any jump that is not to a neighbour.
			car.position = lapCounter.checkpoints[(lapCounter.NearestCheckpoint(car.position) + Math.Sign(_steps) + n) % n].position;
			Engine.Frame();
		}
		Engine.Frames(2);
	}

	public static string Rankings()
	{
		RaceState.Rankings r = Object.FindObjectOfType<RaceState>().display.rankings;
		// Lists only the active buttons; with none shown it returns an empty string.
		return string.Join(", ", new[] { r.buttonMainMenu, r.buttonRetry, r.buttonNext }.Where(b => b.gameObject.activeInHierarchy).Select(b => b.name));
	}
}
