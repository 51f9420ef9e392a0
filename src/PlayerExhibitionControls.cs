using UnityEngine;
using System.Collections;

/// <summary>
/// Shows clips in turn or at random; AnimationSpeed must match AnimationNames in length.
/// </summary>
public class PlayerExhibitionControls : MonoBehaviour {

	public string[] AnimationNames;
	public float[] AnimationSpeed;

	// Animation
	
	Animation PlayerAnimation;
	/// <summary>
	/// -1 makes the first ordered step land on clip 0.
	/// </summary>
	int newAnim = -1;

	public bool randomAnims = true;
	
	// Time between animation changes
	
	public float minTime = 1f;
	public float maxTime = 2f;

	void OnEnable()
	{
		// Initialize Animation Handling
		
		PlayerAnimation = gameObject.GetComponent<Animation>();
		
		// Play different animations
		
		PlayerAnimation.Play ();
		ChangeAnim();
	}

	void OnDisable()
	{
		// Ends the pending switch chain, so that OnEnable starts the only one.
		StopAnim();
		StopAllCoroutines();
	}
	
	void ChangeAnim()
	{
		if (randomAnims) {
			newAnim = Random.Range(0, AnimationNames.Length);
			PlayerAnimation.CrossFade(AnimationNames[newAnim], 1f);
			PlayerAnimation[AnimationNames [newAnim]].speed = AnimationSpeed [newAnim];

			Invoke( "ChangeAnim", Random.Range( minTime, maxTime ) );
		} else {
			newAnim = (newAnim + 1) % AnimationNames.Length;
			PlayerAnimation.CrossFade(AnimationNames[newAnim], 1f);
			PlayerAnimation[AnimationNames [newAnim]].speed = AnimationSpeed [newAnim];

			// A clip that plays once starts a run of queued clips instead of a timed switch.
			if (PlayerAnimation.GetClip(AnimationNames[newAnim]).wrapMode == WrapMode.Once)
			{
				QueueAnimations();
			}
			else {
				Invoke( "ChangeAnim", Random.Range( minTime, maxTime ) );
			}
		}
	}

	void QueueAnimations()
	{
		// After the last clip, wait for playback to stop before wrapping around to the first.
		if (newAnim + 1 == AnimationNames.Length)
		{
			// Last animation, wait until the animation ends
			StartCoroutine( "WaitForAnimationToEnd" );
		}
		else 
		{
			// Queue the next animations and see if one of the queued animations loops
			
			newAnim = newAnim + 1;
			PlayerAnimation.PlayQueued(AnimationNames[newAnim]);
			
			// Keeps queueing until a looping clip, which then holds until the timed switch.
			if (PlayerAnimation[AnimationNames [newAnim]].wrapMode != WrapMode.Loop )
			{
				QueueAnimations();
			}
			else
			{
				StartCoroutine( "WaitForLoopAnimation" );
			}
		}
	}
	
	IEnumerator WaitForAnimationToEnd()
	{
		while(PlayerAnimation.isPlaying)
		{
			yield return null;
		}
		
		ChangeAnim();
	}
	
	IEnumerator WaitForLoopAnimation()
	{
		// The queued clip's wrap mode does not change while waiting, so this loop ends only if
		// that clip already loops.
		while (PlayerAnimation.GetClip(AnimationNames[newAnim]).wrapMode != WrapMode.Loop)
		{
			yield return null;
		}
		
		Invoke( "ChangeAnim", Random.Range( minTime, maxTime ) );
	}
	
	/// <summary>
	/// Only cancels timed switches; running coroutines can still call ChangeAnim later.
	/// </summary>
	public void StopAnim()
	{
		CancelInvoke("ChangeAnim");
	}
}
