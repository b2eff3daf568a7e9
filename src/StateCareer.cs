/// <summary>
/// The career map: its screen holds the map of tier nodes.
/// </summary>
public class StateCareer : MenuState
{
	public CareerMap careerMap;
	public int currentTier;
	public bool skipHardRaceWarning;
}
