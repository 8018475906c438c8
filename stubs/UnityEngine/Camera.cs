// Stand-in for the Unity engine: Camera (main camera by tag, plain projection math; renders nothing).
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		int pixelWidth { get { return (int)(Screen.width * rect.width); } }
		int pixelHeight { get { return (int)(Screen.height * rect.height); } }
		Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight); } }
		public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } }

		public static Camera main
		{
			get
			{
				foreach (var go in UnityHost.SceneObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						var c = go.FindOwn(typeof(Camera)) as Camera;
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}

		// Camera space: x right, y up, z forward (distance in front of the camera).
		Vector3 ToViewport(Vector3 local)
		{
			if (orthographic)
				return new Vector3(0.5f + local.x / (orthographicSize * aspect) * 0.5f, 0.5f + local.y / orthographicSize * 0.5f, local.z);
			float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float z = Math.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
			return new Vector3(0.5f + local.x / (z * h * aspect) * 0.5f, 0.5f + local.y / (z * h) * 0.5f, local.z);
		}
		Vector3 FromViewport(Vector3 v)
		{
			if (orthographic)
				return new Vector3((v.x - 0.5f) * 2f * orthographicSize * aspect, (v.y - 0.5f) * 2f * orthographicSize, v.z);
			float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3((v.x - 0.5f) * 2f * v.z * h * aspect, (v.y - 0.5f) * 2f * v.z * h, v.z);
		}
		Vector3 ToCamera(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }
		Vector3 ToWorld(Vector3 local) { return transform.position + transform.rotation * local; }

		public Vector3 WorldToViewportPoint(Vector3 position) { return ToViewport(ToCamera(position)); }
		public Vector3 ViewportToWorldPoint(Vector3 position) { return ToWorld(FromViewport(position)); }
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
		Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.width == 0 ? 0 : (position.x - r.x) / r.width, r.height == 0 ? 0 : (position.y - r.y) / r.height, position.z);
		}
		Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 near = ToWorld(FromViewport(new Vector3(position.x, position.y, nearClipPlane)));
			Vector3 far = ToWorld(FromViewport(new Vector3(position.x, position.y, nearClipPlane + 1f)));
			// For a perspective camera the ray starts at the camera position, where Unity starts
			// it on the near clip plane.
			return new Ray(orthographic ? near : transform.position, orthographic ? transform.forward : far - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
	}
}
