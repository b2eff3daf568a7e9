/*
 * Drives a scene from the console. Main checks the arguments, builds the menu or race scene, runs
 * three frames and prints. It then reads commands until end of input or quit, printing again after
 * each accepted one. Print shows the menu's state and visible map buttons, or each racer's line
 * and rankings, then the pop-up, the framed control and dimmed sprites.
 */
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The start: builds the menu or race scene, plays the engine's part frame by frame, and turns
/// typed commands into touches.
/// </summary>
public static class Program
{
	public static void Main(string[] _args)
	{
		TypeBuild build;
		// Enum.TryParse is case-sensitive and also takes numbers, so 2 parses as Boat.
		if (_args.Length < 2 || (_args[0] != "menu" && _args[0] != "race") || !Enum.TryParse(_args[1], out build))
		{
			Console.WriteLine("usage: menu F1|Dirt|Boat, or race F1|Dirt|Boat [--outside-career]");
			return;
		}
		bool race = _args[0] == "race";
		if (race)
			RaceScene.Build(build, _args.Contains("--outside-career"));
		else
			MenuScene.Build(build);
		Engine.Frames(3);
		Print();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			int count = 0;
			// The tap name is everything after the word tap, so names with spaces work: "tap  Go "
			// trims to "tap  Go", Substring(4) gives " Go", then "Go".
			if (words.Length > 1 && words[0] == "tap")
				Scene.Tap(line.Trim().Substring(4).Trim());
			else if (words.Length == 2 && words[0] == "frames" && int.TryParse(words[1], out count))
				Engine.Frames(count);
			else if (race && words.Length == 3 && words[0] == "drive" && int.TryParse(words[2], out count) && RaceScene.racers.ContainsKey(words[1]))
				RaceScene.Drive(words[1], count);
			else
			{
				Console.WriteLine("commands: tap NAME, frames N, " + (race ? "drive RACER STEPS, " : "") + "quit");
				// An unknown or malformed command prints help and skips the state print.
				continue;
			}
			Print();
		}
	}

	static void Print()
	{
		MenuState2 menu = Object.FindObjectOfType<MenuState2>();
		if (menu != null)
		{
			Console.WriteLine("state: " + menu.fsm.GetCurrentState().GetType().Name);
			// Only active buttons are listed, so the hidden DailyRace button does not show.
			if (menu.stateCareer.careerMap.gameObject.activeInHierarchy)
				Console.WriteLine("map: " + string.Join(", ", menu.stateCareer.careerMap.gameObject.GetComponentsInChildren<BoundingBoxButton>(false).Select(b => b.name)));
		}
		else
		{
			foreach (var racer in RaceScene.racers)
				Console.WriteLine(racer.Key + ": " + racer.Value);
			Console.WriteLine("rankings: " + RaceScene.Rankings());
		}
		Console.WriteLine("pop-up: " + Scene.PopUp());
		Console.WriteLine("framed: " + Scene.Framed());
		Console.WriteLine("dimmed: " + Scene.Dimmed());
		Console.WriteLine();
	}
}
