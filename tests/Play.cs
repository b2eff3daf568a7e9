/*
 * Helpers that the test classes import statically: Menu and Race start a scene for a build and a
 * tutorial stage, each with a new temporary folder as the save path, then run three frames so the
 * stage can begin. Tap fails the test when the scene finds no button of that name, Shows compares
 * the scene's pop-up and framed button, and Saved reads back the save file, if any. The assembly
 * attribute runs the tests one at a time, since they share static state such as
 * Blackboard.Instance.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;
using State = SaveGame.TutorialInfo.MaintutorialState;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scenes with a save at a given stage, and plays them as a player.</summary>
public static class Play
{
	public static void Menu(TypeBuild _build, State _state, System.Action<SaveGame> _save = null)
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		MenuScene.Build(_build);
		Blackboard.Instance.saveGame.tutorialInfo.mainTutorialState = _state;
		// The callback runs after the stage is set and before any frame, so edits to the save are
		// in place when the scripts first run.
		if (_save != null)
			_save(Blackboard.Instance.saveGame);
		Engine.Frames(3);
	}

	public static void Race(State _state, bool _outsideCareer = false)
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		RaceScene.Build(TypeBuild.F1, _outsideCareer);
		Blackboard.Instance.saveGame.tutorialInfo.mainTutorialState = _state;
		Engine.Frames(3);
	}

	/// <summary>
	/// Gives null while no save has been written, which tests use to check that a step saved
	/// nothing.
	/// </summary>
	public static SaveGame Saved()
	{
		string path = Path.Combine(Application.persistentDataPath, "savegame.xml");
		if (!File.Exists(path))
			return null;
		using (Stream s = File.OpenRead(path))
			return (SaveGame)new XmlSerializer(typeof(SaveGame)).Deserialize(s);
	}

	public static void Tap(string _name)
	{
		Assert.True(Scene.Tap(_name), _name);
	}

	public static void Shows(string _popUp, string _framed)
	{
		Assert.Equal(_popUp, Scene.PopUp());
		Assert.Equal(_framed, Scene.Framed());
	}

	public static T Get<T>(string _key) where T : Object
	{
		return (T)Scene.named[_key];
	}

	public static float Alpha(string _name)
	{
		return Object.FindObjectsOfType<exSprite>().First(s => s.name == _name).color.a;
	}
}
