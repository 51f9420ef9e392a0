/*
 * Swings the object's Y Euler angle around the rotation held at Start, following a sine of elapsed
 * time. Angle is the full peak-to-peak swing, so 90 gives plus or minus 45 degrees.
 */
using UnityEngine;

public class OscillateInAxis : MonoBehaviour{
		
	/// <summary>
	/// Mathf.Sin takes radians, so 1 gives one full swing about every 6.28 seconds.
	/// </summary>
	public float Frequency = 1f;
	public float Angle = 90f;
	
	Quaternion OriginalRotation;
	float initTime;
	
	// Use this for initialization
	void Start () {
		OriginalRotation = transform.rotation;
		initTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		transform.rotation = Quaternion.Euler(OriginalRotation.eulerAngles.x, 
		                                      OriginalRotation.eulerAngles.y + Mathf.Sin((Time.time - initTime) * Frequency) * Angle / 2f, 
		                                      OriginalRotation.eulerAngles.z);
	}
}
