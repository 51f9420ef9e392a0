/*
 * Drives the water material's "WaveSpeed" vector from game notifications. The handlers registered
 * in Start only set SpeedState or raise the normal speed. Each Update turns the state into
 * InitialSpeed and writes it to the y and w components, leaving x and z as read.
 */
using UnityEngine;

public class WaterAnimatedUVs : MonoBehaviour {
    public int materialIndex = 0;

    public float InitialSpeed = 100f;
    /// <summary>
    /// The normal speed: it starts at the Inspector value of InitialSpeed and grows by 20 per
    /// OnSpeedUp, e.g. 100, 120, 140.
    /// </summary>
    private float backupSpeed;
    private float speedIncrement = 20f;
    private float touchScreenSpeed = 200f;

    public const float SMOOTH_CHANGE = 0.1f;
    public const float MARGIN_ERROR = 0.05f;

    enum eDiferentSpeeds
    {
        kPlayerHitBack,
        kPlayerHitSide,
        kTouchedScreen,
        kReturnToNormal,
        kPlayerDestroyed,
        kNoState
    }
    eDiferentSpeeds SpeedState;

	// Use this for initialization
	void Start () {
        backupSpeed = InitialSpeed;
        ChangeState(eDiferentSpeeds.kNoState);

        NotificationCenter.defaultCenter.addListener (OnPlayerDestroyed, NotificationType.OnPlayerDestroyed);

		NotificationCenter.defaultCenter.addListener (OnPressedPlayAgain, NotificationType.OnPressedPlayAgain);
		NotificationCenter.defaultCenter.addListener (OnSpeedUp, NotificationType.OnSpeedUp);
        NotificationCenter.defaultCenter.addListener(OnTouchedScreenAccel, NotificationType.OnTouchedScreenAccel);
    }
   
	void OnDestroy() {
        NotificationCenter.defaultCenter.removeListener (OnPlayerDestroyed, NotificationType.OnPlayerDestroyed);

		NotificationCenter.defaultCenter.removeListener (OnPressedPlayAgain, NotificationType.OnPressedPlayAgain);
		NotificationCenter.defaultCenter.removeListener (OnSpeedUp, NotificationType.OnSpeedUp);
        NotificationCenter.defaultCenter.removeListener(OnTouchedScreenAccel, NotificationType.OnTouchedScreenAccel);
    }

	/// <summary>
	/// The state is left as is, so in kNoState the next Update applies the raised speed straight
	/// away.
	/// </summary>
	void OnSpeedUp(Notification note){
		backupSpeed += speedIncrement;
        touchScreenSpeed += speedIncrement * 2f;
    }

	void OnTouchedScreenAccel(Notification note){
		var notification = note as BoolNotification;

		if (notification.varBool) {
			ChangeState(eDiferentSpeeds.kTouchedScreen);
		} else {
			ChangeState(eDiferentSpeeds.kReturnToNormal);
		}
	}

	void OnPlayerDestroyed(Notification note){
		ChangeState(eDiferentSpeeds.kPlayerDestroyed);
    }

	void OnPressedPlayAgain(Notification note){
		ChangeState(eDiferentSpeeds.kReturnToNormal);
    }

	void ChangeState(eDiferentSpeeds _state){
		SpeedState = _state;
	}

    // Update is called once per frame
	void Update () {
        // Renderer.material gives this renderer its own material instance, so the speed written
        // here affects only this object.
        Material mat = GetComponent<Renderer>().material;

        if (!mat)
            return;

        Vector4 speed = mat.GetVector("WaveSpeed");

		// Fixed at 35 whatever the speed-ups; OnPressedPlayAgain later restores backupSpeed. The
		// kPlayerHitBack and kTouchedScreen branches keep last frame's value.
		if (SpeedState == eDiferentSpeeds.kPlayerDestroyed) {
			InitialSpeed = 35;

		} else if (SpeedState == eDiferentSpeeds.kPlayerHitBack) {
        }
		else if (SpeedState == eDiferentSpeeds.kTouchedScreen) {
		}
		else if (SpeedState == eDiferentSpeeds.kReturnToNormal) {
			// InitialSpeed is set to backupSpeed at once, so the check passes and the state drops
			// to kNoState in this same frame.
			InitialSpeed = backupSpeed;
			if (InitialSpeed <= backupSpeed + MARGIN_ERROR) {
				InitialSpeed = backupSpeed;
				ChangeState (eDiferentSpeeds.kNoState);
			}
		}
		else {
			InitialSpeed = backupSpeed;
		}
       

        speed.y = InitialSpeed;
        speed.w = InitialSpeed;

        mat.SetVector("WaveSpeed", speed);
    }
}
