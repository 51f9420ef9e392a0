// The game's three scenes and their prefabs, built in code as Unity would load them from the scene
// files (which are not part of the scripts): plain values and blank placeholder art.
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds each scene's objects and wires their fields the way the scene files would set them, using
/// blank textures, plain clips and fixed positions.
/// </summary>
public static class Scenes
{
	/// <summary>LevelController.PlayersCanShoot in the GamePlay scene.</summary>
	public static bool Shoot;

	/// <summary>
	/// Ties each scene name to the method that creates that scene's objects.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("MainMenu", MainMenu);
		Engine.RegisterScene("HowToPlay", HowToPlay);
		Engine.RegisterScene("GamePlay", GamePlay);
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent; with a
	/// null parent they are world values.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// The object is activated or deactivated before the widget is added; an inactive widget is
	/// left out of Program's listing and cannot be clicked until something activates it.
	/// </summary>
	static T Widget<T>(string name, Transform parent, bool active = true) where T : UIWidget
	{
		GameObject go = Make(name, parent);
		go.SetActive(active);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// A clip carries only a length and a wrap mode, enough for the scripts that play clips by
	/// name.
	/// </summary>
	static AnimationClip Clip(float length, WrapMode mode) { return new AnimationClip { length = length, wrapMode = mode }; }

	static Animation Clips(GameObject go, params (string name, float length, WrapMode mode)[] clips)
	{
		Animation animation = go.AddComponent<Animation>();
		foreach (var c in clips) animation.AddClip(Clip(c.length, c.mode), c.name);
		return animation;
	}

	/// <summary>
	/// Each call makes a new material, so River and Water do not share one, and both carry the same
	/// WaveSpeed vector.
	/// </summary>
	static Material WaterMaterial()
	{
		Material material = new Material { name = "Water" };
		material.SetVector("WaveSpeed", new Vector4(1f, 100f, 1f, 100f));
		return material;
	}

	/// <summary>
	/// The MainCamera tag is what lets Camera.main, which Program's Show reads, find this camera.
	/// </summary>
	static Camera MainCamera(float fieldOfView)
	{
		GameObject go = Make("Main Camera", null, 0f, 6f, -6f);
		go.tag = "MainCamera";
		Camera camera = go.AddComponent<Camera>();
		camera.fieldOfView = fieldOfView;
		return camera;
	}

	static void MainMenu()
	{
		MainCamera(60f);
		GameObject fade = Make("SceneFade");
		// The menu's fade widget starts fully transparent.
		fade.AddComponent<UIWidget>().alpha = 0f;
		fade.AddComponent<SceneFade>();
		Make("AppEventHandler").AddComponent<AppEventHandler>();

		GameObject music = Make("Music");
		music.AddComponent<AudioSource>().Play();
		music.AddComponent<MusicManager>();

		// Every menu widget hangs under this panel, which is also handed to the configuration and
		// to each PickPlayer.
		Transform panel = Make("UI Root").AddComponent<UIPanel>().transform;
		UITexture background = Widget<UITexture>("Background", panel);
		MenuBackgroundSelector selector = background.gameObject.AddComponent<MenuBackgroundSelector>();
		selector.backgroundComponent = background;
		selector.iPadBackground = new Texture2D(1024, 768) { name = "iPadBackground" };
		selector.iPhoneBackground = new Texture2D(1136, 640) { name = "iPhoneBackground" };

		GameObject selection = Make("CarSelection", panel);
		PickPlayerConfiguration configuration = Make("Configuration", panel).AddComponent<PickPlayerConfiguration>();
		configuration.NGUIPanel = panel.gameObject;
		// Four car slots stand at x 0, 150, 300 and 450.
		for (int i = 0; i < 4; i++)
		{
			Transform car = Make("Car" + i, selection.transform, i * 150f).transform;
			foreach (string button in new[] { "GoButton", "LockButton" })
			{
				// GoButton is created inactive and LockButton active, so a car starts out showing
				// its lock.
				UISprite sprite = Widget<UISprite>(button, car, button == "LockButton");
				sprite.gameObject.AddComponent<UIButton>();
				PickPlayer pick = sprite.gameObject.AddComponent<PickPlayer>();
				pick.PlayerSelected = i;
				pick.Panel = panel.gameObject;
			}
			// GetChild(0) and GetChild(1) depend on GoButton being created before LockButton in
			// the loop above.
			configuration.GoButtonPositions[i] = car.GetChild(0);
			configuration.LockButtonPositions[i] = car.GetChild(1);
		}
		configuration.ButtonUnlockAll = Widget<UISprite>("UnlockAllButton", panel).gameObject;
		configuration.ButtonRestore = Widget<UISprite>("RestoreButton", panel).gameObject;
		configuration.ButtonNoAds = Widget<UISprite>("NoAdsButton", panel).gameObject;
		foreach (GameObject button in new[] { configuration.ButtonUnlockAll, configuration.ButtonRestore, configuration.ButtonNoAds })
			button.AddComponent<UIButton>();

		SocialButtonsManager social = Make("Social", panel).AddComponent<SocialButtonsManager>();
		social.facebookButton = Widget<UISprite>("FacebookButton", social.transform).gameObject;
		social.twitterButton = Widget<UISprite>("TwitterButton", social.transform).gameObject;
		social.googlePlusButton = Widget<UISprite>("GoogleButton", social.transform).gameObject;
		// Each social button calls its handler on SocialButtonsManager through the button's
		// onClick list.
		social.facebookButton.AddComponent<UIButton>().onClick.Add(new EventDelegate(social.OnClickFacebookButton));
		social.twitterButton.AddComponent<UIButton>().onClick.Add(new EventDelegate(social.OnClickTwitterButton));
		social.googlePlusButton.AddComponent<UIButton>().onClick.Add(new EventDelegate(social.OnClickGoogleButton));

		GameObject showcase = Make("ShowcaseCar", null, 0f, 0f, 10f);
		// The clip names here must match AnimationNames below; AnimationSpeed is read by the same
		// index, so Bounce plays at 1.5.
		Clips(showcase, ("Idle", 2f, WrapMode.Loop), ("Honk", 0.5f, WrapMode.Once), ("Bounce", 0.5f, WrapMode.Once), ("Spin", 2f, WrapMode.Loop));
		PlayerExhibitionControls exhibition = showcase.AddComponent<PlayerExhibitionControls>();
		exhibition.AnimationNames = new[] { "Idle", "Honk", "Bounce", "Spin" };
		exhibition.AnimationSpeed = new[] { 1f, 1f, 1.5f, 1f };
		exhibition.randomAnims = false;

		Make("Windmill", null, -20f, 0f, 40f).AddComponent<AutoRotate>().rotationSpeed = 90f;
		Make("Flag", null, 10f, 5f, 30f).AddComponent<OscillateInAxis>();
		Make("Balloon", null, -5f, 15f, 50f).AddComponent<OscillateInPosition>();
		Make("Sign", null, 8f, 0f, 20f).AddComponent<RandomRotationInAxis>();
		Make("Truck", null, 20f, 0f, 60f).AddComponent<VehicleTravelling>();
		GameObject walker = Make("Walker", null, -10f, 0f, 25f);
		Clips(walker, ("Walk", 1f, WrapMode.Loop), ("Stand", 2f, WrapMode.Loop), ("Wave", 1f, WrapMode.Loop));
		NPCRoamingController roaming = walker.AddComponent<NPCRoamingController>();
		roaming.WalkAnimationName = "Walk";
		roaming.IdleAnimationNames = new[] { "Stand", "Wave" };
		roaming.IdleAnimationSpeed = new[] { 1f, 0.8f };
		NPCPassingController passing = Make("PassingCar", null, 0f, 0f, 80f).AddComponent<NPCPassingController>();
		// The passing car moves at 10 between x -40 and 40.
		passing.speed = 10f; passing.start = -40f; passing.limit = 40f;
		GameObject river = Make("River", null, 0f, -1f, 70f);
		river.AddComponent<Renderer>().sharedMaterial = WaterMaterial();
		river.AddComponent<UVAnimation>().ySpeed = 0.5f;
		Make("Tree", null, 6f, 0f, 15f).AddComponent<CameraFacingBillboard>();
		// Birds and the sun's shadows depend on the device; the "platform android" command changes
		// Application.platform, which these components can check.
		Make("Birds", null, 0f, 20f, 60f).AddComponent<ObjectActivationByDevice>().androidActivation = false;
		GameObject sun = Make("Sun", null, 0f, 50f, 0f);
		sun.AddComponent<Light>();
		sun.AddComponent<ShadowsDeactivatorByDevice>().androidShadows = false;
	}

	static void HowToPlay()
	{
		MainCamera(60f);
		Widget<UITexture>("Instructions", Make("UI Root").AddComponent<UIPanel>().transform);
		GameObject handler = Make("HowToPlay");
		// The handler's click sound is an AudioSource on its own object.
		handler.AddComponent<HowToPlayEventHandler>().ClickAudio = handler.AddComponent<AudioSource>();
	}

	static void GamePlay()
	{
		// The game camera is wider (70) than the menu cameras (60).
		Camera camera = MainCamera(70f);
		GameObject gameLogic = Make("GameLogic");
		LevelController level = gameLogic.AddComponent<LevelController>();
		gameLogic.AddComponent<AudioSource>();
		// Copies Shoot when the scene is built, so changing Scenes.Shoot later does not affect an
		// already loaded GamePlay.
		level.PlayersCanShoot = Shoot;
		level.GameCamera = camera;
		level.SpeedUpAudio = Make("SpeedUpAudio").AddComponent<AudioSource>();
		// The intro drive runs from z -10 to z 5 along this pair of points.
		level.StartPoint = Make("StartPoint", null, 0f, 0f, -10f).transform;
		level.GamePlayPoint = Make("GamePlayPoint", null, 0f, 0f, 5f).transform;

		GameObject fade = Make("FadeObject");
		fade.AddComponent<UIWidget>();
		fade.AddComponent<SceneFade>();
		// Like the other pooled objects, the fade is handed over as the result of Engine.Prefab.
		level.FadeObject = Engine.Prefab(fade);
		// One car prefab is built for each slot LevelController has, with index 0 upward.
		for (int i = 0; i < level.Cars.Length; i++) level.Cars[i] = Car(i);

		Transform panel = Make("UI Root").AddComponent<UIPanel>().transform;
		level.NGUIPanel = panel.gameObject;
		level.ScoreLabel = Widget<UILabel>("ScoreLabel", panel);
		level.ScoreLabel.text = "0";
		level.LifeBar = Widget<UISprite>("LifeBar", Make("LifeBarFrame", panel).transform);
		// The accelerate and fire buttons, and the fire hint, exist active only in the shooting
		// variant.
		level.AccelerateButton = Widget<UISprite>("AccelerateButton", panel, Shoot);
		level.FireButton = Widget<UISprite>("FireButton", panel, Shoot);
		level.TapToAccelerate = Label("TapToAccelerate", "Tap to accelerate", panel, true);
		level.TapToFire = Label("TapToFire", "Tap to fire", panel, Shoot);
		level.Go = Label("Go", "Go!", panel, true);
		// With shooting, the accelerate hint fades in from alpha 0 to 1 and the fire hint fades
		// the same way with no callbacks; without it, position tweens are used instead.
		if (Shoot)
		{
			IntroTweens<TweenAlpha>(level.TapToAccelerate, 0f, 1f, level.OnTapToAccelerateFirstTweenerFinished, level.OnTapToAccelerateSecondTweenerFinished);
			IntroTweens<TweenAlpha>(level.TapToFire, 0f, 1f, null, null);
		}
		else
		{
			IntroTweens<TweenPosition>(level.TapToAccelerate, 0f, 0f, level.OnTapToAccelerateFirstTweenerFinished, level.OnTapToAccelerateSecondTweenerFinished);
		}
		IntroTweens<TweenPosition>(level.Go, 0f, 0f, level.OnGoFirstTweenerFinished, level.OnGoSecondTweenerFinished);
		// IntroTweens leaves the first tween enabled, so Go's first tween is switched off here and
		// waits to be enabled by LevelController.
		level.Go.GetComponent<TweenPosition>().enabled = false;

		level.SpeedUp = Label("SpeedUp", "Speed up!", panel, false);
		// The speed-up scale tween starts disabled; when it finishes it calls
		// OnSpeedUpTweenerFinished.
		TweenScale scale = level.SpeedUp.gameObject.AddComponent<TweenScale>();
		scale.enabled = false;
		scale.onFinished.Add(new EventDelegate(level.OnSpeedUpTweenerFinished));

		level.GameOverLabelContainer = Widget<UIWidget>("GameOverLabelContainer", panel, false).gameObject;
		// The label is active itself but stays hidden while its container is inactive.
		Label("GameOverLabel", "Game over", level.GameOverLabelContainer.transform, true);
		level.PlayAgain = Widget<UISprite>("PlayAgain", panel, false);
		level.ReturnToMenu = Widget<UISprite>("ReturnToMenu", panel, false);
		// Both game-over buttons get a UIButton and a GameOver component.
		foreach (UISprite button in new[] { level.PlayAgain, level.ReturnToMenu })
		{
			button.gameObject.AddComponent<UIButton>();
			button.gameObject.AddComponent<GameOver>();
		}
		level.OpacityScreen = Widget<UITexture>("OpacityScreen", panel, false);

		// stopWhenPlayerDie is set on the building pool, and one module prefab fills each of its
		// slots.
		BuildingPool buildings = Make("BuildingPool").AddComponent<BuildingPool>();
		buildings.stopWhenPlayerDie = true;
		for (int i = 0; i < buildings.BuildingsPrefab.Length; i++) buildings.BuildingsPrefab[i] = Building(i);

		BulletPool bullets = Make("BulletPool").AddComponent<BulletPool>();
		GameObject bullet = Make("Bullet");
		bullet.AddComponent<Bullet>().explosion = Explosion();
		bullet.AddComponent<Collider>().size = new Vector3(0.3f, 0.3f, 0.6f);
		bullets.BulletPrefab = Engine.Prefab(bullet);

		GameObject particle = Make("HitParticles");
		particle.AddComponent<Particles>();
		particle.AddComponent<ParticleSystemRenderer>().mesh = new Mesh { vertices = new[] { new Vector3(-1f, -1f, 0f), new Vector3(1f, -1f, 0f), new Vector3(0f, 1f, 0f) } };
		particle.AddComponent<WFX_ParticleMeshBillboard>();
		Make("ParticlesPool").AddComponent<ParticlesPool>().hitEnemyExplosionParticle = Engine.Prefab(particle);

		GameObject enemy = Make("Enemy");
		enemy.tag = "Enemy";
		// Enemies fire every 1.5 seconds only in the shooting variant; 0 makes EnemyBehaviour
		// never fire.
		enemy.AddComponent<EnemyBehaviour>().FireInterval = Shoot ? 1.5f : 0f;
		enemy.AddComponent<Rigidbody>();
		// The enemy collider has the same size as the player car's, 1.5 by 1 by 3.
		enemy.AddComponent<Collider>().size = new Vector3(1.5f, 1f, 3f);
		Make("EnemyPool").AddComponent<EnemyPool>().EnemyPrefab = Engine.Prefab(enemy);

		GameObject water = Make("Water", null, 0f, -1f, 50f);
		water.AddComponent<Renderer>().sharedMaterial = WaterMaterial();
		water.AddComponent<WaterAnimatedUVs>();
		NPCPassingController ferry = Make("Ferry", null, 30f, 0f, 50f).AddComponent<NPCPassingController>();
		// The ferry runs along z at -5 from z 100 to z -20.
		ferry.movementAxis = NPCPassingController.Axis.Z; ferry.speed = -5f; ferry.start = 100f; ferry.limit = -20f;

		GameObject deathTrigger = Make("DeathTrigger");
		ComponentsDisable disable = deathTrigger.AddComponent<ComponentsDisable>();
		disable.scripts = new MonoBehaviour[] { ferry };
		TriggerOnNotification trigger = deathTrigger.AddComponent<TriggerOnNotification>();
		// notificationType is set by field name through Engine.SetField; the trigger reacts to
		// OnPlayerDestroyed, which PlayerControls posts when life reaches 0.
		Engine.SetField(trigger, "notificationType", NotificationType.OnPlayerDestroyed);
		// On the player's destruction the ferry's script is disabled, stopping it where it is.
		trigger.onNotificationEvent.AddListener(note => disable.DisableScripts());
	}

	static UILabel Label(string name, string text, Transform parent, bool active)
	{
		UILabel label = Widget<UILabel>(name, parent, active);
		label.text = text;
		// Every label gets the same width of 300.
		label.width = 300;
		return label;
	}

	/// <summary>Two tweens of a kind on an intro label: the first comes in (enabled), the second goes out (enabled by LevelController).</summary>
	static void IntroTweens<T>(UILabel label, float from, float to, EventDelegate.Callback first, EventDelegate.Callback second) where T : UITweener
	{
		// Both tweens are added to the same object; tweens[0] is the first added.
		T[] tweens = { label.gameObject.AddComponent<T>(), label.gameObject.AddComponent<T>() };
		TweenAlpha alpha = tweens[0] as TweenAlpha;
		// Only TweenAlpha uses from and to; the label's alpha is set to from, so with 0 it starts
		// invisible before its tween runs.
		if (alpha != null) { alpha.from = from; alpha.to = to; label.alpha = from; }
		tweens[1].enabled = false;
		if (first != null) tweens[0].onFinished.Add(new EventDelegate(first));
		// A null callback leaves that tween with no finish handler, as for the fire hint.
		if (second != null) tweens[1].onFinished.Add(new EventDelegate(second));
	}

	/// <summary>A car prefab: the car with its animations, a model that slides on death over a body with an Animator, spinning wheels and a wagon.</summary>
	static GameObject Car(int index)
	{
		GameObject car = Make("PlayerCar" + index);
		car.tag = "Player";
		PlayerControls controls = car.AddComponent<PlayerControls>();
		// Collision damage grows with the car index: 20, 25, 30 and 35.
		controls.CollisionDamage = 20f + 5f * index;
		car.AddComponent<Collider>().size = new Vector3(1.5f, 1f, 3f);
		Clips(car, ("Walk", 1f, WrapMode.Loop), ("Run", 0.5f, WrapMode.Loop), ("Death", 1f, WrapMode.Once));
		car.AddComponent<PlayerAnimationsController>();

		GameObject model = Make("Model", car.transform);
		PlayerAnimatorController slide = model.AddComponent<PlayerAnimatorController>();
		// The model slides to (0, 0, -3) over maxTime 1.
		slide.maxTime = 1f;
		slide.vectend = new Vector3(0f, 0f, -3f);
		GameObject body = Make("Body", model.transform);
		body.AddComponent<Animator>();
		body.AddComponent<StopAnimationWhenPlayerDie>();

		GameObject wheels = Make("Wheels", car.transform);
		AutoRotate spin = wheels.AddComponent<AutoRotate>();
		spin.rotationAxis = AutoRotate.Axis.X; spin.rotationSpeed = 360f;
		// The car's ComponentDisableWhenPlayerDead is given the wheel spinner, which turns around
		// X at 360.
		car.AddComponent<ComponentDisableWhenPlayerDead>().scriptComponent = spin;
		Make("Antenna", car.transform, 0f, 1f, 0f).AddComponent<FixedGlobalRotation>();

		// The wagon starts 3 units behind the car and is given the car's transform.
		Make("Wagon", car.transform, 0f, 0f, -3f).AddComponent<WagonTail>().playerTransform = car.transform;
		return Engine.Prefab(car);
	}

	/// <summary>A roadside module prefab: its pieces stand on the left; the billboard is tagged Anuncios.</summary>
	static GameObject Building(int index)
	{
		GameObject module = Make("Building" + index);
		module.AddComponent<BuildingMovement>();
		// Each module's house stands one unit further left: x -8 for module 0, -9 for module 1.
		Make("House", module.transform, -8f - index, 0f, 0f);
		Make("Billboard", module.transform, -6f, 0f, 10f).tag = "Anuncios";
		return Engine.Prefab(module);
	}

	static GameObject Explosion()
	{
		GameObject explosion = Make("Explosion");
		explosion.AddComponent<ObjectMove>();
		// The explosion is handed to DestroyExplosion with a time of 1.
		explosion.AddComponent<DestroyExplosion>().time = 1f;
		return Engine.Prefab(explosion);
	}
}
