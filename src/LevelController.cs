/*
 * Runs one level of a touch-driven driving game, moving through the states intro, gameplay, game
 * over, waiting for the player and refilling for another try. Start spawns the chosen car, places
 * the intro labels offscreen and subscribes to game notifications. Update then times enemy spawns,
 * counts the score, raises speed-ups and achievements, turns touches into accelerate and fire
 * notifications, and eases the camera's field of view. Handlers for hits, death, intro end and
 * menu buttons change the shared state and UI, and the NGUI tween callbacks chain the intro labels
 * one after another.
 */
using UnityEngine;

public class LevelController : MonoBehaviour
{
	/// <summary>
	/// Length in seconds of every scene fade; game over starts its fade this long before
	/// TimeBeforeDeath, so the fade ends just as the menu loads.
	/// </summary>
	private const float fadeInOutTime = 0.25f;
	/// <summary>
	/// Life in damage points that fills the whole life bar; OnReceiveDamage divides each hit by it
	/// to get a fraction of the bar.
	/// </summary>
	private const int   PLAYER_MAX_LIFE = 100;
	
	/// <summary>
	/// Update acts only on OnPlayAgain, OnGamePlay and OnGameOver; OnIntro and
	/// OnWaitingUserResponse wait until a notification handler moves the state on.
	/// </summary>
	public enum GameState
	{
		OnIntro,
		OnGamePlay,
		OnGameOver,
		OnWaitingUserResponse,
		OnPlayAgain,
	}
	
	public bool 		PlayersCanShoot = false;
	public Camera 		GameCamera;
	public AudioSource	SpeedUpAudio;
	public GameObject 	FadeObject;
	public GameObject 	NGUIPanel;
	/// <summary>
	/// Prefabs for the selectable cars, indexed by the saved PlayerCar value, so that value must
	/// lie within the array.
	/// </summary>
	public GameObject[] Cars = new GameObject[4];
	
	public UILabel 		         ScoreLabel;
	public UILabel 		         TapToAccelerate;
	public UILabel 		         TapToFire;
	public UILabel 		         Go;
	public UILabel 		         SpeedUp;
	public GameObject 	         GameOverLabelContainer;
	public UISprite 	         LifeBar;
	public UISprite 	         AccelerateButton;
	public UISprite 	         FireButton;
	public UISprite 	         PlayAgain;
	public UISprite 	         ReturnToMenu;
	public UITexture 	         OpacityScreen;
	
	public float 		TimeBeforeDeath = 3.0f;
	public float 		EnemyMinSpawnTime = 1.0f;
	public float 		EnemyMaxSpawnTime = 3.0f;
	public float 		CameraMinFovWhenAcceleration = 70.0f;
	public float 		CameraMaxFovWhenAcceleration = 80.0f;
	public float 		CameraFovIncrement = 15.0f;
	public float 		ScoreUpdateTime = 0.07f;
	public float        LabelOffset = 0.0f;
	public float 		SpeedUpOriginalScale = 0.1f;
	public float 		SpeedUpFinalScale = 1.5f;
	public int          ScoreIncrement = 2;
	/// <summary>
	/// Score at which the next speed-up fires; Update raises it by SpeedUpIncrement each time,
	/// giving 300, 600, 900 with the defaults.
	/// </summary>
	public int 			SpeedUpAchievedAt = 300;
	public int			SpeedUpIncrement = 300;
	public float 		SpeedIncrementWhenSpeedUp = 5.0f;

	public Transform 	StartPoint;  // start coordinates where we start
	public Transform 	GamePlayPoint; // end coordinates where we finish
	
	private int 		scoreCounter;
	/// <summary>
	/// Finger id of the touch that started accelerating, so only lifting that finger stops
	/// acceleration when firing is enabled.
	/// </summary>
	private int 		touchID;
	private int 		CarSelected;
	/// <summary>
	/// Shake frames left; Update lowers it by one per frame and scales the camera jitter by it, so
	/// the shake fades out.
	/// </summary>
	private float 		shakeAmount;
	private float 		totalTime;
	private float 		totalTimeForGameOver;
	private float 		waitTime;
	private float 		scoreUpdateTime;
	private float       fireCooldownTime;
	/// <summary>
	/// Seconds a fire press stays active before Update posts the release.
	/// </summary>
	private float       fireRate;
	private float       timeForRestart = 0.0f;

