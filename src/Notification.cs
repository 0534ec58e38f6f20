// A notification posted through the NotificationCenter
public class Notification
{
	public object data;
	
	public Notification(object _data)
	{
		data = _data;
	}
}
