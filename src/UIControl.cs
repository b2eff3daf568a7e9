using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A control that an InputManager hands touches to: down when a touch begins on its collider, up
/// when that touch ends.
/// </summary>
public class UIControl : MonoBehaviour
{
	public List<int> touchesIds = new List<int>();
	public Plane collisionPlane;
	public Vector3 relativeHitPosition;

	public virtual void OnTouchDown(InputManager.TouchCollision _collisionInfo)
	{
	}

	public virtual void OnTouchUp(InputManager.TouchCollision _collisionInfo)
	{
	}
}
