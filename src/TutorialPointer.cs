/*
 * Positions and orients the bouncing tutorial pointer on the edge of the highlighted bounds.
 */
using UnityEngine;

public class TutorialPointer : MonoBehaviour 
{
	public exSprite sprite;
	public RectangleMarker rectangle;

	void Start ()
	{
		Go.to( sprite.transform, 0.3f, new GoTweenConfig().localPosition( Vector3.up * 50f, false ).setIterations( -1, GoLoopType.PingPong ).setEaseType( GoEaseType.SineOut ));
	}

	public void SetBounds( Bounds _bounds  )
	{
		// Example: parent y 0 and center y 100 give -100, which is greater than -213, so the
		// pointer sits on the top edge. Center y 300 gives -300, so it goes to the bottom edge,
		// turned 180 degrees.
		if( transform.parent.position.y - _bounds.center.y > -213f )
		{
			transform.position = _bounds.center  + Vector3.up * _bounds.size.y * 0.5f;
			transform.rotation = Quaternion.identity;
		}
		else
		{
			transform.position = _bounds.center  - Vector3.up * _bounds.size.y * 0.5f;
			transform.rotation = Quaternion.Euler( 0f, 0f, 180f );
		}
	}
}