	private bool 		screenTouchedAccel;
	private bool 		screenTouchedFire;
	private bool        startFireCooldown;
	private bool		fadeOut;
	
	private Ray	  		touchLocationRay;
	private Vector3 	touchLocation;
	private Notification	  	message;
	private BoolNotification	boolMessageAccel;
	private BoolNotification	boolMessageFire;
	private FloatNotification 	floatMessage;
	
	private GameState state;
	private SceneFade sceneFade;
    
    // Use this for initialization
    void Awake()
    {
	    // Instantiate and get the fade controller
	    GameObject fadeObject = Instantiate(FadeObject, Vector3.zero, Quaternion.identity) as GameObject;
	    // Awake runs before Start, so sceneFade is already set when Start may call FadeIn.
	    sceneFade = fadeObject.GetComponent<SceneFade>();
	    sceneFade.HideFade();
    }
	
	void Start()
	{
		scoreCounter = 0;
		shakeAmount = 0.0f;
		totalTime = 0.0f;
		totalTimeForGameOver = 0.0f;
		// Delay before the first enemy spawn, drawn again after every spawn.
		waitTime = UnityEngine.Random.Range(EnemyMinSpawnTime, EnemyMaxSpawnTime);
		scoreUpdateTime = 0.0f;
		screenTouchedAccel = false;
		screenTouchedFire = false;
		fireCooldownTime = 0.0f;
		fireRate = 0.1f;
		message = new Notification(NotificationType.OnSpawnEnemy);
		boolMessageAccel = new BoolNotification(NotificationType.OnTouchedScreenAccel, false);
		boolMessageFire = new BoolNotification(NotificationType.OnTouchedScreenFire, false);
		floatMessage = new FloatNotification(NotificationType.OnSpeedUp, 0.0f);
		state = GameState.OnIntro;
		// Read from saved preferences and used as the index into Cars when the car is created
		// below.
		CarSelected = SingletonPlayerPref.Instance.PlayerCar;
		
		if(SingletonPlayerPref.Instance.ShouldFadeIn) {
			sceneFade.FadeIn(fadeInOutTime);
		}
		
		// With firing, only Go! is moved here; the tap labels are then handled by their alpha
		// tweens in OnTapToAccelerateFirstTweenerFinished.
		if(PlayersCanShoot) {
			// Set Go! offscreen to slide in
			Go.transform.localPosition = new Vector3(Screen.width + Go.width + LabelOffset, 0.0f, 0.0f);
			// The first TweenPosition slides the label in and the second slides it out, so the
			// slide-in must start from the offscreen spot set just above.
			TweenPosition tween = Go.GetComponents<TweenPosition>()[0];
			tween.from = Go.transform.localPosition;
		}else {
			// Set Tap To Accelerate offscreen to slide in
			TapToAccelerate.transform.localPosition = new Vector3(Screen.width + TapToAccelerate.width + LabelOffset, 0.0f, 0.0f);
			TweenPosition tween = TapToAccelerate.GetComponents<TweenPosition>()[0];
			tween.from = TapToAccelerate.transform.localPosition;
			// Set Go! offscreen to slide in
			Go.transform.localPosition = new Vector3(Screen.width + Go.width + LabelOffset, 0.0f, 0.0f);
			tween = Go.GetComponents<TweenPosition>()[0];
			tween.from = Go.transform.localPosition;
		}
		
		// Get local scale for Speed Up and set tween from and to
		SpeedUp.transform.localScale = new Vector3(SpeedUpOriginalScale, SpeedUpOriginalScale, SpeedUpOriginalScale);
		TweenScale scaleTween = SpeedUp.GetComponent<TweenScale>();
		scaleTween.from = SpeedUp.transform.localScale;
		// The label grows from SpeedUpOriginalScale to SpeedUpFinalScale, 0.1 to 1.5 with the
		// defaults, each time OnSpeedUpReached plays it.
		scaleTween.to =  new Vector3(SpeedUpFinalScale, SpeedUpFinalScale, SpeedUpFinalScale);
		
		// Create the car
		GameObject tempPlayer = Instantiate(Cars[CarSelected], StartPoint.position, StartPoint.rotation) as GameObject;
		PlayerControls playerControls = tempPlayer.GetComponent<PlayerControls>();
		playerControls.StartPosition = StartPoint;
		playerControls.GamePlayPosition = GamePlayPoint;
		playerControls.GameCamera = GameCamera;
		tempPlayer.transform.parent = this.transform;
		// Init comes after the start point, gameplay point and camera have been assigned, since
		// those are the inputs the controls receive.
		playerControls.Init();
		
		// Notifications
		NotificationCenter.defaultCenter.addListener(OnPlayerDestroyed, NotificationType.OnPlayerDestroyed);
		NotificationCenter.defaultCenter.addListener(OnIntroDone, NotificationType.OnIntroDone);
		NotificationCenter.defaultCenter.addListener(OnPlayerHitFromBack, NotificationType.OnPlayerHitFromBack);
		NotificationCenter.defaultCenter.addListener(OnPlayerHitFromSide, NotificationType.OnPlayerHitFromSide);
		NotificationCenter.defaultCenter.addListener(OnPressedReturnToMenu, NotificationType.OnPressedReturnToMenu);
		NotificationCenter.defaultCenter.addListener(OnPressedPlayAgain, NotificationType.OnPressedPlayAgain);
		NotificationCenter.defaultCenter.addListener(OnVideoShown, NotificationType.OnVideoShown);
	}
	
