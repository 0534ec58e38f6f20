/*
 * Holds one pending menu choice in a lazily created singleton component that survives scene loads.
 * A caller stores a menuType with setMenu, and the next getMenu returns it and falls back to
 * MainMenu, so each choice is read once.
 */
using System;
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    // DefaultMenuManager has to be initialized before playing
    [NonSerializedAttribute]
    static MenuManager defaultMenuManager;

    [NonSerializedAttribute]
    static GameObject menuManagerObject;
    menuType mMenu = menuType.MainMenu;

    // Build MenuManager system
    public static MenuManager DefaultMenuManager()
    {
        // Unity's object check also treats a destroyed component as absent, so a fresh object is
        // built then.
        if (!defaultMenuManager)
        {
            menuManagerObject = new GameObject("Default Menu Manager");
            defaultMenuManager = (MenuManager)menuManagerObject.AddComponent(typeof(MenuManager));
        }

        // Make it not be destroyed automatically when loading new scenes
        DontDestroyOnLoad(defaultMenuManager);
        return defaultMenuManager;
    }

    public virtual void setMenu(menuType _menu)
    {
        mMenu = _menu;
    }

    /// <summary>
    /// Reading consumes the choice: a second call returns MainMenu unless setMenu ran in between.
    /// </summary>
    public virtual menuType getMenu()
    {
        menuType result = mMenu;
        mMenu = menuType.MainMenu;
        return result;
    }

    public virtual void resetMenu()
    {
        mMenu = menuType.MainMenu;
    }

}
