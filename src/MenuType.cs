using UnityEngine;

// Base of the menus the Menus scene opens
[System.Serializable]
public class MenuType : MonoBehaviour
{
	public virtual void Start() {}
	public virtual void Update() {}
	public virtual void ApplicateScreenMode() {}
	public virtual void changeMenu(menuType menu) {}
	public virtual void Main() {}
}
