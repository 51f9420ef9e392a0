/*
 * Freezes this object's Animator when the player-destroyed notification arrives and resumes it
 * when play-again is pressed. The listeners on the shared notification center are held from Start
 * until OnDestroy.
 */
using UnityEngine;

public class StopAnimationWhenPlayerDie : MonoBehaviour {

	void Start()
	{
		NotificationCenter.defaultCenter.addListener( OnPlayerDestroyed, NotificationType.OnPlayerDestroyed);
		NotificationCenter.defaultCenter.addListener( OnPressedPlayAgain, NotificationType.OnPressedPlayAgain);
	}

	void OnDestroy()
	{
		NotificationCenter.defaultCenter.removeListener (OnPlayerDestroyed, NotificationType.OnPlayerDestroyed);
		NotificationCenter.defaultCenter.removeListener (OnPressedPlayAgain, NotificationType.OnPressedPlayAgain);
	}
	
	void OnPlayerDestroyed(Notification note)
	{
		// Objects without an Animator are skipped; the component is looked up again on each
		// notification rather than cached.
		if( gameObject.GetComponent<Animator>())
		{
			gameObject.GetComponent<Animator>().enabled = false;
		}
	}
	
	void OnPressedPlayAgain(Notification note)
	{
		if( gameObject.GetComponent<Animator>())
		{
			gameObject.GetComponent<Animator>().enabled = true;
		}
	}

}
