/*
 * Plays the player's death on the Animator of the first child by setting its hasDead flag, while
 * sliding this object's local position from vectbegin to vectend over maxTime seconds; play again
 * clears the flag.
 */
using UnityEngine;
using System.Collections;

public class PlayerAnimatorController : MonoBehaviour {

	private Animator animatorController;

	public float maxTime;
	public Vector3 vectbegin;
	public Vector3 vectend;

	void Start () 
	{
		animatorController = gameObject.transform.GetChild(0).GetComponent<Animator>();
		NotificationCenter.defaultCenter.addListener(OnPlayerDestroyed, NotificationType.OnPlayerDestroyed);
		NotificationCenter.defaultCenter.addListener(OnPressedPlayAgain, NotificationType.OnPressedPlayAgain);
	}
	
	void OnDestroy()
	{
		NotificationCenter.defaultCenter.removeListener(OnPlayerDestroyed, NotificationType.OnPlayerDestroyed);
		NotificationCenter.defaultCenter.removeListener(OnPressedPlayAgain, NotificationType.OnPressedPlayAgain);
	}

	void OnPlayerDestroyed(Notification note)
	{
		animatorController.SetBool("hasDead", true);

		// Started by name so OnPressedPlayAgain can stop it by the same name.
		StartCoroutine("DeadAnimation");
	}

	void OnPressedPlayAgain(Notification note)
	{
		animatorController.SetBool("hasDead", false);
		// Stops a death slide still running, then restores the starting position it moved away from.
		StopCoroutine("DeadAnimation");
		gameObject.transform.localPosition = vectbegin;
	}

	IEnumerator DeadAnimation()
	{
		float time = 0.0f;

		while(time < maxTime)
		{
			// With maxTime 2, after 0.5 seconds the fraction is 0.25, a quarter of the way; a
			// maxTime of zero or less skips the loop and snaps straight to vectend.
			gameObject.transform.localPosition = Vector3.Lerp(vectbegin, vectend, time/maxTime);
			time += Time.deltaTime;
			yield return null;
		}

		gameObject.transform.localPosition = vectend;
	}
}
