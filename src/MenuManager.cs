/*
 * Opens and closes menus by activating or deactivating the menu's whole object tree, then tells
 * MenuOpened or MenuClosed listeners. Instance is the scene's MenuManager, searched for on first
 * use and cached after that.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
	public event System.Action<Menu> MenuOpened;
	public event System.Action<Menu> MenuClosed;
	
	private static MenuManager instance;
	
	public static MenuManager Instance {
		get {
			if( instance == null )
				instance = FindObjectOfType( typeof( MenuManager ) ) as MenuManager;
			return instance;
		}
	}
	
	public void OpenMenu(Menu menu)
	{
		menu.gameObject.SetActiveRecursively(true);
		OnMenuOpened(menu);
	}
	
	public void CloseMenu(Menu menu)
	{
		menu.gameObject.SetActiveRecursively(false);
		OnMenuClosed(menu);
	}
	
	private void OnMenuOpened(Menu menu)
	{
		if (MenuOpened != null)
			MenuOpened(menu);
	}
	
	private void OnMenuClosed(Menu menu)
	{
		if (MenuClosed != null)
			MenuClosed(menu);
	}
}
