using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The parts of each scenario and the cost of each of their levels, read from
/// Resources/VehicleSpecs.xml.
/// </summary>
public class VehicleSpecs
{
	public class Cost
	{
		[XmlAttribute] public int prize1;
		[XmlAttribute] public int prize2;
	}

	public class Level
	{
		public Cost cost;
	}

	public class PartSpec
	{
		[XmlAttribute] public Blackboard.ScenarioType scenario;
		[XmlAttribute] public string part;
		[XmlAttribute] public int id;
		public List<Level> levels = new List<Level>();

		public Level GetLevel(int _level)
		{
			return levels[_level];
		}
	}

	public List<PartSpec> parts = new List<PartSpec>();

	public static VehicleSpecs Load()
	{
		return (VehicleSpecs)new XmlSerializer(typeof(VehicleSpecs)).Deserialize(new StringReader(Resources.Load<TextAsset>("VehicleSpecs").text));
	}

	public PartSpec GetPartSpec(Blackboard.ScenarioType _scenario, string _part, int _id)
	{
		return parts.Find(p => p.scenario == _scenario && p.part == _part && p.id == _id);
	}

	public List<PartSpec> GetPartSpecs(Blackboard.ScenarioType _scenario, string _part)
	{
		return parts.FindAll(p => p.scenario == _scenario && p.part == _part);
	}
}
