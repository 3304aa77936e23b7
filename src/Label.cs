using UnityEngine;

/// <summary>
/// A text label drawn by its ex2D sprite font.
/// </summary>
public class Label : MonoBehaviour
{
	public exSpriteFont spriteFont;
}
