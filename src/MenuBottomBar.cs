using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu's bottom bar: its own collider takes the touches, and the option items under the pivot
/// report which one was touched.
/// </summary>
public class MenuBottomBar : UIControl
{
	public delegate void OnOptionClicked(int _idx, Transform _option);

	public event OnOptionClicked onOptionClicked;
	public Transform pivot;
	private List<Transform> items = new List<Transform>();

	public Transform GetItem(int _idx)
	{
		return items[_idx];
	}

	/// <summary>
	/// Shows only these items of the pivot, side by side from the left, with the pivot back in place.
	/// </summary>
	public void Show(List<Transform> _items)
	{
		items = _items;
		pivot.localPosition = Vector3.zero;
		foreach (Transform child in pivot)
			child.gameObject.SetActive(_items.Contains(child));
		for (int i = 0; i < _items.Count; i++)
			_items[i].localPosition = new Vector3(-400f + 220f * i, 0f, 0f);
	}

	/// <summary>
	/// Raised with the shown item whose enabled collider the touch ends on.
	/// </summary>
	public override void OnTouchUp(InputManager.TouchCollision _collisionInfo)
	{
		RaycastHit hit;
		for (int i = 0; i < items.Count; i++)
			if (items[i].GetComponent<Collider>().Raycast(_collisionInfo.touchRay, out hit, Mathf.Infinity))
			{
				if (onOptionClicked != null)
					onOptionClicked(i, items[i]);
				return;
			}
	}
}
