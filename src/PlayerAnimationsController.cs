/*
 * Drives the player's legacy Animation clips from notifications. It starts on the walk clip,
 * switches between run and walk as the accelerate touch turns on or off, blends quickly into the
 * death clip when the player is destroyed, and goes back to walk on play again. Listeners added in
 * Start are removed in OnDestroy, so no handler stays registered for a destroyed object.
 */
using UnityEngine;

public class PlayerAnimationsController : MonoBehaviour {
	
	private Animation PlayerAnimationComponent;
	public string WalkAnimName = "Walk";
	public string RunAnimName = "Run";
	public string DeathAnimName = "Death";

	public float WalkAnimationSpeed = 1.0f;
	public float RunAnimationSpeed = 1.0f;
	public float DeathAnimationSpeed = 1.0f;

	// Use this for initialization
	void Start () {
		PlayerAnimationComponent = gameObject.GetComponent<Animation>();
		PlayerAnimationComponent.CrossFade(WalkAnimName, 0.25f);
		PlayerAnimationComponent[WalkAnimName].speed = WalkAnimationSpeed;
		NotificationCenter.defaultCenter.addListener(OnTouchedScreenAccel, NotificationType.OnTouchedScreenAccel);
		NotificationCenter.defaultCenter.addListener(OnPlayerDestroyed, NotificationType.OnPlayerDestroyed);
		NotificationCenter.defaultCenter.addListener(OnPressedPlayAgain, NotificationType.OnPressedPlayAgain);
	}
	
	void OnDestroy()
	{
		NotificationCenter.defaultCenter.removeListener(OnTouchedScreenAccel, NotificationType.OnTouchedScreenAccel);
		NotificationCenter.defaultCenter.removeListener(OnPlayerDestroyed, NotificationType.OnPlayerDestroyed);
		NotificationCenter.defaultCenter.removeListener(OnPressedPlayAgain, NotificationType.OnPressedPlayAgain);
	}
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Expects a BoolNotification: true means run and false means walk, each blended over 0.25
	/// seconds at its configured speed.
	/// </summary>
	void OnTouchedScreenAccel(Notification note)
	{
		BoolNotification info = note as BoolNotification;

		if (info.varBool)
		{
			PlayerAnimationComponent.CrossFade(RunAnimName, 0.25f);
			PlayerAnimationComponent[RunAnimName].speed = RunAnimationSpeed;
		}
		else
		{
			PlayerAnimationComponent.CrossFade(WalkAnimName, 0.25f);
			PlayerAnimationComponent[WalkAnimName].speed = WalkAnimationSpeed;
		}
	}

	void OnPlayerDestroyed(Notification note)
	{
		PlayerAnimationComponent[DeathAnimName].speed = DeathAnimationSpeed;
		PlayerAnimationComponent.CrossFade(DeathAnimName, 0.1f);
	}

	void OnPressedPlayAgain(Notification note)
	{
		PlayerAnimationComponent[WalkAnimName].speed = WalkAnimationSpeed;
		// This one-second blend eases out of the death pose, slower than the 0.1 second blend into
		// it.
		PlayerAnimationComponent.CrossFade(WalkAnimName, 1.0f);

	}
}
