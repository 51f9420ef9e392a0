/*
 * Keeps a fixed pool of building modules for an endless road, lays them out as left/right pairs
 * along z, recycles them on spawn notifications and drives their scroll speed. Start builds the
 * pool, places the opening pairs and subscribes to seven notifications, which OnDestroy removes
 * again. Speed events only switch SpeedState; Update then eases BuildingsActualSpeed toward the
 * matching target and copies it to each pooled module's BuildingMovement every frame. Placing a
 * module on a side mirrors its children in x and sets their rotations.
 */
using UnityEngine;

public class BuildingPool : MonoBehaviour
{
    /// <summary>
    /// Growth rate of restartTime in the slow eases: at 0.1 per second the destroyed and
    /// return-to-normal eases last about 10 seconds before restartTime reaches 1.
    /// </summary>
    const float SMOOTH_CHANGE = 0.1f;
    /// <summary>
    /// Magnitude added to the full speed by each OnSpeedUp; speeds are negative, so it is
    /// subtracted.
    /// </summary>
    const float SPEED_INCREMENT = 1f;

    [Tooltip("Detener los módulos cuando el jugador muere")]
    public bool stopWhenPlayerDie;

    [Tooltip("Separación entre los módulos")]
    public float moduleOffset = 50f;

    public int modulesNumIphone = 8;
    public int modulesNumOldIphone = 6;
    public int modulesNumIpad = 6;
    public int modulesNumAndroid = 6;

    public GameObject[] BuildingsPrefab = new GameObject[3];
    /// <summary>
    /// Per-car starting speeds, indexed by SingletonPlayerPref.Instance.PlayerCar in Start.
    /// </summary>
    public float[] BuildingsInitialSpeed = new float[] { -10f, -14f, -16f, -20f };
    /// <summary>
    /// Pool capacity; prefabs are assigned round-robin, so 3 prefabs in 12 slots are each used four
    /// times.
    /// </summary>
    public int PoolSize = 12;

    BuildingMovement BuildingLogic;
    GameObject[] Buildings;
    eDiferentSpeeds SpeedState;

    bool isRight;
    float buildingPosition;
    float restartTime;
    float backupFullSpeed;
    float BuildingsActualSpeed;
    float BackHitSpeed;
    float SideHitSpeed;
    float TouchScreenSpeed;

    /// <summary>
    /// Start overwrites this with modulesNumAndroid; it bounds FirstBuildings and GetLastBuilding,
    /// and half of it sets how far ahead ConfigureBuilding places a pair.
    /// </summary>
    int buildingsQuantity = 8;
    /// <summary>
    /// Starts at 2 so the first ConfigureBuilding computes a fresh z; after that a new z is
    /// computed every second call, so each left/right pair shares one z.
    /// </summary>
    int counterForNextPosition = 2;

    void Start ()
    {
        buildingsQuantity = modulesNumAndroid;

        // Derived speeds keep fixed ratios to the full speed, e.g. full -10 gives back hit -5,
        // side hit -7.5 and touch -15.
        backupFullSpeed = BuildingsInitialSpeed[SingletonPlayerPref.Instance.PlayerCar];
        BuildingsActualSpeed = backupFullSpeed;
        BackHitSpeed = backupFullSpeed * 0.5f;
        SideHitSpeed = backupFullSpeed * 0.75f;
        TouchScreenSpeed = backupFullSpeed * 1.5f;

        ChangeState(eDiferentSpeeds.kNoState);

        int prefabIndex = 0;
        Buildings = new GameObject[PoolSize];
        Transform gameLogic = GameObject.Find("GameLogic").transform;

        // prefabIndex wraps to 0 at the prefab count, cycling 0,1,2,0,1,2 for three prefabs.
        for (int i = 0; i < PoolSize; i++, prefabIndex++)
        {
            if (prefabIndex == BuildingsPrefab.Length)
            {
                prefabIndex = 0;
            }

            Buildings[i] = Instantiate (BuildingsPrefab[prefabIndex], Vector3.zero, Quaternion.identity) as GameObject;
            Buildings[i].transform.parent = gameLogic;
            Buildings[i].SetActive (false);
        }

        FirstBuildings();

        NotificationCenter.defaultCenter.addListener(OnPlayerDestroyed, NotificationType.OnPlayerDestroyed);
        NotificationCenter.defaultCenter.addListener(OnPressedPlayAgain, NotificationType.OnPressedPlayAgain);
        NotificationCenter.defaultCenter.addListener(OnPlaceBuilding, NotificationType.OnSpawnBuilding);
        NotificationCenter.defaultCenter.addListener(OnSpeedUp, NotificationType.OnSpeedUp);
        NotificationCenter.defaultCenter.addListener(OnTouchedScreenAccel, NotificationType.OnTouchedScreenAccel);
        NotificationCenter.defaultCenter.addListener(OnPlayerHitFromBack, NotificationType.OnPlayerHitFromBack);
        NotificationCenter.defaultCenter.addListener(OnPlayerHitFromSide, NotificationType.OnPlayerHitFromSide);
    }

