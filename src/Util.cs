using UnityEngine;

public static class Util
{
	/// <summary>Puts the transform's game object and all below it on the layer.</summary>
	public static void MoveToLayer(Transform root, int layer)
	{
		root.gameObject.layer = layer;
		for (int i = 0; i < root.childCount; i++)
			MoveToLayer(root.GetChild(i), layer);
	}
	
	public static int BoolToInt(bool value)
	{
		return value ? 1 : 0;
	}
	
	/// <summary>Draws the bounds' box as a gizmo in the color.</summary>
	public static void DrawBounds(Bounds bounds, Color color)
	{
		Gizmos.color = color;
		Gizmos.DrawWireCube(bounds.center, bounds.size);
	}
}
