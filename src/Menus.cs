using UnityEngine;

// Component of the Menus scene's object: opens the menu MenuManager names
[System.Serializable]
public class Menus : MonoBehaviour
{
	private MenuType mMenu;
	
	public virtual void Start()
	{
		setMenu(MenuManager.DefaultMenuManager().getMenu());
	}
	
	// Remove the open menu and add the one named like the menu (none when this program doesn't hold it)
	public virtual void setMenu(menuType _menu)
	{
		if (mMenu) Destroy(mMenu);
		mMenu = gameObject.AddComponent(_menu.ToString()) as MenuType;
	}
}
