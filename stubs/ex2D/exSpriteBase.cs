// Stands in for ex2D, a third-party 2D sprite package: what its sprites and sprite fonts share.
// Each keeps its own mesh in a MeshFilter beside a Renderer, so the renderer's bounds follow the
// mesh and the transform.
using UnityEngine;

public abstract class exSpriteBase : MonoBehaviour
{
	public MeshFilter meshFilter { get; private set; }

	protected void Awake()
	{
		if (GetComponent<Renderer>() == null) gameObject.AddComponent<Renderer>();
		meshFilter = GetComponent<MeshFilter>() ?? gameObject.AddComponent<MeshFilter>();
		// A copy made by Instantiate gets a mesh of its own, not the original's.
		meshFilter.sharedMesh = new Mesh();
		Build(meshFilter.sharedMesh);
	}

	/// <summary>Writes this sprite's geometry (here its bounds, centred on the transform) into the mesh.</summary>
	protected abstract void Build(Mesh mesh);
}