    void OnDestroy()
    {
        NotificationCenter.defaultCenter.removeListener(OnPlayerDestroyed, NotificationType.OnPlayerDestroyed);
        NotificationCenter.defaultCenter.removeListener(OnPressedPlayAgain, NotificationType.OnPressedPlayAgain);
        NotificationCenter.defaultCenter.removeListener(OnPlaceBuilding, NotificationType.OnSpawnBuilding);
        NotificationCenter.defaultCenter.removeListener(OnSpeedUp, NotificationType.OnSpeedUp);
        NotificationCenter.defaultCenter.removeListener(OnTouchedScreenAccel, NotificationType.OnTouchedScreenAccel);
        NotificationCenter.defaultCenter.removeListener(OnPlayerHitFromBack, NotificationType.OnPlayerHitFromBack);
        NotificationCenter.defaultCenter.removeListener(OnPlayerHitFromSide, NotificationType.OnPlayerHitFromSide);
    }

    void Update ()
    {
        // Each branch lerps from the current value with a growing t, so the speed closes on its
        // target faster as restartTime rises; kNoState leaves the speed unchanged.
        if (SpeedState == eDiferentSpeeds.kPlayerDestroyed)
        {
            // Decelerates toward zero over about 10 seconds; after restartTime passes 1 the speed
            // is left as is and the state holds until play again.
            restartTime += Time.deltaTime * SMOOTH_CHANGE;
            if (restartTime < 1f)
            {
                BuildingsActualSpeed = Mathf.Lerp(BuildingsActualSpeed, 0f, restartTime);
            }
        }
        else if (SpeedState == eDiferentSpeeds.kTouchedScreen)
        {
            BuildingsActualSpeed = TouchScreenSpeed;
        }
        else if (SpeedState == eDiferentSpeeds.kPlayerHitBack)
        {
            // A back hit eases toward half speed at full rate for one second, then hands over to
            // the slow return to full speed with the timer reset.
            restartTime += Time.deltaTime;
            if (restartTime < 1f)
            {
                BuildingsActualSpeed = Mathf.Lerp(BuildingsActualSpeed, BackHitSpeed, restartTime);
            }
            else
            {
                ChangeState(eDiferentSpeeds.kReturnToNormal);
                restartTime = 0f;
            }
        }
        else if (SpeedState == eDiferentSpeeds.kReturnToNormal)
        {
            restartTime += Time.deltaTime * SMOOTH_CHANGE;
            if (restartTime < 1f)
            {
                BuildingsActualSpeed = Mathf.Lerp(BuildingsActualSpeed, backupFullSpeed, restartTime);
            }
            else
            {
                restartTime = 0f;
                ChangeState(eDiferentSpeeds.kNoState);
            }
        }

        // Every pooled module, active or not, receives the current speed each frame.
        for (int i = 0; i < PoolSize; i++)
        {
            BuildingLogic = Buildings[i].GetComponent<BuildingMovement>();
            BuildingLogic.TerrainSpeed = BuildingsActualSpeed;
        }
    }

    void FirstBuildings ()
    {
        // isRight alternates per module: a left module is placed at zPosition, the right one after
        // it at the same z, and only then does zPosition advance; six modules with offset 50 give
        // pairs at z 0, 50 and 100.
        float zPosition = 0f;

        for (int i = 0; i < buildingsQuantity; i++)
        {
            Buildings[i].SetActive (true);
            Buildings[i].transform.position = new Vector3(0f, 0f, zPosition);
            Buildings[i].GetComponent<BuildingMovement>().showing = true;

            if (isRight)
            {
                foreach (Transform child in Buildings[i].transform)
                {
                    // Right-side modules get each child's x mirrored; children tagged Anuncios get
                    // rotation zero and the rest are turned -180 degrees about y.
                    child.position = new Vector3(child.position.x * -1f, child.position.y, child.position.z);

                    if (child.tag == "Anuncios")
                    {
                        child.eulerAngles = Vector3.zero;
                    }
                    else
                    {
                        child.eulerAngles = new Vector3(0f, -180f, 0f);
                    }
                }

                zPosition += moduleOffset;
                BuildingLogic = Buildings[i].GetComponent<BuildingMovement>();
                BuildingLogic.IsRight = true;
            }

            isRight = !isRight;
        }
    }

    void OnPlaceBuilding (Notification note)
    {
        BoolNotification sideInfo = note as BoolNotification;
        isRight = sideInfo.varBool;

        int next = -1;

        // Takes the first module whose BuildingMovement.showing is false; if all are showing, the
        // request is dropped.
        for (int i = 0; i < Buildings.Length; i++)
        {
            if (!Buildings[i].GetComponent<BuildingMovement>().showing)
            {
                next = i;
                break;
            }
        }

        if (next >= 0)
        {
            ConfigureBuilding(next, isRight);
        }
    }

