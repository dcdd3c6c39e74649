// Stand-in for Unity's Camera, written from the scripts' calls and Unity's documented projection
// formulas; not Unity's code. It renders nothing. Screen points are in pixels from the bottom
// left, with z the distance in front of the camera.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public bool orthographic;
		public float orthographicSize = 5f;

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get { return Host.Find(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
		}
		public static Camera mainCamera { get { return main; } }

		public float aspect { get { return Screen.width / (float)Screen.height; } }

		// Half the view's height, in world units, at the given distance in front.
		float HalfHeight(float depth)
		{
			return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(l.z);
			return new Vector3((l.x / (h * aspect) + 1) / 2 * Screen.width, (l.y / h + 1) / 2 * Screen.height, l.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			Vector3 l = new Vector3((position.x * 2 - 1) * h * aspect, (position.y * 2 - 1) * h, position.z);
			return transform.position + transform.rotation * l;
		}

		// The ray starts on the near plane under the screen point; an orthographic camera's rays all
		// run along its forward.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, nearClipPlane));
			return new Ray(near, orthographic ? transform.forward : near - transform.position);
		}
	}
}
