/*
 * Holds the object at the world rotation it had in Start by overwriting its rotation every frame.
 * The hold is released from a player-destroyed notification until the next play-again
 * notification.
 */
using UnityEngine;

public class FixedGlobalRotation : MonoBehaviour {

	/// <summary>
	/// Captured once in Start; later rotations are never re-captured.
	/// </summary>
	Quaternion initialRotation;
	/// <summary>
	/// Starts true, so the lock holds before any notification arrives.
	/// </summary>
	bool on = true;

	void Start () 
	{
		initialRotation = gameObject.transform.rotation;

		NotificationCenter.defaultCenter.addListener( OnPlayerDestroyed, NotificationType.OnPlayerDestroyed);
		NotificationCenter.defaultCenter.addListener( OnPressedPlayAgain, NotificationType.OnPressedPlayAgain);
	}

	void OnDestroy()
	{
		NotificationCenter.defaultCenter.removeListener (OnPlayerDestroyed, NotificationType.OnPlayerDestroyed);
		NotificationCenter.defaultCenter.removeListener (OnPressedPlayAgain, NotificationType.OnPressedPlayAgain);
	}

	void Update () 
	{
		if (on) {
			gameObject.transform.rotation = initialRotation;
		}
	}

	void OnPlayerDestroyed(Notification note)
	{
		on = false;
	}

	void OnPressedPlayAgain(Notification note)
	{
		on = true;
	}

	
}
