using UnityEngine;

/// <summary>
/// The player's car. Drives in from StartPosition during the intro, then steers by tilt, fires on
/// request and takes damage from enemies and their bullets until its life runs out.
/// </summary>
public class PlayerControls : MonoBehaviour {

	private const float MAX_LIFE = 100f;
	// Summed frame times drift by float rounding, so the intro ends within this much of IntroTime.
	private const float TIME_TOLERANCE = 0.0001f;

	public Transform StartPosition;
	public Transform GamePlayPosition;
	public Camera GameCamera;

	public float IntroTime = 2.0f;
	public float CollisionDamage = 20.0f;
	public float BulletSpeed = 25.0f;
	public float BulletDamage = 50.0f;
	public float SteerSpeed = 10.0f;
	/// <summary>
	/// How far the car may steer to either side of GamePlayPosition.
	/// </summary>
	public float HalfWidth = 4.0f;
	public Vector3 LeftGunOffset = new Vector3(-0.5f, 0.0f, 1.0f);
	public Vector3 RightGunOffset = new Vector3(0.5f, 0.0f, 1.0f);

	public static event System.Action OnPlayAgain;
	public static event System.Action OnCarDestroyed;

	private float life = MAX_LIFE;
	private bool destroyed;
	private bool driving;
	private bool introDone;
	private float introTimer;

	private Notification introDoneMessage;
	private Notification destroyedMessage;
	private FloatNotification hitFromBackMessage;
	private FloatNotification hitFromSideMessage;
	private Vector3Notification damageMessage;
	private BulletNotification bulletMessage;

	// Messages are created here because LevelController calls Init before Start runs.
	void Awake () {
		introDoneMessage = new Notification(NotificationType.OnIntroDone);
		destroyedMessage = new Notification(NotificationType.OnPlayerDestroyed);
		hitFromBackMessage = new FloatNotification(NotificationType.OnPlayerHitFromBack, 0.0f);
		hitFromSideMessage = new FloatNotification(NotificationType.OnPlayerHitFromSide, 0.0f);
		damageMessage = new Vector3Notification(NotificationType.OnPlayerReceiveDamage, Vector3.zero);
		bulletMessage = new BulletNotification(NotificationType.OnSpawnBullets, "Player", BulletSpeed, BulletDamage, Vector3.zero, Vector3.zero);
	}

	void Start () {
		NotificationCenter.defaultCenter.addListener(OnPressedPlayAgain, NotificationType.OnPressedPlayAgain);
		NotificationCenter.defaultCenter.addListener(OnTouchedScreenFire, NotificationType.OnTouchedScreenFire);
	}

	void OnDestroy () {
		NotificationCenter.defaultCenter.removeListener(OnPressedPlayAgain, NotificationType.OnPressedPlayAgain);
		NotificationCenter.defaultCenter.removeListener(OnTouchedScreenFire, NotificationType.OnTouchedScreenFire);
	}

	/// <summary>
	/// Starts the intro drive from StartPosition to GamePlayPosition. OnIntroDone is posted when the
	/// car arrives.
	/// </summary>
	public void Init () {
		transform.position = StartPosition.position;
		introTimer = 0.0f;
		introDone = false;
		driving = true;
	}

	void Update () {
		if (driving) {
			introTimer += Time.deltaTime;
			bool arrived = introTimer >= IntroTime - TIME_TOLERANCE;
			float t = arrived ? 1.0f : introTimer / IntroTime;
			transform.position = Vector3.Lerp(StartPosition.position, GamePlayPosition.position, t);
			if (arrived) {
				driving = false;
				introDone = true;
				NotificationCenter.defaultCenter.postNotification(introDoneMessage);
			}
			return;
		}

		if (!introDone || destroyed) {
			return;
		}

		Vector3 position = transform.position;
		float centre = GamePlayPosition.position.x;
		position.x = Mathf.Clamp(position.x + Input.acceleration.x * SteerSpeed * Time.deltaTime, centre - HalfWidth, centre + HalfWidth);
		transform.position = position;
	}

	/// <summary>
	/// An enemy ahead of the car was rammed from the back; any other enemy hit it from the side.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		if (destroyed || other.tag != "Enemy") {
			return;
		}

		Vector3 place = other.transform.position;
		ReceiveDamage(CollisionDamage, place, place.z > transform.position.z);
	}

	/// <summary>
	/// A bullet hit counts as a side hit of the bullet's damage at its place.
	/// </summary>
	public void ReceiveDamageByBullet (float damage, Vector3 position) {
		if (destroyed) {
			return;
		}
		ReceiveDamage(damage, position, false);
	}

	// Callers make sure the car is not already destroyed, so the destroy events go out once.
	private void ReceiveDamage (float damage, Vector3 place, bool fromBack) {
		FloatNotification hitMessage = fromBack ? hitFromBackMessage : hitFromSideMessage;
		hitMessage.varFloat = damage;
		NotificationCenter.defaultCenter.postNotification(hitMessage);

		damageMessage.varVector3 = place;
		NotificationCenter.defaultCenter.postNotification(damageMessage);

		life -= damage;
		if (life <= 0.0f) {
			destroyed = true;
			NotificationCenter.defaultCenter.postNotification(destroyedMessage);
			if (OnCarDestroyed != null) {
				OnCarDestroyed();
			}
		}
	}

	private void OnPressedPlayAgain (Notification note) {
		life = MAX_LIFE;
		destroyed = false;
		if (OnPlayAgain != null) {
			OnPlayAgain();
		}
	}

	private void OnTouchedScreenFire (Notification note) {
		BoolNotification fire = note as BoolNotification;
		if (!fire.varBool || !introDone || destroyed) {
			return;
		}

		bulletMessage.speed = BulletSpeed;
		bulletMessage.damage = BulletDamage;
		bulletMessage.firstPoint = transform.position + LeftGunOffset;
		bulletMessage.secondPoint = transform.position + RightGunOffset;
		NotificationCenter.defaultCenter.postNotification(bulletMessage);
	}
}
