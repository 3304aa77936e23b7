using UnityEngine;

/// <summary>
/// Base of the on-screen controls: each sets Value from the player's input.
/// </summary>
public class InputControll : MonoBehaviour
{
	public float Value { get; protected set; }
}
