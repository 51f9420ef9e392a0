using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest
{
	static T Of<T>(string name) { return Engine.Objects.First(o => o.name == name).GetComponent<T>(); }

	/// <summary>
	/// Maps 0..360 to -180..180, for example 350 to -10.
	/// </summary>
	static float Yaw(Transform t) { float y = t.eulerAngles.y; return y > 180f ? y - 360f : y; }

	static void Post(NotificationType type) { NotificationCenter.defaultCenter.postNotification(new Notification(type)); }

	[Fact]
	public void NotificationCenterCallsListenersOfTheTypeInOrderAsTheyWereWhenThePostBegan()
	{
		NotificationCenter center = NotificationCenter.defaultCenter;
		List<string> calls = new List<string>();
		OnNotificationDelegate a = n => calls.Add("a"), c = n => calls.Add("c"), late = n => calls.Add("late");
		OnNotificationDelegate b = n => { calls.Add("b"); center.removeListener(c, n.type); center.addListener(late, n.type); };
		// Removing a listener that is not registered must be harmless.
		center.removeListener(a, NotificationType.OnSpeedUp);
		center.addListener(a, NotificationType.OnSpeedUp);
		center.removeListener(late, NotificationType.OnSpeedUp);
		center.addListener(b, NotificationType.OnSpeedUp);
		center.addListener(c, NotificationType.OnSpeedUp);
		center.addListener(c, NotificationType.OnIntroDone);
		Post(NotificationType.OnSpeedUp);
		// The listener list is taken when the post begins, so c still runs after b removes it and
		// late does not run yet.
		Assert.Equal("a b c", string.Join(" ", calls));
		calls.Clear();
		center.removeListener(a, NotificationType.OnSpeedUp);
		Post(NotificationType.OnSpeedUp);
		Assert.Equal("b late", string.Join(" ", calls));
		// A null notification must be ignored.
		center.postNotification(null);
		Post(NotificationType.OnIntroDone);
		// Removing c from OnSpeedUp leaves its OnIntroDone registration in place.
		Assert.Equal("b late c", string.Join(" ", calls));
	}

	[Fact]
	public void TriggerOnNotificationForwardsItsTypeToItsEvent()
	{
		Load("GamePlay");
		NPCPassingController ferry = Of<NPCPassingController>("Ferry");
		Post(NotificationType.OnSpeedUp);
		Assert.True(ferry.enabled);
		Post(NotificationType.OnPlayerDestroyed);
		Assert.False(ferry.enabled);
		// Once disabled, the ferry must stop moving.
		float z = ferry.transform.position.z;
		Engine.Run(0.5f);
		Assert.Equal(z, ferry.transform.position.z);
	}

	[Fact]
	public void SceneryMovesAsEachScriptSays()
	{
		Load("MainMenu");
		GameObject car = null, wagon = null, antenna = null, boom = null, spark = null, water = null;
		Build(() =>
		{
			car = new GameObject("Car");
			wagon = new GameObject("Wagon");
			wagon.transform.parent = car.transform;
			wagon.transform.localPosition = new Vector3(0f, 0f, -3f);
			wagon.AddComponent<WagonTail>().playerTransform = car.transform;
			antenna = new GameObject("Antenna");
			antenna.transform.parent = Find("Windmill").transform;
			antenna.AddComponent<FixedGlobalRotation>();
			boom = new GameObject("Boom");
			boom.AddComponent<ObjectMove>().speedZ = -6f;
			boom.AddComponent<DestroyExplosion>().time = 1f;
			spark = new GameObject("Spark");
			spark.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			spark.AddComponent<ParticleSystemRenderer>().mesh = new Mesh { vertices = new[] { new Vector3(1f, 2f, 0f) } };
			spark.AddComponent<WFX_ParticleMeshBillboard>();
			water = new GameObject("Water");
			Material wave = new Material();
			wave.SetVector("WaveSpeed", new Vector4(1f, 5f, 1f, 5f));
			water.AddComponent<Renderer>().sharedMaterial = wave;
			water.AddComponent<WaterAnimatedUVs>();
		});
		// 30 frames of 0.1 move the car 3 units along x, which turns the wagon.
		for (int i = 0; i < 30; i++)
		{
			car.transform.position += new Vector3(0.1f, 0f, 0f);
			Engine.Frame();
		}
		Assert.Equal(2.9f, Yaw(wagon.transform), 1);
		// -6 per second over 0.5 s gives z = -3.
		Assert.Equal(-3f, boom.transform.position.z, 1);
		// Vertices are rotated by the inverse of the 90° yaw: (1,2,0) becomes (0,2,1).
		Assert.True(spark.GetComponent<ParticleSystemRenderer>().mesh.vertices[0] == new Vector3(0f, 2f, 1f));
		// Only y and w are driven: 5 becomes 100 after 0.5 s and 120 after the speed-up.
		Assert.Equal(new Vector4(1f, 100f, 1f, 100f), water.GetComponent<Renderer>().material.GetVector("WaveSpeed"));
		Post(NotificationType.OnSpeedUp);
		Engine.Run(4.5f);
		Assert.Equal(120f, water.GetComponent<Renderer>().material.GetVector("WaveSpeed").w);
		Assert.Equal(0f, Yaw(wagon.transform), 1);
		// The antenna holds a global yaw of 0 while the windmill turns.
		Assert.Equal(0f, Yaw(antenna.transform), 2);
		Assert.False(boom);
		Assert.Equal(91.5f, Of<Transform>("Windmill").eulerAngles.y, 1);
		Assert.Equal(45f * Mathf.Sin(5f), Yaw(Of<Transform>("Flag")), 1);
		Assert.Equal(15f + 5f * Mathf.Sin(5f), Of<Transform>("Balloon").position.y, 1);
		Assert.InRange(Of<Transform>("Sign").localRotation.eulerAngles.y, 0.1f, 30f);
		// 301 frames have passed since Load, so the car from -80 at 1/6 per frame ends at 301/6 -
		// 80.
		Assert.Equal(301 / 6f - 80f, Of<Transform>("PassingCar").position.x, 1);
		Assert.Equal(301 / 120f, Of<Renderer>("River").materials[0].GetTextureOffset("_MainTex").y, 3);
		Assert.InRange(Vector3.Distance(Of<Transform>("Truck").position, new Vector3(20f, 0f, 60f)), 0.5f, 10f);
		Assert.InRange(Vector3.Distance(Of<Transform>("Walker").position, new Vector3(-10f, 0f, 25f)), 0.5f, 10f);
		Transform tree = Of<Transform>("Tree");
		Assert.True(Vector3.Distance(tree.forward, (Camera.main.transform.position - tree.position).normalized) < 0.001f);
	}
}
