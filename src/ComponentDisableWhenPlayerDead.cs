/*
 * Turns one assigned script off when the player-destroyed notification arrives and back on when
 * play-again is pressed. The listeners on the shared notification center are added in Start and
 * removed in OnDestroy.
 */
using UnityEngine;

public class ComponentDisableWhenPlayerDead : MonoBehaviour
{
	public MonoBehaviour scriptComponent;
	
	void Start()
	{
		NotificationCenter.defaultCenter.addListener( OnPlayerDestroyed, NotificationType.OnPlayerDestroyed);
		NotificationCenter.defaultCenter.addListener( OnPressedPlayAgain, NotificationType.OnPressedPlayAgain);
	}

	void OnDestroy()
	{
		// Both listeners are removed here so that the center stops calling these handlers once
		// this object is gone.
		NotificationCenter.defaultCenter.removeListener (OnPlayerDestroyed, NotificationType.OnPlayerDestroyed);
		NotificationCenter.defaultCenter.removeListener (OnPressedPlayAgain, NotificationType.OnPressedPlayAgain);
	}
	
	void OnPlayerDestroyed(Notification note)
	{
		// If no script is assigned, both handlers do nothing.
		if (scriptComponent != null)
		{
			scriptComponent.enabled = false;
		}
	}
	
	void OnPressedPlayAgain(Notification note)
	{
		if (scriptComponent != null)
		{
			scriptComponent.enabled = true;
		}
	}
}
