/*
 * Turns the object every frame, in edit mode as well as in play, to face the main camera.
 */
using UnityEngine;

[ExecuteInEditMode]

public class CameraFacingBillboard : MonoBehaviour
{
	void Update()
	{
		transform.LookAt(Camera.main.transform, Vector3.up);
	}
}
