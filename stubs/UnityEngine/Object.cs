// Stand-in for the Unity engine's object model (UnityEngine): not the engine, a plain version that
// lets the game's scripts run frame by frame on the console (see Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type _type) { type = _type; }
	}

	public class Object
	{
		[NonSerialized] public string name;
		[NonSerialized] internal bool destroyed;

		static bool Dead(Object _o) { return (object)_o == null || _o.destroyed; }
		public static bool operator ==(Object _a, Object _b) { return Dead(_a) || Dead(_b) ? Dead(_a) && Dead(_b) : ReferenceEquals(_a, _b); }
		public static bool operator !=(Object _a, Object _b) { return !(_a == _b); }
		public static implicit operator bool(Object _o) { return !Dead(_o); }
		public override bool Equals(object _o) { return _o is Object && this == (Object)_o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object _o) { Engine.destroyQueue.Add(_o); }

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().Where(c => c).ToArray();
		}

		/// <summary>
		/// Copies the hierarchy of the original with its components; serialized fields (public or
		/// [SerializeField]) are copied, and those that point inside the copy are pointed at the copies.
		/// </summary>
		public static T Instantiate<T>(T _original) where T : Object
		{
			GameObject root = _original is Component ? ((Component)(Object)_original).gameObject : (GameObject)(Object)_original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(root, null, map);
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform))
					foreach (FieldInfo field in Serialized(pair.Key.GetType()))
						field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
			foreach (Component c in copy.GetComponentsInChildren<Component>(true))
				Engine.Awake(c);
			return (T)map[_original];
		}

		static GameObject CopyTree(GameObject _go, Transform _parent, Dictionary<Object, Object> _map)
		{
			GameObject copy = new GameObject(_go.name);
			copy.layer = _go.layer;
			copy.activeSelf = _go.activeSelf;
			Transform t = copy.transform;
			t.SetParentRaw(_parent);
			t.localPosition = _go.transform.localPosition;
			t.localRotation = _go.transform.localRotation;
			t.localScale = _go.transform.localScale;
			_map[_go] = copy;
			_map[_go.transform] = t;
			foreach (Component c in _go.components)
				if (!(c is Transform))
					_map[c] = copy.AddRaw((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in _go.transform)
				CopyTree(child.gameObject, t, _map);
			return copy;
		}

		static IEnumerable<FieldInfo> Serialized(Type _type)
		{
			for (Type t = _type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						yield return f;
		}

		static object Remap(object _value, Dictionary<Object, Object> _map)
		{
			Object o = _value as Object;
			if (o != null && _map.ContainsKey(o))
				return _map[o];
			IList list = _value as IList;
			// An array or any object that is not a list is handed back as the same reference, so
			// the copy shares it with the original and Object references inside an array are not
			// pointed at the copies; Unity's serialization gives the clone its own arrays and
			// serializable objects, with such references remapped.
			if (list == null || _value is Array)
				return _value;
			IList copy = (IList)Activator.CreateInstance(_value.GetType());
			foreach (object item in list)
				copy.Add(Remap(item, _map));
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool isAsset;
		public int layer;
		public bool activeSelf = true;

		public GameObject(string _name)
		{
			name = _name;
			AddRaw(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool inScene { get { return !destroyed && (transform.parent == null ? !isAsset : transform.parent.gameObject.inScene); } }

		/// <summary>
		/// Only the flag changes in this stub; Unity's SetActive also runs OnEnable or OnDisable on
		/// the object's components.
		/// </summary>
		public void SetActive(bool _value) { activeSelf = _value; }

		internal Component AddRaw(Component _c)
		{
			_c.gameObject = this;
			components.Add(_c);
			return _c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type _type)
		{
			foreach (RequireComponent r in _type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null)
					AddComponent(r.type);
			Component c = AddRaw((Component)Activator.CreateInstance(_type));
			Engine.Awake(c);
			return c;
		}

		public Component GetComponent(Type _type) { return components.FirstOrDefault(c => _type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool _includeInactive)
		{
			List<T> found = new List<T>();
			if (_includeInactive || activeInHierarchy)
			{
				found.AddRange(components.OfType<T>());
				foreach (Transform child in transform)
					found.AddRange(child.gameObject.GetComponentsInChildren<T>(_includeInactive));
			}
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		[NonSerialized] public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public new string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub, so changing it runs no OnEnable or OnDisable, unlike Unity's
		/// enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		/// <summary>
		/// Returns nothing here; Unity's StartCoroutine returns the Coroutine it starts.
		/// </summary>
		public void StartCoroutine(IEnumerator _routine) { Engine.StartCoroutine(this, _routine); }
	}

	public sealed class Transform : Component, IEnumerable
	{
		[NonSerialized] Transform parentTransform;
		[NonSerialized] List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int _index) { return children[_index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		internal void Detach() { SetParentRaw(null); }

		internal void SetParentRaw(Transform _parent)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = _parent;
			if (_parent != null)
				_parent.children.Add(this);
		}

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentRaw(value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}

		Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 _p)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, _p);
			return parent == null ? p : parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 _p)
		{
			Vector3 p = Quaternion.Inverse(localRotation) * ((parent == null ? _p : parent.InverseTransformPoint(_p)) - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public void Translate(Vector3 _v) { position += rotation * _v; }
	}
}
