using UnityEngine;

// Component of the "Game" object: opens the level's tutorial panels one after another
[System.Serializable]
public class Panels : MonoBehaviour
{
	public string[]			panels = new string[0];	// The tutorial panels, named in order by the scene
	
	protected int			mCurrent = -1;
	protected Component		mPanel;
	protected bool			mLockTouchToPanel;
	
	public virtual void Start()
	{
		changePanel();
	}
	
	public virtual bool getLockTouchToPanel()					{ return mLockTouchToPanel; }
	public virtual void setLockTouchToPanel(bool _lockTouch)	{ mLockTouchToPanel = _lockTouch; }
	
	// Remove the open panel and open the next one; with none left, the flag is set
	public virtual void changePanel()
	{
		if (mPanel) Destroy(mPanel);
		mPanel = null;
		mCurrent++;
		if (mCurrent < panels.Length)
			mPanel = gameObject.AddComponent(panels[mCurrent]);
		else
			setLockTouchToPanel(true);
	}
}
