/*
 * Forwards notifications of the one type chosen in the Inspector to a UnityEvent, so responses can
 * be wired in the editor; it registers with NotificationCenter.defaultCenter in Start and
 * unregisters in OnDestroy.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class TriggerOnNotification : MonoBehaviour {
    [SerializeField]
    NotificationType notificationType;

    [Serializable]
    public class OnNotificationEvent : UnityEvent<Notification> { }

    public OnNotificationEvent onNotificationEvent = new OnNotificationEvent();
    
	// Use this for initialization
	void Start () {
        NotificationCenter.defaultCenter.addListener(OnNotification, notificationType);
	}

    void OnDestroy() {
        NotificationCenter.defaultCenter.removeListener(OnNotification, notificationType);
    }

    public void OnNotification(Notification notification) {
        onNotificationEvent.Invoke(notification);
    }

}
