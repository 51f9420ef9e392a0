/*
 * Makes an object wander endlessly around its start position on the XZ plane: Move picks a random
 * target, the coroutine eases there, and on arrival it calls Move again.
 */
using UnityEngine;
using System.Collections;

public class VehicleTravelling : MonoBehaviour {

	private Vector3 oriPosition;
	private Vector3 targetPosition;

	public float MovementRange = 10.0f;

	public bool travelInX = true;
	public bool travelInZ = true;

	// Use this for initialization
	void Start () 
	{
		oriPosition = gameObject.transform.position;
		Move();
	}

	void Move()
	{
		float localInX = 0;
		float localInZ = 0;
		if (travelInX)
		{
			localInX = Random.Range(-1.0f, 1.0f);
		}

		if (travelInZ)
		{
			localInZ = Random.Range(-1.0f, 1.0f);
		}
		Vector3 localPos = new Vector3(localInX, 0, localInZ);
		localPos = localPos.normalized;
		// The target lies within MovementRange of the start position, not the current one; with
		// range 10 and a draw of 0.5 it is 5 units out along the random direction.
		targetPosition = oriPosition + localPos * MovementRange * Random.Range(0.0f, 1.0f);
		StartCoroutine(MoveCoroutine());
	}

	IEnumerator MoveCoroutine()
	{
		float initTime = Time.time;
		float duration = Random.Range(2.0f, 4.0f);

		Vector3 startPosition = gameObject.transform.position;
		while (Vector3.Distance(targetPosition, transform.position) > 0.10f)
		{
			Vector3 newPosition = transform.position;
			newPosition.x = Mathf.SmoothStep(startPosition.x, targetPosition.x, (Time.time - initTime)/duration);
			newPosition.z = Mathf.SmoothStep(startPosition.z, targetPosition.z, (Time.time - initTime)/duration);
			transform.position = newPosition;
			yield return null;
		}
		Move();
	}
}
