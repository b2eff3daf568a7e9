using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameAnalyticsSDK;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Builds a scene's objects in code, as a scene file would hold them, and plays the player's part:
/// taps on controls and prints what the screen shows.
/// </summary>
public static class Scene
{
	/// <summary>The objects by the names of the fields that point at them, as the inspector would set them.</summary>
	public static Dictionary<string, Object> named = new Dictionary<string, Object>();
	static List<GameObject> created = new List<GameObject>();

	public static void New()
	{
		Engine.Reset();
		named.Clear();
		created.Clear();
		GameAnalytics.sent.Clear();
		Engine.DeclareLayer("Tutorial", 8);
		Engine.DeclareLayer("Map", 9);
		Engine.DeclareLayer("PopUp", 10);
	}

	public static GameObject Obj(string _key, string _name, Transform _parent, float _x, float _y, string _layer = "UI")
	{
		GameObject go = new GameObject(_name);
		go.layer = LayerMask.NameToLayer(_layer);
		if (_parent != null)
			go.transform.parent = _parent;
		go.transform.localPosition = new Vector3(_x, _y, 0f);
		created.Add(go);
		if (_key != null)
			named[_key] = go;
		return go;
	}

	public static T Add<T>(GameObject _go, string _key = null) where T : Component
	{
		T c = _go.AddComponent<T>();
		if (_key != null)
			named[_key] = c;
		return c;
	}

	/// <summary>A control with a blank placeholder sprite and a box collider.</summary>
	public static GameObject Sprite(string _key, string _name, Transform _parent, float _x, float _y, float _w, float _h, string _layer = "UI")
	{
		GameObject go = Obj(_key, _name, _parent, _x, _y, _layer);
		go.AddComponent<exSprite>();
		go.AddComponent<BoxCollider>().size = new Vector3(_w, _h, 0f);
		return go;
	}

	public static BoundingBoxButton Button(string _key, string _name, Transform _parent, float _x, float _y, string _layer = "UI")
	{
		return Add<BoundingBoxButton>(Sprite(_key, _name, _parent, _x, _y, 160f, 80f, _layer), _key);
	}

	public static Camera Cam(string _key, float _x, float _depth, string _layer, Transform _parent = null)
	{
		GameObject go = Obj(null, _key, _parent, _x, 0f, _layer);
		go.transform.localPosition = new Vector3(_x, 0f, -100f);
		Camera cam = Add<Camera>(go, _key);
		cam.orthographicSize = Screen.height * 0.5f;
		cam.depth = _depth;
		cam.cullingMask = 1 << go.layer;
		go.AddComponent<InputManager>();
		return cam;
	}

	/// <summary>Sets every empty public field of the scripts to the object named after it.</summary>
	public static void Wire()
	{
		foreach (MonoBehaviour mb in created.SelectMany(g => g.GetComponentsInChildren<MonoBehaviour>(true)).Distinct())
			foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.GetValue(mb) == null && named.ContainsKey(f.Name))
				{
					Object o = named[f.Name];
					GameObject go = o as GameObject ?? ((Component)o).gameObject;
					f.SetValue(mb, f.FieldType.IsInstanceOfType(o) ? o : f.FieldType == typeof(GameObject) ? go : go.GetComponent(f.FieldType));
				}
	}

	/// <summary>
	/// A touch at the screen point of the active control of that name, as the highest camera that
	/// draws it shows it, then the frames that the touch and what it starts take.
	/// </summary>
	public static bool Tap(string _name)
	{
		BoxCollider box = Object.FindObjectsOfType<BoxCollider>().FirstOrDefault(c => c.name == _name);
		if (box == null)
		{
			Console.WriteLine("no active control " + _name);
			return false;
		}
		Camera cam = Object.FindObjectsOfType<Camera>().OrderByDescending(c => c.depth).First(c => (c.cullingMask & (1 << box.gameObject.layer)) != 0);
		Engine.Touch(cam.WorldToScreenPoint(box.transform.TransformPoint(box.center)));
		Engine.Frames(5);
		return true;
	}

	public static string PopUp()
	{
		TRN2PopUp p = TRN2PopUpManager.Instantiated() ? TRN2PopUpManager.Instance.current : null;
		return p == null ? "none" : p.text + string.Concat(p.gameObject.GetComponentsInChildren<BoundingBoxButton>(true).Select(b => " [" + b.name + "]"));
	}

	/// <summary>The control whose centre is at the centre of the tutorial's touch box, on the screen.</summary>
	public static string Framed()
	{
		Tutorial t = Object.FindObjectOfType<Tutorial>();
		if (t == null || !t.tutorialPointer.gameObject.activeSelf)
			return "nothing";
		BoxCollider box = t.tutorialUIControl.GetComponent<BoxCollider>();
		Vector2 centre = t.tutorialCamera.WorldToScreenPoint(box.transform.TransformPoint(box.center));
		Camera[] cameras = Object.FindObjectsOfType<Camera>().Where(k => k.depth < t.tutorialCamera.depth).ToArray();
		return Object.FindObjectsOfType<BoxCollider>()
			.Select(c => new { c, cam = cameras.FirstOrDefault(k => (k.cullingMask & (1 << c.gameObject.layer)) != 0) }).Where(x => x.cam != null)
			.OrderBy(x => Vector3.Distance(centre, (Vector2)x.cam.WorldToScreenPoint(x.c.transform.TransformPoint(x.c.center)))).First().c.name;
	}

	public static string Dimmed()
	{
		return string.Join(", ", Object.FindObjectsOfType<exSprite>().Where(s => s.color.a < 1f).Select(s => s.name));
	}
}
