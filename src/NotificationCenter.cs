using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Routes notifications to the listeners registered for their type. Listeners of a type are called
/// in the order they were added.
/// </summary>
public class NotificationCenter
{
	public static NotificationCenter defaultCenter = new NotificationCenter();

	private Dictionary<NotificationType, List<OnNotificationDelegate>> listeners = new Dictionary<NotificationType, List<OnNotificationDelegate>>();

	public void addListener(OnNotificationDelegate newListener, NotificationType type)
	{
		List<OnNotificationDelegate> list;
		if (!listeners.TryGetValue(type, out list))
		{
			list = new List<OnNotificationDelegate>();
			listeners[type] = list;
		}
		list.Add(newListener);
	}

	/// <summary>
	/// Removing a listener that was never added does nothing.
	/// </summary>
	public void removeListener(OnNotificationDelegate listener, NotificationType type)
	{
		List<OnNotificationDelegate> list;
		if (listeners.TryGetValue(type, out list))
		{
			list.Remove(listener);
		}
	}

	public void postNotification(Notification note)
	{
		List<OnNotificationDelegate> list;
		if (note == null || !listeners.TryGetValue(note.type, out list) || list.Count == 0)
		{
			return;
		}

		// A copy is walked so that listeners added or removed by a handler do not change this post.
		OnNotificationDelegate[] current = list.ToArray();
		for (int i = 0; i < current.Length; i++)
		{
			current[i](note);
		}
	}
}
