using System;
using UnityEngine;

public class BoundingBoxButton : UIControl
{
	public event Action<BoundingBoxButton> onTouch;

	/// <summary>
	/// Raised when the touch ends over the button's own collider.
	/// </summary>
	public override void OnTouchUp(InputManager.TouchCollision _collisionInfo)
	{
		RaycastHit hit;
		if (onTouch != null && GetComponent<Collider>().Raycast(_collisionInfo.touchRay, out hit, Mathf.Infinity))
			onTouch(this);
	}
}
