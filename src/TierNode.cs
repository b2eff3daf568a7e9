using UnityEngine;

/// <summary>
/// One tier of the career map with its race buttons.
/// </summary>
public class TierNode : MonoBehaviour
{
	public bool autoSelect = true;
	public BoundingBoxButton F1Race;
	public BoundingBoxButton OffroadRace;
	public BoundingBoxButton BoatRace;
	public BoundingBoxButton F1Boss;
	public BoundingBoxButton OffroadBoss;
	public BoundingBoxButton BoatBoss;
	public BoundingBoxButton DailyRace;
	public BoundingBoxButton Multiplayer;
}
