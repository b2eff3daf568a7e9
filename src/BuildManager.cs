/// <summary>
/// Same order as Blackboard.ScenarioType, so one casts to the other.
/// </summary>
public enum TypeBuild { F1, Dirt, Boat }

public class BuildManager : Singleton<BuildManager>
{
	public TypeBuild typeBuild;

	public TypeBuild GetTypeBuild()
	{
		return typeBuild;
	}

	public int GetIntBuild()
	{
		return (int)typeBuild;
	}
}
