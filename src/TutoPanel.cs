/*
 * Empty virtual hooks for tutorial panels; each panel overrides the ones it needs.
 */
using UnityEngine;

// Base of the tutorial panels
[System.Serializable]
public class TutoPanel : MonoBehaviour
{
	public virtual void Start() {}
	public virtual void Update() {}
	public virtual void NotificationTouchState(Notification notification) {}
	public virtual void Finish() {}
	public virtual void Main() {}
}
