/*
 * Copies another camera's pose, projection mode, size, clip planes and viewport rect, so both
 * cameras frame the scene the same way.
 */
using UnityEngine;

public class TutorialCamera : MonoBehaviour 
{
	private Camera cameraTarget;

	public void Set( Camera _cam )
	{
		cameraTarget = _cam;
		transform.position = _cam.transform.position;
		transform.rotation = _cam.transform.rotation;
		GetComponent<Camera>().orthographic = _cam.orthographic;
		GetComponent<Camera>().orthographicSize = _cam.orthographicSize;
		GetComponent<Camera>().nearClipPlane = _cam.nearClipPlane;
		GetComponent<Camera>().farClipPlane = _cam.farClipPlane;
		GetComponent<Camera>().rect = _cam.rect;
	}

	public void Update()
	{
		// Only the orthographic size is copied again each frame. The pose and other settings stay
		// as they were at the last Set.
		if( cameraTarget != null )
			GetComponent<Camera>().orthographicSize = cameraTarget.orthographicSize;
	}

}
