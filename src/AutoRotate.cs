/*
 * Spins the object about one chosen local axis each frame, by rotationSpeed degrees per second.
 * The speed is scaled by frame time, so the result does not depend on frame rate.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour {

	public enum Axis {
		X, Y, Z
	}

	public Axis rotationAxis = Axis.Y;
	public float rotationSpeed = 1;

	void Update() {
		if (rotationAxis == Axis.X) {
			transform.Rotate (new Vector3 (1f, 0f, 0f), rotationSpeed * Time.deltaTime);
		} else if (rotationAxis == Axis.Y) {
			transform.Rotate (new Vector3 (0f, 1f, 0f), rotationSpeed * Time.deltaTime); 
		} else if (rotationAxis == Axis.Z) {
			transform.Rotate (new Vector3 (0f, 0f, 1f), rotationSpeed * Time.deltaTime);
		}
	} 

}
