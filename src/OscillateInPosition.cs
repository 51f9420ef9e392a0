/*
 * Bobs the object along world Y around its Start position, following a sine of elapsed time, while
 * X and Z stay fixed. Amplitude is peak-to-peak, so 10 moves it 5 above and 5 below.
 */
using UnityEngine;

public class OscillateInPosition : MonoBehaviour{
	
	public float Frequency = 1f;
	public float Amplitude = 10f;
	
	Vector3 OriginalPosition;
	float initTime;
	
	// Use this for initialization
	void Start () {
		OriginalPosition = transform.position;
		initTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3( OriginalPosition.x, 
		                                 OriginalPosition.y + Mathf.Sin((Time.time - initTime) * Frequency) * Amplitude / 2f, 
		                                 OriginalPosition.z);
	}
}
