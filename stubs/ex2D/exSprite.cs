// Stands in for ex2D's exSprite: a sprite of a given size (set by the host, as the atlas would),
// scaled and tinted; its renderer's bounds follow its size, scale and transform.
using UnityEngine;

public class exSprite : exSpriteBase
{
	float spriteWidth, spriteHeight;
	Vector2 spriteScale = new Vector2(1, 1);

	public Color color = Color.white;

	public float width { get { return spriteWidth; } set { spriteWidth = value; Build(meshFilter.sharedMesh); } }
	public float height { get { return spriteHeight; } set { spriteHeight = value; Build(meshFilter.sharedMesh); } }
	public Vector2 scale { get { return spriteScale; } set { spriteScale = value; Build(meshFilter.sharedMesh); } }

	protected override void Build(Mesh mesh)
	{
		mesh.bounds = new Bounds(Vector3.zero, new Vector3(spriteWidth * spriteScale.x, spriteHeight * spriteScale.y, 0));
	}
}
