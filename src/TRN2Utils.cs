using System;
using System.Collections;
using UnityEngine;

public static class TRN2Utils
{
	public static void DoOnNextFrame(MonoBehaviour _owner, Action _action)
	{
		_owner.StartCoroutine(OnNextFrame(_action));
	}

	private static IEnumerator OnNextFrame(Action _action)
	{
		yield return null;
		_action();
	}

	/// <summary>
	/// Bounds of the object's box colliders and those of its children, in the object's local space.
	/// </summary>
	public static Bounds GetLocalBounds(GameObject _go)
	{
		Bounds bounds = new Bounds();
		bool first = true;
		foreach (BoxCollider box in _go.GetComponentsInChildren<BoxCollider>(true))
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = box.center + Vector3.Scale(box.size * 0.5f, new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f));
				Vector3 local = _go.transform.InverseTransformPoint(box.transform.TransformPoint(corner));
				if (first)
					bounds = new Bounds(local, Vector3.zero);
				else
					bounds.Encapsulate(local);
				first = false;
			}
		return bounds;
	}

	/// <summary>
	/// The point that _from shows at _point's place on the screen, as _to sees it on the plane.
	/// </summary>
	public static Vector3 GetTargetOnPlaneFromCamera(Camera _from, Camera _to, Plane _plane, Vector3 _point)
	{
		Ray ray = _to.ScreenPointToRay(_from.WorldToScreenPoint(_point));
		float enter;
		_plane.Raycast(ray, out enter);
		return ray.GetPoint(enter);
	}

	public static LoadingPopUp ShowLoadingPopUp(string _text)
	{
		// Loading is never held back by a tutorial's minimum priority.
		return TRN2PopUp.Create<LoadingPopUp>(_text, int.MaxValue);
	}
}
