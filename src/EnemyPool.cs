using UnityEngine;

/// <summary>
/// A fixed pool of enemies. Each spawn request places inactive enemies at SpawnZ in random lanes,
/// and nothing is spawned once all of them are active.
/// </summary>
public class EnemyPool : MonoBehaviour
{
	public GameObject EnemyPrefab;
	public int PoolSize = 10;
	public float SpawnZ = 150.0f;
	public float[] LanePositions = { -3.0f, 0.0f, 3.0f };

	GameObject[] Enemies;

	void Start ()
	{
		Enemies = new GameObject[PoolSize];
		Transform gameLogic = GameObject.Find("GameLogic").transform;

		for (int i = 0; i < PoolSize; i++)
		{
			Enemies[i] = Instantiate (EnemyPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			Enemies[i].transform.parent = gameLogic;
			Enemies[i].SetActive (false);
		}

		NotificationCenter.defaultCenter.addListener(OnSpawnEnemy, NotificationType.OnSpawnEnemy);
		NotificationCenter.defaultCenter.addListener(OnSpawnMultipleEnemies, NotificationType.OnSpawnMultipleEnemies);
	}

	void OnDestroy ()
	{
		NotificationCenter.defaultCenter.removeListener(OnSpawnEnemy, NotificationType.OnSpawnEnemy);
		NotificationCenter.defaultCenter.removeListener(OnSpawnMultipleEnemies, NotificationType.OnSpawnMultipleEnemies);
	}

	void OnSpawnEnemy (Notification note)
	{
		PlaceEnemy(Random.Range(0, LanePositions.Length));
	}

	/// <summary>
	/// Places two enemies in different lanes, or only one when a single enemy is free or there is
	/// only one lane.
	/// </summary>
	void OnSpawnMultipleEnemies (Notification note)
	{
		int lanes = LanePositions.Length;
		int firstLane = Random.Range(0, lanes);

		if (PlaceEnemy(firstLane) && lanes > 1)
		{
			// Shifting by 1 to lanes - 1 always lands on another lane.
			int secondLane = (firstLane + Random.Range(1, lanes)) % lanes;
			PlaceEnemy(secondLane);
		}
	}

	/// <summary>
	/// Returns false when every enemy is in use.
	/// </summary>
	bool PlaceEnemy (int lane)
	{
		for (int i = 0; i < Enemies.Length; i++)
		{
			if (!Enemies[i].activeInHierarchy)
			{
				// Positioned before activation so the enemy starts its run at SpawnZ.
				Enemies[i].transform.position = new Vector3(LanePositions[lane], 0.0f, SpawnZ);
				Enemies[i].SetActive (true);
				return true;
			}
		}
		return false;
	}
}
