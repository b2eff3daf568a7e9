using UnityEngine;

/// <summary>
/// A pop-up: its text and buttons stand in front of the pop-up manager's camera, and the manager
/// shows one at a time.
/// </summary>
public class TRN2PopUp : MonoBehaviour
{
	public delegate void OnPopUpDismissed();

	public string text;
	public int priority;

	public static T Create<T>(string _text, int _priority) where T : TRN2PopUp
	{
		TRN2PopUpManager manager = TRN2PopUpManager.Instance;
		GameObject go = new GameObject(typeof(T).Name);
		go.layer = manager.popUpCamera.gameObject.layer;
		go.transform.position = manager.popUpCamera.transform.position + manager.popUpCamera.transform.forward * 100f;
		T popUp = go.AddComponent<T>();
		popUp.text = _text;
		popUp.priority = _priority;
		manager.Show(popUp);
		return popUp;
	}

	/// <summary>
	/// A button named by its label; its touch dismisses the pop-up and then calls back.
	/// </summary>
	public void AddButton(string _label, float _x, OnPopUpDismissed _onTouch)
	{
		GameObject go = new GameObject(_label);
		go.layer = gameObject.layer;
		go.transform.parent = transform;
		go.transform.localPosition = new Vector3(_x, -100f, 0f);
		go.AddComponent<BoxCollider>().size = new Vector3(200f, 80f, 0f);
		go.AddComponent<BoundingBoxButton>().onTouch += (_button) =>
		{
			Dismiss(_onTouch);
		};
	}

	public void Dismiss(OnPopUpDismissed _onDismissed)
	{
		gameObject.SetActive(false);
		Destroy(gameObject);
		TRN2PopUpManager.Instance.Remove(this);
		if (_onDismissed != null)
			_onDismissed();
	}
}
