// Stand-in for the Unity engine's cameras, colliders and renderers (UnityEngine): orthographic
// projection, box colliders and ray casts, which is all the game's scripts and the example use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public int cullingMask = -1;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		float halfWidth { get { return orthographicSize * Screen.width * rect.width / (Screen.height * rect.height); } }

		public Vector3 WorldToScreenPoint(Vector3 _p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (_p - transform.position);
			return new Vector3((rect.x + (l.x / halfWidth * 0.5f + 0.5f) * rect.width) * Screen.width, (rect.y + (l.y / orthographicSize * 0.5f + 0.5f) * rect.height) * Screen.height, l.z);
		}

		public Ray ScreenPointToRay(Vector3 _p)
		{
			float vx = (_p.x / Screen.width - rect.x) / rect.width, vy = (_p.y / Screen.height - rect.y) / rect.height;
			Vector3 l = new Vector3((vx - 0.5f) * 2f * halfWidth, (vy - 0.5f) * 2f * orthographicSize, nearClipPlane);
			return new Ray(transform.position + transform.rotation * l, transform.forward);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>
		/// Only BoxCollider overrides this, so no other collider is ever hit in this stub; Unity
		/// casts against every collider type.
		/// </summary>
		public virtual bool Raycast(Ray _ray, out RaycastHit _hit, float _maxDistance) { _hit = default(RaycastHit); return false; }
		internal virtual Bounds worldBounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Bounds worldBounds
		{
			get
			{
				Vector3 e = size * 0.5f;
				Bounds b = new Bounds(transform.TransformPoint(center - e), Vector3.zero);
				for (int i = 1; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
				return b;
			}
		}

		/// <summary>Slab test in the box's local space; a box of zero thickness is still hit.</summary>
		public override bool Raycast(Ray _ray, out RaycastHit _hit, float _maxDistance)
		{
			_hit = default(RaycastHit);
			if (!enabled)
				return false;
			Vector3 o = transform.InverseTransformPoint(_ray.origin);
			Vector3 d = transform.InverseTransformPoint(_ray.origin + _ray.direction) - o;
			Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
			// near starts at 0, so a ray that starts inside the box hits it at its origin with
			// distance 0; Unity's ray casts do not detect a collider the ray starts inside.
			float near = 0f, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-7f)
				{
					if (o[i] < min[i] - 1e-4f || o[i] > max[i] + 1e-4f)
						return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far + 1e-4f)
					return false;
			}
			Vector3 p = transform.TransformPoint(o + d * near);
			_hit = new RaycastHit { point = p, distance = Vector3.Distance(_ray.origin, p), collider = this };
			return _hit.distance <= _maxDistance;
		}
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider on an active object in the layer mask.</summary>
		public static bool Raycast(Ray _ray, out RaycastHit _hit, float _maxDistance, int _layerMask)
		{
			_hit = default(RaycastHit);
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				RaycastHit h;
				if ((_layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(_ray, out h, _maxDistance) && (!found || h.distance < _hit.distance))
				{
					_hit = h;
					found = true;
				}
			}
			return found;
		}
	}

	public class Shader : Object { }

	public class Material : Object
	{
		public Shader shader;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Color GetColor(string _name) { return colors.ContainsKey(_name) ? colors[_name] : Color.white; }
		public void SetColor(string _name, Color _color) { colors[_name] = _color; }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		public Material material { get { return sharedMaterial; } }
	}
}
