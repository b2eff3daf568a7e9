/*
 * Acts as a touch overlay over the highlighted area. Its box collider is sized to the projected
 * bounds, and each touch down is forwarded to the target control as if that control had been
 * touched through its own camera.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class TutorialUIControl : UIControl 
{
	private Camera targetCamera;
	private UIControl targetUIControl;
	private BoxCollider boxCollider;

	void Start()
	{
		boxCollider = GetComponent<BoxCollider>();
	}

	public void SetUIControl( Camera _targetCamera, UIControl _targetUIControl )
	{
		targetCamera = _targetCamera;
		targetUIControl = _targetUIControl;
	}

	public void SetBounds( Bounds _bounds )
	{
		// Converts the world-space min and max into this collider's local space before setting
		// size and center.
		_bounds.min = boxCollider.transform.InverseTransformPoint( _bounds.min );
		_bounds.max = boxCollider.transform.InverseTransformPoint( _bounds.max );
		boxCollider.size = _bounds.max - _bounds.min;
		boxCollider.center = ( _bounds.max + _bounds.min ) * 0.5f;
	}

	public override void OnTouchDown( InputManager.TouchCollision _collisionInfo )
	{
		if( targetUIControl != null )
		{
			Ray ray = targetCamera.ScreenPointToRay( InputHandler.Touches[0].position );
			RaycastHit hit;
			// The touch, as the target's camera sees it, is cast against the target's own collider to
			// find the hit point the target would have gotten.
			targetUIControl.GetComponent<Collider>().Raycast( ray, out hit, Mathf.Infinity );
			InputManager.TouchInfo _touchInfo = _collisionInfo.touchInfo;
			// The collision plane and hit offset are set only when the target has no active
			// touches, so a touch that is already under way keeps its reference.
			if( targetUIControl.touchesIds.Count == 0 )
			{
				targetUIControl.collisionPlane.SetNormalAndPosition( targetUIControl.transform.forward.normalized, hit.point );
				targetUIControl.relativeHitPosition = targetUIControl.transform.position - hit.point;
			}
			// The touch is rewritten to point at the target control and at the InputManager on the
			// target's camera, then sent on with the target camera's ray.
			_touchInfo.uicontrol = targetUIControl;
			_touchInfo.inputManager = targetCamera.GetComponent<InputManager>();
			if( _touchInfo.inputManager == null )
				Debug.LogWarning( "Input manager not found in camera" );
			
			_touchInfo.collPoint = hit.point;
			_touchInfo.uicontrol.OnTouchDown( new InputManager.TouchCollision( _touchInfo, ray ) );
			// After forwarding, the overlay keeps no touch id of its own.
			touchesIds.Clear();
		}
	}

	
	public override void OnTouchUp( InputManager.TouchCollision _collisionInfo )
	{
		Debug.Log( "Hello?" );
	}

}
