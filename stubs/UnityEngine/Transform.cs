// Stands in for Unity (UnityEngine): the transform hierarchy and the components the scripts reach
// through it (Renderer, Camera, MeshFilter / Mesh, ParticleSystem).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var s = lossyScale;
			var q = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(q.x / s.x, q.y / s.y, q.z / s.z);
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
	}

	public class Renderer : Component
	{
		public Bounds bounds;
		public bool enabled = true;
	}

	public class Camera : Behaviour
	{
		/// <summary>Half the screen's height in world units (orthographic, as a GUI camera).</summary>
		public float orthographicSize = 5;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = 2 * orthographicSize / Screen.height;
			return transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
		}
	}

	public class Mesh : Object { }

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class ParticleSystem : Component
	{
		public float duration = 5;
		public float time;
		public bool loop = true;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; time = 0; }
	}
}
