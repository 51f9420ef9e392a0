/*
 * Pre-creates a fixed pool of hit-explosion particle objects and, on each OnPlayerReceiveDamage
 * notification, moves the first inactive one to the position the notification carries and switches
 * it on. Objects return to the pool when their Particles component deactivates them about a second
 * later, so at most PoolSize explosions show at once and a hit that arrives while all are busy
 * shows nothing.
 */
using UnityEngine;

public class ParticlesPool : MonoBehaviour {

	public GameObject hitEnemyExplosionParticle;

	private GameObject[] hitEnemyExplosions;

	public int PoolSize = 5;
	private Vector3 positionForParticle;
	// Use this for initialization
	void Start () {
		if (hitEnemyExplosionParticle != null)
		{
			hitEnemyExplosions = new GameObject[PoolSize];
			// Requires a scene object named GameLogic; every pooled object is parented under it.
			Transform parent = GameObject.Find("GameLogic").transform;
			for (int i = 0; i < hitEnemyExplosions.Length; i++)
			{
				hitEnemyExplosions[i] = Instantiate(hitEnemyExplosionParticle, Vector3.zero, Quaternion.identity) as GameObject;
				hitEnemyExplosions[i].transform.parent = parent;
				hitEnemyExplosions[i].SetActive(false);
			}
		}
		NotificationCenter.defaultCenter.addListener(OnPlayerReceiveDamage, NotificationType.OnPlayerReceiveDamage);
	}

	void OnDestroy()
	{
		NotificationCenter.defaultCenter.removeListener(OnPlayerReceiveDamage, NotificationType.OnPlayerReceiveDamage);
	}

	void OnPlayerReceiveDamage(Notification note)
	{
		if(hitEnemyExplosionParticle != null)
		{
			Vector3Notification info = note as Vector3Notification;
			positionForParticle = info.varVector3;

			int particleToActiveIndex = -1;
			for (int i = 0 ; i < hitEnemyExplosions.Length; i++)
			{
				if (hitEnemyExplosions[i] != null && !hitEnemyExplosions[i].activeInHierarchy && particleToActiveIndex < 0)
				{
					particleToActiveIndex = i;
					break;
				}
			}
			if (particleToActiveIndex >= 0)
			{
				ConfigureParticle(particleToActiveIndex, hitEnemyExplosions, positionForParticle);
			}
		}
	}

	void ConfigureParticle(int particleIndex, GameObject[] particleToActivate, Vector3 positionOfParticle)
	{
		particleToActivate[particleIndex].SetActive(true);
		particleToActivate[particleIndex].transform.position = positionOfParticle;
		Particles particle = particleToActivate[particleIndex].GetComponent<Particles>();
		// Start runs only once per object, so the reused particle's timer is reset here; otherwise
		// it would hide again at once.
		particle.DissapearCounter = 0.0f;

	}
}
