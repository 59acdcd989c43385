// Stand-in for the game engine's cameras, colliders and picking: an orthographic camera over a
// 720 x 1280 screen, and a raycast that finds the front-most enabled box holding the ray's point.
// Not the real engine.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 1f;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.components)
				{
					Camera cam = c as Camera;
					// The camera's own enabled flag is not checked, unlike the engine, whose main
					// is the first enabled camera with this tag.
					if (cam != null && cam.tag == "MainCamera" && cam.gameObject.activeInHierarchy)
						return cam;
				}
				return null;
			}
		}

		float PixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 offset = position - transform.position;
			return new Vector3(offset.x * PixelsPerUnit + Screen.width / 2f, offset.y * PixelsPerUnit + Screen.height / 2f, offset.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 eye = transform.position;
			Vector3 origin = new Vector3((position.x - Screen.width / 2f) / PixelsPerUnit + eye.x, (position.y - Screen.height / 2f) / PixelsPerUnit + eye.y, eye.z);
			return new Ray(origin, new Vector3(0, 0, 1));
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public struct Touch
	{
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public Vector3 center;

		internal Vector3 worldCenter { get { return transform.position + Vector3.Scale(transform.lossyScale, center); } }

		internal bool Holds(Vector3 point)
		{
			Vector3 half = Vector3.Scale(transform.lossyScale, size) * 0.5f;
			Vector3 middle = worldCenter;
			return Math.Abs(point.x - middle.x) <= Math.Abs(half.x) && Math.Abs(point.y - middle.y) <= Math.Abs(half.y);
		}
	}

	public static class Physics
	{
		/// <summary>
		/// Direction and distance are ignored: any enabled box whose x and y span holds the ray's
		/// origin counts, and the one with the lowest centre z wins.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			foreach (Component c in Engine.components)
			{
				BoxCollider box = c as BoxCollider;
				if (box == null || !box.enabled || !box.gameObject.activeInHierarchy || !box.Holds(ray.origin))
					continue;
				if (hitInfo.collider == null || box.worldCenter.z < ((BoxCollider)hitInfo.collider).worldCenter.z)
					hitInfo.collider = box;
			}
			return hitInfo.collider != null;
		}
	}
}