    void ConfigureBuilding (int buildingIndex, bool sendIfRight)
    {
        if (counterForNextPosition == 2)
        {
            counterForNextPosition = 0;
            // New pair position is the recycled module's current z plus half the module count
            // times the offset, e.g. z -40 with 6 modules and offset 50 gives -40 + 150 = 110.
            buildingPosition = Buildings[buildingIndex].transform.position.z + moduleOffset * (buildingsQuantity / 2f);
        }
        counterForNextPosition++;

        Buildings[buildingIndex].GetComponent<BuildingMovement>().showing = true;
        Buildings[buildingIndex].transform.position = new Vector3(0f, 0f, buildingPosition);

        if (sendIfRight)
        {
            // Right side forces each child's x positive with Abs, so the result does not depend on
            // the side the module was last used on.
            foreach (Transform child in Buildings[buildingIndex].transform)
            {
                float positionX = Mathf.Abs(child.position.x);
                child.position = new Vector3(positionX, child.position.y, child.position.z);

                if (child.tag == "Anuncios")
                {
                    child.eulerAngles = Vector3.zero;
                }
                else
                {
                    child.eulerAngles = new Vector3(0f, -180f, 0f);
                }
            }
        }
        else
        {
            // Left side negates positive x so every child ends on the negative side, and resets
            // all rotations to zero.
            foreach (Transform child in Buildings[buildingIndex].transform)
            {
                if (child.position.x > 0f)
                {
                    child.position = new Vector3(child.position.x * -1f, child.position.y, child.position.z);
                }

                child.eulerAngles = Vector3.zero;
            }
        }

        BuildingLogic = Buildings[buildingIndex].GetComponent<BuildingMovement>();
        BuildingLogic.IsRight = sendIfRight;
    }

    void OnSpeedUp (Notification note)
    {
        // Subtracting raises the magnitude of the negative speeds; each target drops by its own
        // ratio of 1, so the 0.5, 0.75 and 1.5 ratios hold, e.g. full -10 and back -5 become -11
        // and -5.5.
        BuildingsActualSpeed -= SPEED_INCREMENT;
        BackHitSpeed -= 0.5f;
        SideHitSpeed -= 0.75f;
        TouchScreenSpeed -= 1.5f;
        backupFullSpeed -= SPEED_INCREMENT;
    }

    void OnTouchedScreenAccel (Notification note)
    {
        BoolNotification touchInfo = note as BoolNotification;

        // Pressing holds the boosted speed every frame; releasing starts the slow ease back to
        // full speed.
        if (touchInfo.varBool)
        {
            ChangeState(eDiferentSpeeds.kTouchedScreen);
        }
        else
        {
            ChangeState(eDiferentSpeeds.kReturnToNormal);
        }
    }

    void OnPlayerHitFromBack (Notification note)
    {
        restartTime = 0f;
        ChangeState(eDiferentSpeeds.kPlayerHitBack);
    }

    void OnPlayerHitFromSide (Notification note)
    {
        // Ignored while the touch boost is active; otherwise the speed drops at once to
        // SideHitSpeed and then eases back to full.
        if (SpeedState != eDiferentSpeeds.kTouchedScreen)
        {
            restartTime = 0f;
            BuildingsActualSpeed = SideHitSpeed;
            ChangeState(eDiferentSpeeds.kReturnToNormal);
        }
    }

    void OnPlayerDestroyed (Notification note)
    {
        restartTime = 0f;
        // Without stopWhenPlayerDie the state and speed stay as they are.
        if (stopWhenPlayerDie)
        {
            ChangeState(eDiferentSpeeds.kPlayerDestroyed);
        }
    }

    void OnPressedPlayAgain (Notification note)
    {
        restartTime = 0f;
        // Resumes only when death had stopped the modules; the return ease brings the speed back
        // to full.
        if (stopWhenPlayerDie)
        {
            ChangeState(eDiferentSpeeds.kReturnToNormal);
        }
    }

    void ChangeState (eDiferentSpeeds _state)
    {
        SpeedState = _state;
    }

    public GameObject GetLastBuilding ()
    {
        // Scans only the first buildingsQuantity slots and returns the one with the greatest z; on
        // equal z the lower index is kept.
        GameObject lastBuilding = Buildings[0];

        for (int i = 1; i < buildingsQuantity; i++)
        {
            if (Buildings[i].transform.position.z > lastBuilding.transform.position.z)
            {
                lastBuilding = Buildings[i];
            }
        }

        return lastBuilding;
    }

    enum eDiferentSpeeds
    {
        kPlayerHitBack = 0,
        kTouchedScreen = 1,
        kReturnToNormal = 2,
        kPlayerDestroyed = 3,
        kNoState = 4,
    }
}
