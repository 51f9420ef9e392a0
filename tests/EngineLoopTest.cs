using UnityEngine;
using Xunit;

public class EngineLoopTest : GameTest
{
	[Fact]
	public void BulletPoolPlacesTwoBulletsWhenOnSpawnBulletsIsPosted()
	{
		BulletPool pool = null;
		Build(() =>
		{
			new GameObject("GameLogic");
			GameObject bullet = new GameObject("Bullet");
			bullet.AddComponent<Bullet>();
			pool = new GameObject("BulletPool").AddComponent<BulletPool>();
			pool.BulletPrefab = Engine.Prefab(bullet);
			pool.PoolSize = 3;
		});
		Engine.Frame();
		NotificationCenter.defaultCenter.postNotification(new BulletNotification(NotificationType.OnSpawnBullets, "Player", 10f, 5f, new Vector3(-1f, 0f, 5f), new Vector3(1f, 0f, 5f)));
		Engine.Run(0.5f);
		GameObject[] flying = System.Array.FindAll(Get<GameObject[]>(pool, "Bullets"), b => b.activeSelf);
		Assert.Equal(2, flying.Length);
		Assert.Equal(-1f, flying[0].transform.position.x);
		Assert.Equal(5f + 20f * 0.5f, flying[0].transform.position.z, 1);
	}
}
