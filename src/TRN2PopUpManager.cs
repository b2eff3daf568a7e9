using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one pop-up at a time, in the order they came; a pop-up under the minimum priority waits
/// until the minimum is lowered.
/// </summary>
public class TRN2PopUpManager : Singleton<TRN2PopUpManager>
{
	public Camera popUpCamera;
	public TRN2PopUp current;
	private int minPriority;
	private List<TRN2PopUp> waiting = new List<TRN2PopUp>();

	private void Awake()
	{
		// The pop-ups have a camera of their own above every other camera, so their buttons take
		// touches first.
		GameObject go = new GameObject("PopUpCamera");
		go.layer = LayerMask.NameToLayer("PopUp");
		go.transform.parent = transform;
		go.transform.position = new Vector3(-10000f, 0f, -100f);
		popUpCamera = go.AddComponent<Camera>();
		popUpCamera.orthographicSize = Screen.height * 0.5f;
		popUpCamera.depth = 100f;
		popUpCamera.cullingMask = 1 << go.layer;
		go.AddComponent<InputManager>();
	}

	public void SetMinPriority(int _priority)
	{
		minPriority = _priority;
		ShowNext();
	}

	public void Show(TRN2PopUp _popUp)
	{
		_popUp.gameObject.SetActive(false);
		waiting.Add(_popUp);
		ShowNext();
	}

	public void Remove(TRN2PopUp _popUp)
	{
		waiting.Remove(_popUp);
		if (current == _popUp)
			current = null;
		ShowNext();
	}

	private void ShowNext()
	{
		if (current == null)
		{
			current = waiting.Find(p => p.priority >= minPriority);
			if (current != null)
			{
				waiting.Remove(current);
				current.gameObject.SetActive(true);
			}
		}
	}
}
