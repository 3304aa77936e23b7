// Stands in for ex2D's exSpriteFont: text drawn with a bitmap font, here each character 10 units
// wide and each line 20 high. Setting the text rebuilds the mesh on the next Update, or at once
// through UpdateMesh / ForceUpdateMesh, which write this font's text into the mesh given.
using System.Linq;
using UnityEngine;

public class exSpriteFont : exSpriteBase
{
	const float glyphWidth = 10, lineHeight = 20;

	string content = "";
	bool dirty;

	public Color topColor = Color.white;
	public Color botColor = Color.white;
	public bool useOutline;

	public string text { get { return content; } set { content = value; dirty = true; } }

	void Update()
	{
		if (dirty) UpdateMesh(meshFilter.sharedMesh);
	}

	public void UpdateMesh(Mesh mesh) { ForceUpdateMesh(mesh); }

	public void ForceUpdateMesh(Mesh mesh)
	{
		string[] lines = content.Split('\n');
		mesh.bounds = new Bounds(Vector3.zero, new Vector3(lines.Max(l => l.Length) * glyphWidth, lines.Length * lineHeight, 0));
		if (mesh == meshFilter.sharedMesh) dirty = false;
	}

	protected override void Build(Mesh mesh) { ForceUpdateMesh(mesh); }
}
