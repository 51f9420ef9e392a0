using UnityEngine;

/// <summary>
/// A pooled enemy car. It drives at the player along z, optionally fires back every FireInterval
/// seconds, and returns to its pool (deactivates) when destroyed or once it passes z 0.
/// </summary>
public class EnemyBehaviour : MonoBehaviour {

	// Summed frame times drift by float rounding, so a shot is due within this much of the interval.
	private const float TIME_TOLERANCE = 0.0001f;

	public float Life = 100.0f;
	/// <summary>
	/// Negative, so the enemy comes towards the player.
	/// </summary>
	public float Speed = -20.0f;
	/// <summary>
	/// Seconds between shots; 0 never fires.
	/// </summary>
	public float FireInterval = 0.0f;
	public float BulletSpeed = 15.0f;
	public float BulletDamage = 10.0f;

	private float life;
	private float fireTimer;
	private BulletNotification bulletMessage;

	void Awake () {
		bulletMessage = new BulletNotification(NotificationType.OnSpawnBullets, "Enemy", BulletSpeed, BulletDamage, Vector3.zero, Vector3.zero);
	}

	void OnEnable () {
		life = Life;
		fireTimer = 0.0f;
		// Bullets read this velocity to make their explosions follow the enemy.
		GetComponent<Rigidbody>().velocity = new Vector3(0.0f, 0.0f, Speed);
	}

	void Update () {
		if (transform.position.z < 0.0f) {
			gameObject.SetActive(false);
			return;
		}

		if (FireInterval > 0.0f) {
			fireTimer += Time.deltaTime;
			if (fireTimer >= FireInterval - TIME_TOLERANCE) {
				fireTimer -= FireInterval;
				Fire();
			}
		}
	}

	public void ReceiveDamage (float damage) {
		life -= damage;
		if (life <= 0.0f) {
			gameObject.SetActive(false);
		}
	}

	private void Fire () {
		bulletMessage.speed = BulletSpeed;
		bulletMessage.damage = BulletDamage;
		bulletMessage.firstPoint = transform.position - Vector3.right;
		bulletMessage.secondPoint = transform.position + Vector3.right;
		NotificationCenter.defaultCenter.postNotification(bulletMessage);
	}
}
