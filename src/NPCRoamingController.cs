/*
 * Makes a character wander around its starting point. It plays idle clips chosen at random, then
 * after a random delay walks to a random point within MovementRange while turning smoothly toward
 * it. On arrival it goes back to idling and schedules the next walk. Invoke timers and one
 * coroutine drive this; a walk cancels the pending idle change, and arrival restarts it.
 * IdleAnimationNames and IdleAnimationSpeed are read with the same index.
 */
using UnityEngine;
using System.Collections;

public class NPCRoamingController : MonoBehaviour
{
	public string WalkAnimationName;
	public string[] IdleAnimationNames;
	public float[] IdleAnimationSpeed;

	Animation PlayerAnimation;

	public float MovementRange = 10f;
	public float MovementSpeed = 1f;

	// Movement

	public float minStartMoveTime = 2f;
	public float maxStartMoveTime = 3f;

	// Animation

	public float minChangeIdleAnimTime = 2f;
	public float maxChangeIdleAnimTime = 4f;
	
	Vector3 oriPosition;
	Vector3 targetPosition;
	
	void OnEnable()
	{
		// Initialize Animation Handling
		
		PlayerAnimation = gameObject.GetComponent<Animation>();
		PlayerAnimation.Play ();
		
		// Start first animation
		
		PlayerAnimation[IdleAnimationNames [0]].speed = IdleAnimationSpeed [0];
	}

	void Start ()
	{		
		// Centre of every wander, taken once, so targets stay around the spawn point.
		oriPosition = transform.position;
		
		// Change animation
		ChangeAnim();
		
		// Move
		Invoke( "Move", Random.Range (minStartMoveTime, maxStartMoveTime ) );
	}
	
	void Move()
	{
		// Flat random direction with x and z in -1..1 and y 0, normalized, so targets lie on the
		// horizontal plane.
		Vector3 randomPosition = new Vector3 (Random.Range (-1f, 1f), 0, Random.Range (-1f, 1f));
		randomPosition = randomPosition.normalized;

		// Distance is MovementRange times a random fraction; for example, range 10 and fraction
		// 0.4 put the target 4 units away.
		targetPosition = oriPosition + (randomPosition * MovementRange * Random.Range (0f, 1f));
		StartCoroutine( MoveCoroutine() );
	}
	
	IEnumerator MoveCoroutine()
	{
		// LookAt only computes the facing rotation; the old rotation is restored so the loop can
		// turn the character gradually.
		Quaternion oriQuat = transform.rotation;

		transform.LookAt (targetPosition);

		Quaternion targetQuat = transform.rotation;
		transform.rotation = oriQuat;
		
		// Idle switching pauses while walking; ChangeAnim at the end restarts it.
		CancelInvoke( "ChangeAnim" );
		
		PlayerAnimation.CrossFade(WalkAnimationName, 0.5f);
		
		// The walk ends within 1 unit of the target, so a target closer than that ends it at once.
		while ( Vector3.Distance(targetPosition, transform.position) > 1f )
		{
			Vector3 newPosition = transform.position;
			newPosition += (targetPosition - transform.position).normalized * MovementSpeed * Time.deltaTime;
			transform.position = newPosition;

			Quaternion quat = Quaternion.Slerp (transform.rotation, targetQuat, Time.deltaTime * 5f);
			transform.rotation = quat;

			yield return null;
		}
		
		ChangeAnim();
		
		Invoke( "Move", Random.Range (minStartMoveTime, maxStartMoveTime) );
	}
	
	void ChangeAnim()
	{
		int newAnim = Random.Range(0, IdleAnimationNames.Length);
		PlayerAnimation.CrossFade(IdleAnimationNames[newAnim], 0.5f);
		PlayerAnimation[IdleAnimationNames [newAnim]].speed = IdleAnimationSpeed [newAnim];
		
		Invoke( "ChangeAnim", Random.Range( minChangeIdleAnimTime, maxChangeIdleAnimTime ) );
	}
}
