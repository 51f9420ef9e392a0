/*
 * Checks that a three-bullet pool fed one OnSpawnBullets notification with two points activates
 * one bullet per point, in pool order, and moves them along z. It also checks that a second shot
 * with only one bullet left places that bullet at the first point.
 */
using UnityEngine;
using Xunit;

public class EngineLoopTest : GameTest
{
	[Fact]
	public void BulletPoolPlacesTwoBulletsAndWithOneFreeOnlyTheFirstPoint()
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
		BulletNotification shot = new BulletNotification(NotificationType.OnSpawnBullets, "Player", 10f, 5f, new Vector3(-1f, 0f, 5f), new Vector3(1f, 0f, 5f));
		NotificationCenter.defaultCenter.postNotification(shot);
		Engine.Run(0.5f);
		GameObject[] bullets = Get<GameObject[]>(pool, "Bullets");
		Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(bullets, b => b.activeSelf));
		Assert.Equal(1f, bullets[1].transform.position.x);
		// Half a second carries the first bullet from z 5 to 15, which is 20 units a second.
		Assert.Equal(5f + 20f * 0.5f, bullets[0].transform.position.z, 1);
		NotificationCenter.defaultCenter.postNotification(shot);
		Assert.Equal(-1f, bullets[2].transform.position.x);
	}
}