	void OnDestroy()
	{
	    // Each listener added in Start is removed here, so the notification center no longer calls
	    // into this object once it is destroyed.
	    NotificationCenter.defaultCenter.removeListener(OnPlayerDestroyed, NotificationType.OnPlayerDestroyed);
		NotificationCenter.defaultCenter.removeListener(OnPlayerHitFromBack, NotificationType.OnPlayerHitFromBack);
		NotificationCenter.defaultCenter.removeListener(OnPlayerHitFromSide, NotificationType.OnPlayerHitFromSide);
		NotificationCenter.defaultCenter.removeListener(OnIntroDone, NotificationType.OnIntroDone);
		NotificationCenter.defaultCenter.removeListener(OnPressedReturnToMenu, NotificationType.OnPressedReturnToMenu);
		NotificationCenter.defaultCenter.removeListener(OnPressedPlayAgain, NotificationType.OnPressedPlayAgain);
		NotificationCenter.defaultCenter.removeListener(OnVideoShown, NotificationType.OnVideoShown);
	}
	
	void Update()
	{
		if(state == GameState.OnPlayAgain) {
			// fillAmount goes up by one per second, so refilling an empty bar takes one second
			// before gameplay resumes.
			LifeBar.fillAmount += Time.deltaTime;
			if(LifeBar.fillAmount >= 1.0f) {
				state = GameState.OnGamePlay;
			}
		}else if(state == GameState.OnGamePlay) {
			totalTime += Time.deltaTime;
			if(totalTime >= waitTime) {
				// Below 500 points a single enemy is requested; from 500 multiple enemies spawn
				// and the spawn window narrows with score.
				if(scoreCounter < 500) {
					message.Type = NotificationType.OnSpawnEnemy;
				}else {
					message.Type = NotificationType.OnSpawnMultipleEnemies;
					EnemyMinSpawnTime = 0.4f;
					// The max delay falls linearly with score: 1000 points gives 2.5 - 0.5 = 2.0
					// s, and from 4000 points on the clamp holds it at 0.5 s, while the minimum
					// stays 0.4 s.
					EnemyMaxSpawnTime = 2.5f - Mathf.Clamp(scoreCounter, 0, 4000) / 2000.0f;
				}
				NotificationCenter.defaultCenter.postNotification(message);
				totalTime = 0.0f;
				waitTime = UnityEngine.Random.Range(EnemyMinSpawnTime, EnemyMaxSpawnTime);
			}
			
			if(shakeAmount > 0) {
				shakeAmount--;
				// Each axis moves by a random amount up to ±0.5 × shakeAmount × 0.002, at most
				// about 0.06 units for the largest shake of 60.
				GameCamera.transform.position = GameCamera.transform.position + 
					new Vector3( (UnityEngine.Random.value - 0.5f),
					 			 (UnityEngine.Random.value - 0.5f),
					 			 (UnityEngine.Random.value - 0.5f)) * shakeAmount * 0.002f;
			}
			
			// After fireRate (0.1 s) the fire press is released by itself, and the cooldown is
			// cleared so the next press on the right half is accepted.
			if(startFireCooldown) {
				fireCooldownTime += Time.deltaTime;
				if(fireCooldownTime > fireRate) {
					screenTouchedFire = false;
					boolMessageFire.varBool = false;
					NotificationCenter.defaultCenter.postNotification(boolMessageFire);
					startFireCooldown = false;
					fireCooldownTime = 0.0f;
				}
			}
			
			// Update score
			scoreUpdateTime += Time.deltaTime;
			if(scoreUpdateTime >= ScoreUpdateTime) {
				// Holding accelerate adds ScoreIncrement per tick instead of 1; with ticks every
				// 0.07 s that is about 28 versus 14 points per second by default.
				scoreCounter += screenTouchedAccel ? ScoreIncrement : 1;
				ScoreLabel.text = scoreCounter.ToString();
				scoreUpdateTime = 0.0f;
			}
			
			// Test to speed up the environment every 300 units
			if(scoreCounter >= SpeedUpAchievedAt) {
				SpeedUpAchievedAt += SpeedUpIncrement;
				floatMessage.varFloat = SpeedIncrementWhenSpeedUp;
				NotificationCenter.defaultCenter.postNotification(floatMessage);
				OnSpeedUpReached();
				// Starts at the count already unlocked, so achievements reached earlier are not
				// sent again; the stored count becomes one past the last index whose threshold the
				// score has reached.
				for (int i = SingletonPlayerPref.Instance.PlayerAchievements; i < AppEventHandler.AchievementPoints.Length; i++)
				{
					if(scoreCounter >= AppEventHandler.AchievementPoints[i]) {
                        // The unlock is sent only when the authentication check passes, but the
                        // saved count advances either way.
                        if(AppEventHandler.IsPlayerGameCenterAuthenticated()) {
							AlleTro.Bridge.UnlockAchievement(AppEventHandler.Achievements[i]);
						}
                    	SingletonPlayerPref.Instance.PlayerAchievements = i + 1;
					}
				}
			}
			
			if(PlayersCanShoot) {
				int numFingers = Input.touchCount;
				if(numFingers > 0) {
					for(int i = 0; i < numFingers; i++) {
						Touch input = Input.GetTouch(i);
						if(input.phase == TouchPhase.Began) {
							// The right half of the screen fires and the left half accelerates.
							if(input.position.x > Screen.width / 2.0f) {
								// A new fire press is accepted only when no cooldown is running
								// and its timer is back at zero.
								if(Mathf.Approximately(fireCooldownTime, 0.0f) && !startFireCooldown) {
									screenTouchedFire = true;
									boolMessageFire.varBool = true;
									NotificationCenter.defaultCenter.postNotification(boolMessageFire);
									startFireCooldown = true;
								}
							}else {
								if(!screenTouchedAccel) {
									GetComponent<AudioSource>().Play();
									screenTouchedAccel = true;
									boolMessageAccel.varBool = true;
									NotificationCenter.defaultCenter.postNotification(boolMessageAccel);
									touchID = input.fingerId;
								}
							}
						}else if(input.phase == TouchPhase.Ended) {
							// Lifting the finger that started acceleration stops it; any other
							// lifted finger releases fire if it is held.
							if(screenTouchedAccel && (touchID == input.fingerId)) {
								screenTouchedAccel = false;
								boolMessageAccel.varBool = false;
								NotificationCenter.defaultCenter.postNotification(boolMessageAccel);
							}else if(screenTouchedFire) {
								screenTouchedFire = false;
								boolMessageFire.varBool = false;
								NotificationCenter.defaultCenter.postNotification(boolMessageFire);
							}
						}
					}
				}else {
					// With no touches at all, acceleration is released in case an Ended phase was
					// never seen.
					if(screenTouchedAccel) {
						screenTouchedAccel = false;
						boolMessageAccel.varBool = false;
						NotificationCenter.defaultCenter.postNotification(boolMessageAccel);
					}
				}
			}else {
				// Without firing, only the first touch counts, and a press anywhere on the screen
				// accelerates.
				if(Input.touchCount > 0) {
					if(Input.GetTouch(0).phase == TouchPhase.Began) {
						if(GetComponent<AudioSource>().enabled) {
							GetComponent<AudioSource>().Play();
						}
						screenTouchedAccel = true;
						boolMessageAccel.varBool = true;
						NotificationCenter.defaultCenter.postNotification(boolMessageAccel);
					}else if(Input.GetTouch(0).phase == TouchPhase.Ended) {
						screenTouchedAccel = false;
						boolMessageAccel.varBool = false;
						NotificationCenter.defaultCenter.postNotification(boolMessageAccel);
					}
				}else {
					if(screenTouchedAccel) {
						screenTouchedAccel = false;
						boolMessageAccel.varBool = false;
						NotificationCenter.defaultCenter.postNotification(boolMessageAccel);
					}
				}
			}
			
			if(screenTouchedAccel) {
				// The field of view moves 15 degrees per second between 70 and 80 by default; the
				// bound is checked before the step, so it can overshoot by one frame's step.
				if(GameCamera.fieldOfView < CameraMaxFovWhenAcceleration) {
					GameCamera.fieldOfView += CameraFovIncrement * Time.deltaTime;
				}
			}else {
				if(GameCamera.fieldOfView > CameraMinFovWhenAcceleration) {
					GameCamera.fieldOfView -= CameraFovIncrement * Time.deltaTime;
				}
			}
		// Specific for the Mopub events
		}else if(state == GameState.OnGameOver) {
			totalTimeForGameOver += Time.deltaTime;
			if(SingletonPlayerPref.Instance.NoAdsPurchased == 1) {
				// If player already bought the no ads feature, we keep the original logic (return to main menu)
				if(!fadeOut && (totalTimeForGameOver >= (TimeBeforeDeath - fadeInOutTime))) {
					UIPanel panel = NGUIPanel.GetComponent<UIPanel>();
					if(panel != null) {
						// Sends Update to the panel's children right away so the UI is refreshed
						// before the fade.
						panel.BroadcastMessage("Update", SendMessageOptions.DontRequireReceiver);
					}
					sceneFade.FadeOut(fadeInOutTime);
					fadeOut = true;
				}else if(totalTimeForGameOver >= TimeBeforeDeath) {
					// We have to save the actual score, cause our current list is ordered and we don't want to lose this score cause
					// is not at top
					SingletonPlayerPref.Instance.ActualScore = scoreCounter;
					Application.LoadLevel("MainMenu");
				}
			}else {
				// Here fadeOut only marks that this point has passed; no fade is started, since
				// the player stays on the game-over screen.
				if(!fadeOut && (totalTimeForGameOver >= (TimeBeforeDeath - fadeInOutTime))) {
					fadeOut = true;
				}else if(totalTimeForGameOver >= TimeBeforeDeath) {
					// After delay of TimeBeforeDeath we show a wait screen while the mopub sdk opens.
					GameOverLabelContainer.gameObject.SetActive(true);
					PlayAgain.gameObject.SetActive(true);
					ReturnToMenu.gameObject.SetActive(true);
					OpacityScreen.gameObject.SetActive(true);
					LifeBar.gameObject.transform.parent.gameObject.SetActive(false);
					AccelerateButton.gameObject.SetActive(false);
					FireButton.gameObject.SetActive(false);
					UIPanel panel = NGUIPanel.GetComponent<UIPanel>();
					if(panel != null) {
						panel.BroadcastMessage("Update", SendMessageOptions.DontRequireReceiver);
					}
					
					// OnWaitingUserResponse has no branch in Update, so nothing more runs until a
					// Play Again or Return To Menu notification arrives.
					state = GameState.OnWaitingUserResponse;
				}
			}
		}
	}
	
