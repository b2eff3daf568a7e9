using UnityEngine;

/// <summary>
/// Held by the scene; the tutorials use only its object, transform and enabled.
/// </summary>
public class VehicleFeedback : MonoBehaviour
{
}
