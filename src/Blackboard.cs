/*
 * Holds the game's shared data. Awake reads the save from savegame.xml in the persistent data path
 * with XmlSerializer, or starts a new SaveGame if the file is missing, and then loads the vehicle
 * specs. Save overwrites that file with the current saveGame.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The game's shared data: the save game (savegame.xml in the persistent data folder), the vehicle
/// specs, the gas meter and the settings of the next race.
/// </summary>
public class Blackboard : Singleton<Blackboard>
{
	/// <summary>
	/// Its order matches TypeBuild, so BuildManager.GetIntBuild casts across: Dirt is 1, which is
	/// DIRT.
	/// </summary>
	public enum ScenarioType { F1, DIRT, WATER }

	public SaveGame saveGame;
	public VehicleSpecs vehicleSpecs;
	public GasMeter gasMeter = new GasMeter();
	public RaceConfig raceConfig = new RaceConfig();
	public GameParams gameParams = new GameParams();

	private string SavePath
	{
		get { return Path.Combine(Application.persistentDataPath, "savegame.xml"); }
	}

	private void Awake()
	{
		if (File.Exists(SavePath))
		{
			using (Stream stream = File.OpenRead(SavePath))
				saveGame = (SaveGame)new XmlSerializer(typeof(SaveGame)).Deserialize(stream);
		}
		else
			saveGame = new SaveGame();
		vehicleSpecs = VehicleSpecs.Load();
	}

	public void Save()
	{
		using (Stream stream = File.Create(SavePath))
			new XmlSerializer(typeof(SaveGame)).Serialize(stream, saveGame);
	}
}

public class GasMeter
{
	private int units;

	public int GetNumUnits()
	{
		return units;
	}

	/// <summary>
	/// Units only ever increase; nothing here lowers them.
	/// </summary>
	public void FillOneUnit()
	{
		units++;
	}
}

public class RaceConfig
{
	public class HandicapSettings
	{
		public float handicapOffset;
		public float hardPathOffset;
	}

	public class CareerSettings
	{
		public bool ignoreCareerSettings;
	}

	public HandicapSettings handicapSettings = new HandicapSettings();
	public CareerSettings careerSettings = new CareerSettings();
}

public class GameParams
{
	/// <summary>
	/// The number of bosses needed before daily races unlock.
	/// </summary>
	public int numBossesToUnlockDailyRaces = 3;
}