	// -- Messages -- //
	private void OnIntroDone(Notification note)
	{
		state = GameState.OnGamePlay;
	}
	
	// Called when player is destroyed
	private void OnPlayerDestroyed(Notification note)
	{
		// Update's OnGameOver branch takes over from here, timing the path to the menu or to the
		// game-over buttons.
		state = GameState.OnGameOver;
		// Is player bought no ads we show game over, otherwise we go to mopub delegate
		if(SingletonPlayerPref.Instance.NoAdsPurchased == 1) {
			GameOverLabelContainer.gameObject.SetActive(true);
			GameOverLabelContainer.GetComponent<UIWidget>().topAnchor.relative = 0.5f;
		}
	}
	
	private void OnVideoShown(Notification note)
	{
		// The notification is expected to carry a bool telling whether a video was shown.
		BoolNotification result = note as BoolNotification;
		if(result.varBool) {
			// A shown video posts Play Again through the shared message, leading to
			// OnPressedPlayAgain.
			message.type = NotificationType.OnPressedPlayAgain;
			NotificationCenter.defaultCenter.postNotification(message);
		}else {
			AlleTro.Message msg = AlleTro.Message.Create(AppEventHandler.gameName, "Sorry! there are no videos available at the moment.");
			// With no video, the player gets a notice and OnMessageClose sends them back to the
			// menu when it is dismissed.
			msg.OnComplete += OnMessageClose;
		}
	}
	
