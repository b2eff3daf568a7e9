/*
 * Places four corner transforms on a bounds box: min and max fix two opposite corners, and the
 * other two mix their x and y but keep their own z.
 */
using UnityEngine;

public class RectangleMarker : MonoBehaviour 
{
	public Transform topLeft;
	public Transform topRight;
	public Transform bottomLeft;
	public Transform bottomRight;

	public void SetBounds( Bounds _bounds )
	{
		bottomLeft.position = _bounds.min;
		topRight.position = _bounds.max;
		bottomRight.position = new Vector3( topRight.position.x, bottomLeft.position.y, bottomRight.position.z );
		topLeft.position = new Vector3( bottomLeft.position.x, topRight.position.y, topLeft.position.z );
	}
}
