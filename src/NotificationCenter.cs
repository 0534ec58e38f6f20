using UnityEngine;
using System.Collections;

// Hands the posted notifications to their observers
public class NotificationCenter
{
	private static NotificationCenter defaultCenter;
	private Hashtable mObservers = new Hashtable();	// Name of the notification -> its observers
	
	public static NotificationCenter DefaultCenter()
	{
		if (defaultCenter == null)
			defaultCenter = new NotificationCenter();
		return defaultCenter;
	}
	
	public virtual void AddObserver(object _observer, string _name)
	{
		if (mObservers[_name] == null)
			mObservers[_name] = new ArrayList();
		ArrayList observers = (ArrayList)mObservers[_name];
		if (!observers.Contains(_observer))
			observers.Add(_observer);
	}
	
	// The method "_name" of every component on each live observer's object gets the notification; destroyed observers are dropped
	public virtual void PostNotification(object _sender, string _name, object _data)
	{
		ArrayList observers = (ArrayList)mObservers[_name];
		if (observers == null)
			return;
		Notification notification = new Notification(_data);
		foreach (Component observer in observers.ToArray())
		{
			if (!observer)
				observers.Remove(observer);
			else
				observer.gameObject.SendMessage(_name, notification);
		}
	}
}