	private void OnPressedReturnToMenu(Notification note)
	{
		Debug.LogWarning("OnPressedReturnToMenu");
		sceneFade.FadeOut(fadeInOutTime);
		// An interstitial is shown only for players without the no-ads purchase, and not when
		// OnMessageClose has already set ShowAdRequested.
		if(SingletonPlayerPref.Instance.NoAdsPurchased == 0 && !SingletonPlayerPref.Instance.ShowAdRequested) {
		    AlleTro.Bridge.showHZInterstitialAd("score-menu");
		}
		
		// The scene loads once the fade has had its full fadeInOutTime; Invoke finds LoadMainMenu
		// by name, so renaming that method breaks this call.
		Invoke("LoadMainMenu", fadeInOutTime);
	}
	
	private void OnPressedPlayAgain(Notification note)
	{
		// OnPlayAgain makes Update refill the life bar before gameplay resumes; the score is not
		// reset, so the run goes on from its current total.
		state = GameState.OnPlayAgain;
		PlayAgain.gameObject.SetActive(false);
		GameOverLabelContainer.gameObject.SetActive(false);
		ReturnToMenu.gameObject.SetActive(false);
		OpacityScreen.gameObject.SetActive(false);
		LifeBar.gameObject.transform.parent.gameObject.SetActive(true);
		if(PlayersCanShoot) {
			AccelerateButton.gameObject.SetActive(true);
			FireButton.gameObject.SetActive(true);
		}
		
		// Reset variables
		shakeAmount = 0.0f;
		totalTimeForGameOver = 0.0f;
		fireCooldownTime = 0.0f;
		screenTouchedAccel = false;
		screenTouchedFire = false;
		startFireCooldown = false;
		fadeOut = false;
		// Resets the camera to its resting view, undoing any acceleration zoom left over from the
		// last run.
		GameCamera.fieldOfView = CameraMinFovWhenAcceleration;
	}
	
