/*
 * Turns the object about one local Euler axis to a random angle between minAngle and maxAngle,
 * pauses a random minTime to maxTime seconds, then eases to a new angle, repeating.
 * ChangeTargetAngle, run by Invoke, starts each turn. Update then eases from the previous target
 * with SmoothStep and, once the turn ends, schedules the next ChangeTargetAngle.
 */
using UnityEngine;

public class RandomRotationInAxis : MonoBehaviour
{
	public enum Axis {
		X, Y, Z
	}

	public Axis rotationAxis = Axis.Y;
	public float maxAngle = 30f;
	public float minAngle = 0f;
	
	/// <summary>
	/// Start angle of the current turn; it is the previous target, not the live rotation.
	/// </summary>
	float currentAngle;
	float targetAngle;
	/// <summary>
	/// Turn progress from 0 to 1, advanced SmoothValue per second, so 1 takes about a second and
	/// 0.5 about two.
	/// </summary>
	float rotationTimer;
	
	bool rotating;
	
	public float minTime = 3f;
	public float maxTime = 4f;
	
	public float SmoothValue = 1f;
	
	void Start () {
		
		if (rotationAxis == Axis.X )
		{
			targetAngle = transform.localRotation.eulerAngles.x;
		}
		else if (rotationAxis == Axis.Y )
		{
			targetAngle = transform.localRotation.eulerAngles.y;
		}
		else if (rotationAxis == Axis.Z )
		{
			targetAngle = transform.localRotation.eulerAngles.z;
		}
		
		Invoke( "ChangeTargetAngle", Random.Range( minTime, maxTime ) );
	}
	
	
	void Update () {
		
		if (rotating)
		{	
			if (rotationTimer <= 1f){
				// Only the chosen axis is eased; the other two are read back from the current
				// rotation each frame.
				transform.localRotation = Quaternion.Euler(new Vector3(rotationAxis == Axis.X ? Mathf.SmoothStep(currentAngle, targetAngle, rotationTimer) : 
				                                                                                transform.localRotation.eulerAngles.x,
				                                                       rotationAxis == Axis.Y ? Mathf.SmoothStep(currentAngle, targetAngle, rotationTimer) : 
				                                                                                transform.localRotation.eulerAngles.y,
				                                                       rotationAxis == Axis.Z ? Mathf.SmoothStep(currentAngle, targetAngle, rotationTimer) : 
				                                                                                transform.localRotation.eulerAngles.z));
				rotationTimer += SmoothValue * Time.deltaTime;
			}
			else {
				rotating = false;
				Invoke( "ChangeTargetAngle", Random.Range( minTime, maxTime ) );
			}
		}
	}
	
	void ChangeTargetAngle()
	{
		// The first turn starts from the angle read in Start.
		currentAngle = targetAngle;
		rotating = true;
		rotationTimer = 0;
		
		targetAngle = Random.Range( minAngle, maxAngle );
	}
}
