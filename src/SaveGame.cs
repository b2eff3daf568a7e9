using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// What is saved of the player's game; Blackboard reads and writes it as XML.
/// </summary>
public class SaveGame
{
	public class TutorialInfo
	{
		// The tutorials step through these in order with ++, so the order is the game's.
		public enum MaintutorialState { RacingSeries, Offroad, Boats, Bosses, Shop, End, Done }

		public MaintutorialState mainTutorialState;
	}

	public class CareerProgression
	{
		public class BossStage
		{
			public int bossStage;
		}

		public class TierProgression
		{
			public BossStage f1BossStage = new BossStage();
			public BossStage offroadBossStage = new BossStage();
			public BossStage boatBossStage = new BossStage();
		}

		public List<TierProgression> tiers = new List<TierProgression>();

		public TierProgression GetTierProgression(int _tier)
		{
			while (tiers.Count <= _tier)
				tiers.Add(new TierProgression());
			return tiers[_tier];
		}
	}

	public class Part
	{
		[XmlAttribute] public Blackboard.ScenarioType scenario;
		[XmlAttribute] public string part;
		[XmlAttribute] public int id;
		[XmlAttribute] public int level;
	}

	/// <summary>
	/// The part chosen for each scenario and kind of part.
	/// </summary>
	public class SelectedPart
	{
		public List<Part> parts = new List<Part>();

		public void Set(Blackboard.ScenarioType _scenario, string _part, int _id)
		{
			Part selected = parts.Find(p => p.scenario == _scenario && p.part == _part);
			if (selected == null)
				parts.Add(selected = new Part { scenario = _scenario, part = _part });
			selected.id = _id;
		}
	}

	/// <summary>
	/// The level of each part; a part's status is made on first use.
	/// </summary>
	public class VehiclePartsStatus
	{
		public List<Part> parts = new List<Part>();

		public Part Get(Blackboard.ScenarioType _scenario, string _part, int _id)
		{
			Part status = parts.Find(p => p.scenario == _scenario && p.part == _part && p.id == _id);
			if (status == null)
				parts.Add(status = new Part { scenario = _scenario, part = _part, id = _id });
			return status;
		}
	}

	public int money;
	public int money2;
	public bool dailyRacesEnabled;
	public TutorialInfo tutorialInfo = new TutorialInfo();
	public CareerProgression careerProgression = new CareerProgression();
	public SelectedPart selectedPart = new SelectedPart();
	public VehiclePartsStatus vehiclePartsStatus = new VehiclePartsStatus();
}