	private void OnPlayerHitFromBack(Notification note)
	{
		// A hit from behind cancels acceleration and starts a shake of 10 to 60 frames, while a
		// side hit only takes damage.
		screenTouchedAccel = false;
		boolMessageAccel.varBool = false;
		NotificationCenter.defaultCenter.postNotification(boolMessageAccel);
		
		FloatNotification result = note as FloatNotification;
		shakeAmount = 50.0f * UnityEngine.Random.value + 10.0f;
		OnReceiveDamage(result.varFloat);
	}
	
	private void OnPlayerHitFromSide(Notification note)
	{
		FloatNotification result = note as FloatNotification;
		OnReceiveDamage(result.varFloat);
	}
	
	// -- On Receive Damage -- //
	private void OnReceiveDamage(float damage)
	{
		// how much percent is the actual damage compared to the total value
		float percentDamage = (damage / PLAYER_MAX_LIFE);
		// Now we substract the percent of damage to the lifebar slider
		LifeBar.fillAmount -= percentDamage;
	}
	
	// -- Animation related -- //
	// -- Tap To Accelerate -- //
	// Triggered from TweenAlpha when
	// the first tween is finished
	public void OnTapToAccelerateFirstTweenerFinished()
	{
		// If there is firing, we get the TweenAlpha instead of the TWeenPosition
		if(PlayersCanShoot) {
			// Index 1 is the second TweenAlpha on each label, here set up to fade from fully
			// visible to transparent.
			TweenAlpha[] tweens = TapToAccelerate.GetComponents<TweenAlpha>();
			tweens[1].from = 1.0f;
			tweens[1].to = 0.0f;
			tweens[1].enabled = true;
			tweens = TapToFire.GetComponents<TweenAlpha>();
			tweens[1].from = 1.0f;
			tweens[1].to = 0.0f;
			tweens[1].enabled = true;
		}else {
			// If no firing, we call the tween position to hide the label
			TweenPosition[] tweens = TapToAccelerate.GetComponents<TweenPosition>();
			tweens[1].from = TapToAccelerate.transform.localPosition;
			// Slides the label out to the mirror of its offscreen start, past the left edge.
			tweens[1].to = new Vector3(-(Screen.width + TapToAccelerate.width + LabelOffset), 0.0f, 0.0f);
			tweens[1].enabled = true;
		}
	}
	
