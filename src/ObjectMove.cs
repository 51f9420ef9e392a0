/*
 * Moves the object in world space at a constant velocity, given per axis in units per second and
 * scaled by frame time.
 */
using UnityEngine;

public class ObjectMove : MonoBehaviour {

	public float speedX;
	public float speedY;
	public float speedZ;

	Vector3 auxPosition;

	void Update () 
	{
		auxPosition = transform.position;

		auxPosition.x += speedX * Time.deltaTime;
		auxPosition.y += speedY * Time.deltaTime;
		auxPosition.z += speedZ * Time.deltaTime;

		transform.position = auxPosition;
	}

}
