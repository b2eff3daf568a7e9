using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Sits on a camera. A touch that begins goes to the managers from the highest camera depth down;
/// the first whose camera's ray hits a collider takes it, and that collider's control, if it has
/// one, gets the touch. When the touch ends, the control it was handed to gets it again.
/// </summary>
[RequireComponent(typeof(Camera))]
public class InputManager : MonoBehaviour
{
	public class TouchInfo
	{
		public UIControl uicontrol;
		public InputManager inputManager;
		public Vector3 collPoint;
	}

	public class TouchCollision
	{
		public TouchInfo touchInfo;
		public Ray touchRay;

		public TouchCollision(TouchInfo _touchInfo, Ray _touchRay)
		{
			touchInfo = _touchInfo;
			touchRay = _touchRay;
		}
	}

	private static Dictionary<int, TouchInfo> touches = new Dictionary<int, TouchInfo>();

	private void Update()
	{
		// The highest manager hands out the touches for all of them.
		List<InputManager> managers = FindObjectsOfType<InputManager>().Where(m => m.enabled && m.GetComponent<Camera>().enabled).OrderByDescending(m => m.GetComponent<Camera>().depth).ToList();
		if (managers[0] != this)
			return;
		foreach (Touch touch in InputHandler.Touches)
		{
			if (touch.phase == TouchPhase.Began)
				managers.FirstOrDefault(m => m.TouchDown(touch));
			else if (touch.phase == TouchPhase.Ended && touches.ContainsKey(touch.fingerId))
			{
				TouchInfo info = touches[touch.fingerId];
				touches.Remove(touch.fingerId);
				if (info.uicontrol == null)
					continue;
				info.uicontrol.touchesIds.Remove(touch.fingerId);
				info.uicontrol.OnTouchUp(new TouchCollision(info, info.inputManager.GetComponent<Camera>().ScreenPointToRay(touch.position)));
			}
		}
	}

	private bool TouchDown(Touch _touch)
	{
		Camera cam = GetComponent<Camera>();
		Ray ray = cam.ScreenPointToRay(_touch.position);
		RaycastHit hit;
		if (!Physics.Raycast(ray, out hit, cam.farClipPlane, cam.cullingMask))
			return false;
		UIControl control = hit.collider.GetComponent<UIControl>();
		if (control != null)
		{
			TouchInfo info = new TouchInfo { uicontrol = control, inputManager = this, collPoint = hit.point };
			touches[_touch.fingerId] = info;
			control.touchesIds.Add(_touch.fingerId);
			control.OnTouchDown(new TouchCollision(info, ray));
		}
		return true;
	}
}
