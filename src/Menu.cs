using UnityEngine;

/// <summary>
/// A menu screen; MenuManager opens and closes it, and listeners tell menus apart by name.
/// </summary>
public class Menu : MonoBehaviour
{
}