	// Triggered from TweenAlpha when
	// the second tween is finished
	public void OnTapToAccelerateSecondTweenerFinished()
	{
		// In this point, tween is called in go to slide
		if(PlayersCanShoot) {
			// Starting Go!'s slide-in here is what makes it appear only after the tap labels are
			// gone; they are destroyed because they are not used again.
			TweenPosition[] tweens = Go.GetComponents<TweenPosition>();
			tweens[0].enabled = true;
			NGUITools.Destroy(TapToAccelerate.gameObject);
			NGUITools.Destroy(TapToFire.gameObject);
		}else {
			TweenPosition[] tweens = Go.GetComponents<TweenPosition>();
			tweens[0].enabled = true;
			NGUITools.Destroy(TapToAccelerate.gameObject);
		}
	}
	// -- Go! -- //
	// Triggered from TweenAlpha when
	// the first tween is finished
	public void OnGoFirstTweenerFinished()
	{
		// In this point what we want is to set to tween in position to move
		// Go! label offscreen
		TweenPosition[] tweens = Go.GetComponents<TweenPosition>();
		tweens[1].from = Go.transform.localPosition;
		// Go! leaves past the left edge the same way the tap label does.
		tweens[1].to = new Vector3(-(Screen.width + Go.width + LabelOffset), 0.0f, 0.0f);
		tweens[1].enabled = true;
	}
	
	// Triggered from TweenAlpha when
	// the second tween is finished
	public void OnGoSecondTweenerFinished()
	{
		// In this point we want to destroy the Go! label
		NGUITools.Destroy(Go.gameObject);
	}
	
	// -- Speed Up Label -- //
	private void OnSpeedUpReached()
	{
		SpeedUp.gameObject.SetActive(true);
		TweenScale tweens = SpeedUp.GetComponent<TweenScale>();
		// SpeedUpAudio plays together with the scale tween.
		tweens.PlayForward();
		SpeedUpAudio.Play();
	}
	
	// Triggered after the playforward is finished
	public void OnSpeedUpTweenerFinished() 
	{
		// We simply hide the label
		SpeedUp.gameObject.SetActive(false);
		TweenScale tweens = SpeedUp.GetComponent<TweenScale>();
		// Putting the tween back to its start lets the next speed-up grow from the small scale
		// again.
		tweens.ResetToBeginning();
	}
	
	private void LoadMainMenu()
	{
		// Saves this run's score before loading the menu, the same as the timed game-over path in
		// Update.
		SingletonPlayerPref.Instance.ActualScore = scoreCounter;
		Application.LoadLevel("MainMenu");
	}
	
	private void OnMessageClose()
	{
		Debug.LogWarning("OnMessageClose");
		if(SingletonPlayerPref.Instance.NoAdsPurchased == 0) {
		    // Marking the ad as requested makes OnPressedReturnToMenu skip its interstitial for
		    // this trip to the menu.
		    SingletonPlayerPref.Instance.ShowAdRequested = true;
		}
		
		// Reuses the shared message to go through the same Return To Menu handler as the button.
		message.type = NotificationType.OnPressedReturnToMenu;
		NotificationCenter.defaultCenter.postNotification(message);
	}
}
