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
		public Transform GetChild(int index) { return children[index]; }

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

		internal Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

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
		Bounds local;
		public bool enabled = true;

		/// <summary>The mesh's own bounds (its MeshFilter's, else those last set), placed by the transform.</summary>
		Bounds localBounds
		{
			get { var filter = GetComponent<MeshFilter>(); return filter != null ? filter.sharedMesh.bounds : local; }
			set { var filter = GetComponent<MeshFilter>(); if (filter != null) filter.sharedMesh.bounds = value; else local = value; }
		}

		/// <summary>World bounds: they follow the mesh and the transform (its corners placed, then enclosed).</summary>
		public Bounds bounds
		{
			get
			{
				Bounds b = localBounds, world = new Bounds(transform.TransformPoint(b.min), Vector3.zero);
				for (int i = 1; i < 8; i++)
					world.Encapsulate(transform.TransformPoint(new Vector3((i & 1) == 0 ? b.min.x : b.max.x, (i & 2) == 0 ? b.min.y : b.max.y, (i & 4) == 0 ? b.min.z : b.max.z)));
				return world;
			}
			set
			{
				var s = transform.lossyScale;
				localBounds = new Bounds(transform.InverseTransformPoint(value.center), new Vector3(value.size.x / s.x, value.size.y / s.y, value.size.z / s.z));
			}
		}
	}

	/// <summary>A collider; the host's part calls OnTriggerEnter(collider) on what enters a trigger.</summary>
	public class Collider : Component { }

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

	public class Mesh : Object
	{
		public Bounds bounds;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh = new Mesh();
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
