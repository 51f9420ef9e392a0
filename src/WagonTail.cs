using UnityEngine;

/// <summary>
/// Swings the wagon around its Y axis while the player moves sideways, and eases it back when the
/// player stops.
/// </summary>
public class WagonTail : MonoBehaviour {
	public Transform playerTransform;

    private Quaternion originalRotation;
	private float lastXPosition;
	private bool carDestroyed;
	
	// Use this for initialization
	void Start () {
        lastXPosition = playerTransform.position.x;
        originalRotation = transform.rotation;
        carDestroyed = false;
    }

    /// <summary>
    /// Subscribes in OnEnable and unsubscribes in OnDisable, so a disabled wagon does not react to
    /// restart or destroy events.
    /// </summary>
    void OnEnable()
    {
		PlayerControls.OnPlayAgain += RestartWagon;
		PlayerControls.OnCarDestroyed += StopWagon;
    }
	
	void OnDisable(){
		PlayerControls.OnPlayAgain -= RestartWagon;
		PlayerControls.OnCarDestroyed -= StopWagon;
	}

	// Update is called once per frame
	void Update () {
		if (!carDestroyed) {
			// Exact float equality: any sideways movement, however small, counts as movement.
			if (playerTransform.position.x == lastXPosition) {
				// A factor of 5 per second means the wagon covers about 8% of the remaining angle
				// per frame at 60 fps.
				transform.rotation = Quaternion.Lerp (transform.rotation, originalRotation, Time.deltaTime * 5f);
			} 
			else {
				// The yaw in degrees equals the player's sideways move since the last frame.
				// For example, a move of 0.5 rotates it 0.5 degrees this frame.
				transform.Rotate (Vector3.up * (playerTransform.position.x - lastXPosition));
			}
			
			lastXPosition = playerTransform.position.x;
		}
	}

	void RestartWagon(){
		carDestroyed = false;
		transform.rotation = originalRotation;
	}

	void StopWagon(){
        carDestroyed = true;
    }
}
