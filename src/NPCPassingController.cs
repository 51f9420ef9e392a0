/*
 * Moves the object at a constant speed along world X or Z in physics steps, jumping it back by
 * offset whenever it passes limit. This makes it loop between start and limit.
 */
using UnityEngine;

public class NPCPassingController : MonoBehaviour {
	
	public enum Axis{
		X, Z
	}

	public Axis movementAxis;
	public float speed;
	public float start;
	public float limit;
	
	Vector3 auxPosition;
	
	float offset;

	// Use this for initialization
	void Start () {
	
		// Wrap distance. For example, start 0 and limit 20 give 20, so a position of 20.3 becomes
		// 0.3 and the overshoot is kept.
		offset = limit - start;
	
	}
	
	void FixedUpdate () {
		
		auxPosition = transform.position;
		
		// Check the selected axis
		
		if (movementAxis == Axis.X)
		{
			auxPosition.x += speed * Time.deltaTime;
			
			// The sign of speed decides which side of limit counts as passed; with speed 0 the
			// object never wraps.
			if((speed > 0) && (auxPosition.x > limit) || (speed < 0) && (auxPosition.x < limit))
			{
				auxPosition.x -= offset;
			}
		}
		else if (movementAxis == Axis.Z)
		{
			auxPosition.z += speed * Time.deltaTime;
			
			if((speed > 0) && (auxPosition.z > limit) || (speed < 0) && (auxPosition.z < limit))
			{
				auxPosition.z -= offset;
			}
		}
		
		transform.position = auxPosition;
	
	}
}
