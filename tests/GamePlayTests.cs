/*
 * Drives the GamePlay scene, or small hand-built scenes, frame by frame and checks race behaviour
 * through scene objects, private fields and posted notifications. Tests set input with
 * Input.TouchDown/TouchUp, advance time with Engine.Frame or Engine.Run, and then read positions,
 * life fill, score text and speeds. The helpers locate objects by their clone names, so renamed
 * prefabs break them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GamePlayTests : GameTest
{
	static LevelController Level => Find("GameLogic").GetComponent<LevelController>();
	static GameObject Car => Find("PlayerCar0(Clone)");
	static PlayerControls Controls => Car.GetComponent<PlayerControls>();
	static BuildingPool Pool => Find("BuildingPool").GetComponent<BuildingPool>();
	static float Speed => Get<float>(Pool, "BuildingsActualSpeed");
	static float Fill => Level.LifeBar.fillAmount;
	static string Score => Level.ScoreLabel.text;
	/// <summary>
	/// Shown means Find returns an object for the name.
	/// </summary>
	static bool Active(string name) { return Find(name) != null; }
	static void Post(Notification n) { NotificationCenter.defaultCenter.postNotification(n); }
	static void Set(object o, string f, object v) { Engine.SetField(o, f, v); }

	/// <summary>
	/// The listener records varBool for BoolNotifications and null for any other kind, so a list of
	/// nulls still counts posts. It must be attached before the event to be heard.
	/// </summary>
	static List<bool?> Heard(NotificationType type)
	{
		List<bool?> heard = new List<bool?>();
		NotificationCenter.defaultCenter.addListener(n => heard.Add((n as BoolNotification)?.varBool), type);
		return heard;
	}

	/// <summary>
	/// Scenes.Shoot must be set before Load so that the scene is built with or without firing. Two
	/// seconds covers the intro, which ends between 1.95 s and 2 s.
	/// </summary>
	static void Race(bool shoot = false)
	{
		Scenes.Shoot = shoot;
		Load("GamePlay");
		Engine.Run(2f);
	}

	static GameObject Enemy(float x, float z)
	{
		// Reuses the first inactive pooled enemy; First throws if every one is in use.
		GameObject enemy = Engine.Objects.First(o => o.name == "Enemy(Clone)" && !o.activeSelf);
		enemy.transform.position = new Vector3(x, 0f, z);
		enemy.SetActive(true);
		return enemy;
	}

	static void Die(int noAds)
	{
		// Set before the hit because the death path reads it. A 100 hit is a full life, and
		// CarDiesOnceAndComesBackWithFullLife shows that two 60 hits kill.
		SingletonPlayerPref.Instance.NoAdsPurchased = noAds;
		Controls.ReceiveDamageByBullet(100f, Vector3.zero);
	}

	[Theory, InlineData(false), InlineData(true)]
	public void IntroBringsTheCarInAndShowsTheLabels(bool shoot)
	{
		// Ties fade-in to shoot so that both fade branches run across the two cases.
		SingletonPlayerPref.Instance.ShouldFadeIn = shoot;
		List<bool?> done = Heard(NotificationType.OnIntroDone);
		Scenes.Shoot = shoot;
		Load("GamePlay");
		float alpha = Find("FadeObject(Clone)").GetComponent<UIWidget>().alpha;
		Assert.True(shoot ? alpha > 0.9f : alpha == 0f);
		// The car starts at z −9.875 and reaches z 5 exactly when the intro ends.
		Assert.Equal(-9.875f, Car.transform.position.z, 3);
		Assert.Equal(shoot, Active("TapToFire"));
		Engine.Run(1.95f);
		Assert.Empty(done);
		Engine.Run(0.05f);
		Assert.Single(done);
		Assert.Equal(5f, Car.transform.position.z);
		Assert.Equal(LevelController.GameState.OnGamePlay, Get<LevelController.GameState>(Level, "state"));
		Assert.True(Active("TapToAccelerate") && Active("Go"));
		Engine.Run(2.5f);
		Assert.False(Active("TapToAccelerate") || Active("TapToFire") || Active("Go"));
	}

	[Fact]
	public void ScoreAndCameraFollowAcceleration()
	{
		Race();
		// The score grows by 12 a second unaided. While the finger is held it grows by 24, giving
		// 12 + 24 = 36, and the field of view climbs to about 80 and falls back toward 70 after
		// release.
		Assert.Equal("0", Score);
		Engine.Run(1f);
		Assert.Equal("12", Score);
		// x 500 lies in the right half of the 640-wide screen, yet in a race without shooting it
		// still accelerates.
		int finger = Input.TouchDown(new Vector2(500, 500));
		Engine.Run(1f);
		Assert.Equal("36", Score);
		Assert.InRange(Level.GameCamera.fieldOfView, 80f, 80.3f);
		Input.TouchUp(finger);
		Engine.Run(1f);
		Assert.InRange(Level.GameCamera.fieldOfView, 69.7f, 70f);
	}

	[Fact]
	public void TouchOnTheLeftAccelerates()
	{
		Race(true);
		List<bool?> accel = Heard(NotificationType.OnTouchedScreenAccel);
		// x 100 is in the left half. One frame takes the roadside speed from −10 to −15, and three
		// seconds after release it settles back near −10.
		int finger = Input.TouchDown(new Vector2(100, 500));
		Engine.Frame();
		Assert.Equal(-15f, Speed);
		Assert.True(Car.GetComponent<Animation>().IsPlaying("Run"));
		Assert.True(Level.GetComponent<AudioSource>().isPlaying);
		Input.TouchUp(finger);
		Engine.Run(3f);
		Assert.Equal(new bool?[] { true, false }, accel);
		Assert.True(Car.GetComponent<Animation>().IsPlaying("Walk"));
		Assert.Equal(-10f, Speed, 1);
	}

	[Fact]
	public void TouchOnTheRightFiresTwoBullets()
	{
		Race(true);
		List<bool?> shots = Heard(NotificationType.OnSpawnBullets);
		int finger = Input.TouchDown(new Vector2(500, 500));
		Engine.Frame();
		GameObject[] bullets = Engine.Objects.Where(o => o.name == "Bullet(Clone)" && o.activeSelf).ToArray();
		// Bullets start side by side at x ±0.5 and z 6. One frame later the second bullet should
		// have moved 50/60 further.
		Assert.Equal(new[] { -0.5f, 0.5f }, bullets.Select(b => b.transform.position.x));
		Assert.Equal(6f, bullets[0].transform.position.z);
		Input.TouchUp(finger);
		Engine.Frame();
		Assert.Equal(6f + 50f / 60f, bullets[1].transform.position.z, 3);
		// A touch straight after a shot fires nothing; after 0.1 s the next touch fires again.
		Input.TouchDown(new Vector2(500, 500));
		Engine.Frame();
		Assert.Single(shots);
		Engine.Run(0.1f);
		Input.TouchDown(new Vector2(500, 500));
		Engine.Frame();
		Assert.Equal(2, shots.Count);
		Engine.Run(1.5f);
		Assert.False(bullets[0].activeSelf || bullets[1].activeSelf);
	}

	[Fact]
	public void EnemiesComeAfterARandomWaitAndLeave()
	{
		Race();
		List<bool?> spawns = Heard(NotificationType.OnSpawnEnemy);
		// waitTime is read from the level so that the run ends exactly when the first enemy should
		// come.
		Engine.Run(Get<float>(Level, "waitTime"));
		Assert.Single(spawns);
		GameObject enemy = Find("Enemy(Clone)");
		Assert.Contains(enemy.transform.position.x, new[] { -3f, 0f, 3f });
		// The enemy appears in one of three lanes at z 150 and deactivates between 7.4 s and 7.6 s
		// later.
		Assert.Equal(150f, enemy.transform.position.z, 0);
		Engine.Run(7.4f);
		Assert.True(enemy.activeSelf);
		Engine.Run(0.2f);
		Assert.False(enemy.activeSelf);
	}

	[Fact]
	public void RammingAndSideHitsCostLife()
	{
		Race();
		List<bool?> accel = Heard(NotificationType.OnTouchedScreenAccel);
		Input.TouchDown(new Vector2(100, 500));
		Engine.Frame();
		Vector3 camera = Level.GameCamera.transform.position;
		// With the car at z 5, an enemy placed at z 7.9 in its lane is hit on the next frame. Life
		// drops from 1 to 0.8, the camera shakes, acceleration is cancelled (false is heard), and
		// hit particles appear at the enemy.
		GameObject enemy = Enemy(0f, 7.9f);
		Engine.Frame();
		Assert.Equal(0.8f, Fill, 4);
		Assert.NotEqual(camera, Level.GameCamera.transform.position);
		Assert.Equal(new bool?[] { true, false }, accel);
		GameObject particle = Find("HitParticles(Clone)");
		Assert.Equal(enemy.transform.position, particle.transform.position);
		Engine.Run(0.98f);
		// After a front hit the roadside speed is −5 for about a second, the same span that the
		// particles stay alive.
		Assert.Equal(-5f, Speed, 1);
		Assert.True(particle.activeSelf);
		Engine.Run(0.05f);
		Assert.False(particle.activeSelf);
		// An enemy beside the car costs another 0.2 of life, giving 0.6, and leaves the speed at
		// −7.5.
		Enemy(1.4f, 4f);
		Engine.Frame();
		Assert.Equal(0.6f, Fill, 4);
		Assert.Equal(-7.5f, Speed, 1);
	}

	[Fact]
	public void BulletsDestroyEnemiesAndEnemyBulletsHurt()
	{
		Race(true);
		// The near enemy at z 20 falls to the shots within 0.3 s, and the one at z 100 stays
		// alive. Life is still full 1.3 s after the touch and is 0.9 by 3.9 s.
		GameObject target = Enemy(0f, 20f);
		Enemy(1f, 100f);
		Input.TouchDown(new Vector2(500, 500));
		Engine.Run(0.3f);
		Assert.False(target.activeSelf);
		GameObject[] explosions = Engine.Objects.Where(o => o.name == "Explosion(Clone)").ToArray();
		Assert.Equal(2, explosions.Length);
		Assert.Equal(-20f, explosions[0].GetComponent<ObjectMove>().speedZ);
		Engine.Run(1f);
		Assert.False(explosions[0] || explosions[1]);
		Assert.Equal(1f, Fill);
		Engine.Run(2.6f);
		Assert.Equal(0.9f, Fill, 4);
	}

	[Fact]
	public void SpeedUpAt600UnlocksThe500Achievement()
	{
		Race();
		SingletonPlayerPref.Instance.PlayerConnected = 1;
		// At 12 points a second, 0.2 s takes the score from 598 to 600, where the speed-up was
		// moved. PlayerConnected = 1 lets the achievement unlock be printed.
		Set(Level, "scoreCounter", 598);
		Set(Level, "SpeedUpAchievedAt", 600);
		string printed = Printed(() => Engine.Run(0.2f));
		Assert.Contains("[Achievements] unlock achievement_500", printed);
		Assert.Equal(1, SingletonPlayerPref.Instance.PlayerAchievements);
		// A speed-up takes the roadside from −10 to −11 and sets the water wave speed to 120. The
		// SpeedUp label grows in and is gone a second later.
		Assert.Equal(-11f, Speed);
		Assert.Equal(120f, Find("Water").GetComponent<Renderer>().material.GetVector("WaveSpeed").y);
		Assert.True(Active("SpeedUp") && Level.SpeedUpAudio.isPlaying);
		Assert.InRange(Level.SpeedUp.transform.localScale.x, 0.11f, 1.5f);
		Engine.Run(1f);
		Assert.False(Active("SpeedUp"));
	}

	[Theory, InlineData(0), InlineData(1)]
	public void DeathStopsTheRaceAndEndsIt(int noAds)
	{
		Race();
		Die(noAds);
		Engine.Run(0.5f);
		Assert.True(Car.GetComponent<Animation>().IsPlaying("Death"));
		// At 0.5 s the game-over label is up only when ads are off.
		Assert.Equal(noAds == 1, Active("GameOverLabelContainer"));
		Assert.False(Find("Ferry").GetComponent<NPCPassingController>().enabled);
		Assert.False(Find("Body").GetComponent<Animator>().enabled);
		Assert.False(Find("Wheels").GetComponent<AutoRotate>().enabled);
		Assert.True(Get<bool>(Find("Wagon").GetComponent<WagonTail>(), "carDestroyed"));
		Engine.Run(0.6f);
		Assert.Equal(-3f, Find("Model").transform.localPosition.z);
		string score = Score;
		// By 2.9 s after death the road has stopped and the scene is still GamePlay. At 3.1 s,
		// with ads off, it has faded to MainMenu and stored the score; with ads on it shows the
		// game-over screen instead.
		Engine.Run(1.8f);
		Assert.Equal(0f, Speed, 2);
		Assert.Equal("GamePlay", Engine.SceneName);
		Assert.Equal(noAds == 1, Find("FadeObject(Clone)").GetComponent<UIWidget>().alpha > 0.5f);
		Engine.Run(0.2f);
		Assert.Equal(noAds == 1 ? "MainMenu" : "GamePlay", Engine.SceneName);
		if (noAds == 1) Assert.Equal(score, SingletonPlayerPref.Instance.ActualScore.ToString());
		else Assert.True(Active("GameOverLabelContainer") && Active("PlayAgain") && Active("ReturnToMenu") && Active("OpacityScreen") && !Active("LifeBarFrame"));
	}

	static void GameOverScreen()
	{
		Race();
		// The extra second makes the score non-zero. The 3.1 s wait passes the point where the
		// game-over screen appears.
		Engine.Run(1f);
		Die(0);
		Engine.Run(3.1f);
	}

	[Fact]
	public void PlayAgainResumesTheRace()
	{
		GameOverScreen();
		string score = Score;
		Tap("PlayAgain");
		Assert.True(Active("LifeBarFrame"));
		Assert.False(Active("PlayAgain") || Active("ReturnToMenu") || Active("OpacityScreen") || Active("GameOverLabelContainer"));
		Engine.Run(0.5f);
		// Life refills over about a second: around 0.5 at 0.5 s and full by 1.1 s. The score is
		// frozen for the first half second and then counts again.
		Assert.InRange(Fill, 0.45f, 0.55f);
		Assert.Equal(score, Score);
		Engine.Run(0.6f);
		Assert.Equal(1f, Fill);
		Assert.NotEqual(score, Score);
		Assert.True(Car.GetComponent<Animation>().IsPlaying("Walk"));
		Assert.True(Find("Body").GetComponent<Animator>().enabled && Find("Wheels").GetComponent<AutoRotate>().enabled);
		Assert.False(Get<bool>(Find("Wagon").GetComponent<WagonTail>(), "carDestroyed"));
		Engine.Run(5f);
		Assert.Equal(-10f, Speed, 1);
		// Half a life after the refill must not end the race.
		Controls.ReceiveDamageByBullet(50f, Vector3.zero);
		Assert.Equal(LevelController.GameState.OnGamePlay, Get<LevelController.GameState>(Level, "state"));
	}

	[Fact]
	public void PlayAgainOnAPhoneGoesBackToTheMenu()
	{
		// With a phone platform, Play Again looks for a video, finds none and shows a message.
		// Pressing it returns to the menu with no interstitial.
		Application.platform = RuntimePlatform.Android;
		GameOverScreen();
		Assert.Contains("Sorry! there are no videos", Printed(() => Tap("PlayAgain")));
		Assert.DoesNotContain("interstitial", Printed(() => { AndroidMessage.Current.Press(); Engine.Run(0.3f); }));
		Assert.Equal("MainMenu", Engine.SceneName);
	}

	[Fact]
	public void ReturnToMenuShowsAnAdAndStoresTheScore()
	{
		GameOverScreen();
		string score = Score;
		// Return to menu asks for an interstitial, fades in over about 0.3 s and then stores the
		// score.
		Assert.Contains("[Ads] interstitial asked for score-menu", Printed(() => Tap("ReturnToMenu")));
		Engine.Run(0.2f);
		Assert.InRange(Find("FadeObject(Clone)").GetComponent<UIWidget>().alpha, 0.8f, 0.99f);
		Engine.Run(0.1f);
		Assert.Equal("MainMenu", Engine.SceneName);
		Assert.Equal(score, SingletonPlayerPref.Instance.ActualScore.ToString());
	}

	[Fact]
	public void RoadsideModulesScrollInPairsAndComeBackAhead()
	{
		Load("GamePlay");
		GameObject[] modules = Get<GameObject[]>(Pool, "Buildings");
		float[] Z() { return modules.Where(m => m.activeSelf).Select(m => (float)System.Math.Round(m.transform.position.z)).ToArray(); }
		// Three left/right pairs sit 50 apart. The left child is at x −8; the right child is at x
		// 9 and turned 180°.
		Assert.Equal(new[] { 0f, 0f, 50f, 50f, 100f, 100f }, Z());
		Transform left = modules[0].transform, right = modules[1].transform;
		Assert.Equal(-8f, left.GetChild(0).position.x);
		Assert.Equal(9f, right.GetChild(0).position.x);
		Assert.Equal(180f, right.GetChild(0).eulerAngles.y, 1);
		Assert.Equal(6f, right.GetChild(1).position.x);
		Assert.Equal(0f, right.GetChild(1).eulerAngles.y);
		Engine.Run(10f);
		// Ten seconds at 10 units a second move each pair back by 100: 50 goes to −50 and 100 goes
		// to 0. The pair at 0 would reach −100 and is instead put 150 ahead, at 50.
		Assert.Equal(new[] { 50f, 50f, -50f, -50f, 0f, 0f }, Z());
		Assert.Equal(9f, right.GetChild(0).position.x);
		Input.TouchDown(new Vector2(100, 500));
		Engine.Frame();
		// Every module, active or not, takes the accelerated speed.
		Assert.All(modules, m => Assert.Equal(-15f, m.GetComponent<BuildingMovement>().TerrainSpeed));
	}

	[Fact]
	public void CarDiesOnceAndComesBackWithFullLife()
	{
		PlayerControls car = null;
		Build(() => car = new GameObject("Car").AddComponent<PlayerControls>());
		Engine.Frame();
		List<bool?> deaths = Heard(NotificationType.OnPlayerDestroyed);
		int again = 0;
		// OnPlayAgain is static, so the handler is removed before asserting to keep it from
		// counting in other tests.
		System.Action raised = () => again++;
		PlayerControls.OnPlayAgain += raised;
		// Three hits of 60 give one death; hits after death post nothing.
		for (int i = 0; i < 3; i++) car.ReceiveDamageByBullet(60f, Vector3.zero);
		Assert.Single(deaths);
		Post(new Notification(NotificationType.OnPressedPlayAgain));
		PlayerControls.OnPlayAgain -= raised;
		Assert.Equal(1, again);
		// After Play Again one 60 hit is survived and a second kills, so life is back above 60.
		car.ReceiveDamageByBullet(60f, Vector3.zero);
		Assert.Single(deaths);
		car.ReceiveDamageByBullet(60f, Vector3.zero);
		Assert.Equal(2, deaths.Count);
	}

	[Fact]
	public void EnemyLeavesAtZeroLifeOrBehindTheCar()
	{
		EnemyBehaviour enemy = null;
		Build(() =>
		{
			GameObject go = new GameObject("Enemy");
			go.AddComponent<Rigidbody>();
			enemy = go.AddComponent<EnemyBehaviour>();
			go.transform.position = new Vector3(0f, 0f, 1.1f);
		});
		enemy.ReceiveDamage(50f);
		Assert.True(enemy.gameObject.activeSelf);
		// Two hits of 50 deactivate the enemy.
		enemy.ReceiveDamage(50f);
		Assert.False(enemy.gameObject.activeSelf);
		enemy.gameObject.SetActive(true);
		// A hit of 99 after re-enabling leaves it active, so re-enabling restored life above 99.
		// It then leaves on its own between 0.05 s and 0.07 s.
		enemy.ReceiveDamage(99f);
		Engine.Run(0.05f);
		Assert.True(enemy.gameObject.activeSelf);
		Engine.Run(0.02f);
		Assert.False(enemy.gameObject.activeSelf);
	}

	[Fact]
	public void RoadsideSpeedStates()
	{
		BuildingPool pool = null;
		Build(() =>
		{
			new GameObject("GameLogic");
			GameObject module = new GameObject("Module");
			module.AddComponent<BuildingMovement>();
			pool = new GameObject("Pool").AddComponent<BuildingPool>();
			pool.BuildingsPrefab = new[] { Engine.Prefab(module) };
		});
		Engine.Frame();
		float speed() { return Get<float>(pool, "BuildingsActualSpeed"); }
		// A back hit holds the speed at −5 for about a second, it is between −9 and −6 half a
		// second later, and it is back at −10 within five more seconds.
		Post(new FloatNotification(NotificationType.OnPlayerHitFromBack, 20f));
		Engine.Run(0.98f);
		Assert.Equal(-5f, speed(), 2);
		Engine.Run(0.5f);
		Assert.InRange(speed(), -9f, -6f);
		Engine.Run(5f);
		Assert.Equal(-10f, speed(), 2);
		// While accelerating, a side hit and the player's destruction still leave the speed at
		// −15.
		Post(new BoolNotification(NotificationType.OnTouchedScreenAccel, true));
		Post(new FloatNotification(NotificationType.OnPlayerHitFromSide, 20f));
		Post(new Notification(NotificationType.OnPlayerDestroyed));
		Engine.Run(2f);
		Assert.Equal(-15f, speed());
	}

	[Fact]
	public void FullParticlesPoolShowsNoMoreParticles()
	{
		Build(() =>
		{
			new GameObject("GameLogic");
			GameObject prefab = new GameObject("Particle");
			prefab.AddComponent<Particles>();
			ParticlesPool pool = new GameObject("ParticlesPool").AddComponent<ParticlesPool>();
			pool.hitEnemyExplosionParticle = Engine.Prefab(prefab);
			// With a pool of one, the second damage notification gets no particle, so the only
			// particle stays at the first position.
			pool.PoolSize = 1;
		});
		Engine.Frame();
		Post(new Vector3Notification(NotificationType.OnPlayerReceiveDamage, Vector3.one));
		Post(new Vector3Notification(NotificationType.OnPlayerReceiveDamage, Vector3.zero));
		GameObject[] particles = Engine.Objects.Where(o => o.name == "Particle(Clone)").ToArray();
		Assert.Single(particles);
		Assert.Equal(Vector3.one, particles[0].transform.position);
	}

	[Fact]
	public void LevelSpeedsUpEvery300AndSendsSeveralEnemiesFrom500()
	{
		Race();
		List<bool?> speedUps = Heard(NotificationType.OnSpeedUp), single = Heard(NotificationType.OnSpawnEnemy), several = Heard(NotificationType.OnSpawnMultipleEnemies);
		// Jumping the score to just below 300 and then 600 triggers two speed-ups. From 500,
		// enemies come several at a time and single spawns stop.
		Set(Level, "scoreCounter", 298);
		Engine.Run(1f);
		Assert.Single(speedUps);
		Set(Level, "scoreCounter", 598);
		Engine.Run(4f);
		Assert.Equal(2, speedUps.Count);
		Assert.Empty(single);
		Assert.NotEmpty(several);
		// The longest wait between spawns drops from 2.5 to 2.2.
		Assert.Equal(2.5f - 0.3f, Level.EnemyMaxSpawnTime, 1);
	}

	[Fact]
	public void PlayAgainButtonAsksForAVideoOnPhonesOnly()
	{
		Build(() => new GameObject("PlayAgain").AddComponent<GameOver>());
		Engine.Frame();
		List<bool?> video = Heard(NotificationType.OnVideoShown), again = Heard(NotificationType.OnPressedPlayAgain);
		foreach (RuntimePlatform platform in new[] { RuntimePlatform.Android, RuntimePlatform.IPhonePlayer, RuntimePlatform.LinuxEditor })
		{
			Application.platform = platform;
			Tap("PlayAgain");
		}
		// Android and iPhone each post OnVideoShown with false. Only the editor platform posts
		// OnPressedPlayAgain.
		Assert.Equal(new bool?[] { false, false }, video);
		Assert.Single(again);
	}
}
