/*
 * Keeps the player's scores, settings, purchase and service flags, cross-promotion data and
 * per-screen flags in one lazily created shared object. The first read of Instance or GetInstance
 * builds it and runs Load. For each of sixteen PlayerPrefs keys, Load either copies the stored
 * value into its field or, when the key is missing, writes the field's default so the key exists
 * from then on. Save writes the same sixteen keys back and flushes them with PlayerPrefs.Save.
 * Fields outside Load and Save, such as the tutorial, fade, ad, car, badge and next-scene values,
 * live only in memory for the current run, while per-index unlocks bypass the fields and use their
 * own PlayerPrefs keys directly.
 */
using UnityEngine;

public class SingletonPlayerPref {

	private int ScoreUser;
	private int HighScoreUser;
    /// <summary>
    /// Persisted under the key "UnlockAllPurchaseDone"; it is 0 until Load finds a stored value or
    /// a caller sets it.
    /// </summary>
    private int UnlockAllPurchaseDone;
    private int NoAdsPurchaseDone;
    /// <summary>
    /// Persisted under the key "GooglePlayConnectedToService", not under its own name; Load and
    /// Save both use that key.
    /// </summary>
    private int GooglePlayConnected;
    private int AchievementsUnlocked;
    /// <summary>
    /// Persisted under "PlayerConnectionAttemps"; the key string must stay identical in Load and
    /// Save or a saved count is never read back.
    /// </summary>
    private int connectionAttemps;
    private bool TutorialShowed;
    private bool PlayerInBuyingProcess;
    private bool PerformFadeIn;
    private bool ShouldShowAndAd;
    private bool VideoShown;
    private string NextScene = string.Empty;
    private int CarSelectedIndex;
    private int BadgeCount;
    private bool LoginFromLeaderboard;
    /// <summary>
    /// PlayerPrefs offers only int, float and string setters, so this long is written as decimal
    /// text and read back with long.Parse.
    /// </summary>
    private long LastTimeCrossPromotion;
    private float LastCheckTimeCrossPromotion;
    /// <summary>
    /// The six icon strings start empty rather than null, so on a first Load an empty string is
    /// what gets written for each missing key.
    /// </summary>
    private string IconTopUrl = string.Empty;
    private string IconMidUrl = string.Empty;
    private string IconBotUrl = string.Empty;
    private string IconTopName = string.Empty;
    private string IconMidName = string.Empty;
    private string IconBotName = string.Empty;

    public const int SoundOn = 1;
	public const int SoundOff = 0;
	/// <summary>
	/// Starts at SoundOn, so a first Load with no "SoundOptionUser" key stores 1.
	/// </summary>
	private int SoundOptionUser = 1;

	/// <summary>
	/// Private, so the only way to get an object is through Instance or GetInstance, which share
	/// the one static field.
	/// </summary>
	private SingletonPlayerPref() { 
	}

    private static SingletonPlayerPref instance = null;

    /// <summary>
    /// Instance and GetInstance run the same null check, and either one may create the object;
    /// whichever is read first also triggers the single Load.
    /// </summary>
    public static SingletonPlayerPref Instance {
        get {
            if (instance == null) {
                instance = new SingletonPlayerPref();
                // Load runs here once per object; a later direct call to Load replaces any
                // in-memory values that were never saved with the stored ones.
                instance.Load();
            }
            return instance;
        }
    }

    public static SingletonPlayerPref GetInstance() {
        if(instance == null) {
            instance = new SingletonPlayerPref();
            instance.Load();
        }

        return instance;
    }

	/// <summary>
	/// Example on a fresh install: HasKey("HighScoreUser") is false, so SetInt("HighScoreUser", 0)
	/// runs and the field keeps 0; on the next launch the key exists and its stored value is read
	/// instead. PlayerPrefs.Save is not called here; the written defaults are flushed by the next
	/// Save call.
	/// </summary>
	public void Load() {
		if (UnityEngine.PlayerPrefs.HasKey ("ScoreUser"))
            ActualScore = UnityEngine.PlayerPrefs.GetInt("ScoreUser");
		else
            UnityEngine.PlayerPrefs.SetInt("ScoreUser", ActualScore);

        if (UnityEngine.PlayerPrefs.HasKey ("HighScoreUser"))
            HighScore = UnityEngine.PlayerPrefs.GetInt("HighScoreUser");
		else
            UnityEngine.PlayerPrefs.SetInt("HighScoreUser", HighScore);

		if (UnityEngine.PlayerPrefs.HasKey ("SoundOptionUser"))
            SoundOption = UnityEngine.PlayerPrefs.GetInt("SoundOptionUser");
		else
            UnityEngine.PlayerPrefs.SetInt("SoundOptionUser", SoundOption);

        if(UnityEngine.PlayerPrefs.HasKey("UnlockAllPurchaseDone"))
            UnlockAllPurchased = UnityEngine.PlayerPrefs.GetInt("UnlockAllPurchaseDone");
        else
            UnityEngine.PlayerPrefs.SetInt("UnlockAllPurchaseDone", UnlockAllPurchased);

        if(UnityEngine.PlayerPrefs.HasKey("NoAdsPurchaseDone"))
            NoAdsPurchased = UnityEngine.PlayerPrefs.GetInt("NoAdsPurchaseDone");
        else
            UnityEngine.PlayerPrefs.SetInt("NoAdsPurchaseDone", NoAdsPurchased);

        if (UnityEngine.PlayerPrefs.HasKey ("PlayerConnectionAttemps"))
            PlayerConnectionAttemps = UnityEngine.PlayerPrefs.GetInt("PlayerConnectionAttemps");
        else
            UnityEngine.PlayerPrefs.SetInt("PlayerConnectionAttemps", PlayerConnectionAttemps);

        if (UnityEngine.PlayerPrefs.HasKey ("GooglePlayConnectedToService"))
            PlayerConnected = UnityEngine.PlayerPrefs.GetInt("GooglePlayConnectedToService");
        else
            UnityEngine.PlayerPrefs.SetInt("GooglePlayConnectedToService", PlayerConnected);

        if (UnityEngine.PlayerPrefs.HasKey ("Achievements"))
            PlayerAchievements = UnityEngine.PlayerPrefs.GetInt("Achievements");
        else
            UnityEngine.PlayerPrefs.SetInt("Achievements", PlayerAchievements);

        // The stored string is parsed back to a long; it was written in the same decimal form by
        // Save or by the else branch below.
        if(UnityEngine.PlayerPrefs.HasKey ("LastTimeCrossPromotion"))
            LastTimeCrossPromotion = long.Parse(UnityEngine.PlayerPrefs.GetString("LastTimeCrossPromotion"));
        else
            UnityEngine.PlayerPrefs.SetString ("LastTimeCrossPromotion", string.Empty + LastTimeCrossPromotion);

        if (UnityEngine.PlayerPrefs.HasKey ("LastCheckTimeCrossPromotion"))
            LastCheckTimeCrossPromotion = UnityEngine.PlayerPrefs.GetFloat("LastCheckTimeCrossPromotion");
        else
            UnityEngine.PlayerPrefs.SetFloat("LastCheckTimeCrossPromotion", LastCheckTimeCrossPromotion);

        if (UnityEngine.PlayerPrefs.HasKey ("IconTopUrl"))
            IconTopUrl = UnityEngine.PlayerPrefs.GetString("IconTopUrl");
        else
            UnityEngine.PlayerPrefs.SetString("IconTopUrl", IconTopUrl);

        if (UnityEngine.PlayerPrefs.HasKey ("IconMidUrl"))
            IconMidUrl = UnityEngine.PlayerPrefs.GetString("IconMidUrl");
        else
            UnityEngine.PlayerPrefs.SetString("IconMidUrl", IconMidUrl);

        if (UnityEngine.PlayerPrefs.HasKey ("IconBotUrl"))
            IconBotUrl = UnityEngine.PlayerPrefs.GetString("IconBotUrl");
        else
            UnityEngine.PlayerPrefs.SetString("IconBotUrl", IconBotUrl);

        if (UnityEngine.PlayerPrefs.HasKey ("IconTopName"))
            IconTopName = UnityEngine.PlayerPrefs.GetString("IconTopName");
        else
            UnityEngine.PlayerPrefs.SetString("IconTopName", IconTopName);

        if (UnityEngine.PlayerPrefs.HasKey ("IconMidName"))
            IconMidName = UnityEngine.PlayerPrefs.GetString("IconMidName");
        else
            UnityEngine.PlayerPrefs.SetString("IconMidName", IconMidName);

        if (UnityEngine.PlayerPrefs.HasKey ("IconBotName"))
            IconBotName = UnityEngine.PlayerPrefs.GetString("IconBotName");
        else
            UnityEngine.PlayerPrefs.SetString("IconBotName", IconBotName);
    }

	/// <summary>
	/// Writes the same sixteen keys Load reads; the order differs from Load, which has no effect
	/// because each key is written on its own.
	/// </summary>
	public void Save() {
		UnityEngine.PlayerPrefs.SetInt ("ScoreUser", ActualScore);
		UnityEngine.PlayerPrefs.SetInt ("HighScoreUser", HighScore);
		UnityEngine.PlayerPrefs.SetInt ("SoundOptionUser", SoundOption);
        UnityEngine.PlayerPrefs.SetInt("UnlockAllPurchaseDone", UnlockAllPurchased);
        UnityEngine.PlayerPrefs.SetInt("NoAdsPurchaseDone", NoAdsPurchased);
        UnityEngine.PlayerPrefs.SetInt("GooglePlayConnectedToService", PlayerConnected);
        UnityEngine.PlayerPrefs.SetInt("Achievements", PlayerAchievements);
        UnityEngine.PlayerPrefs.SetInt("PlayerConnectionAttemps", PlayerConnectionAttemps);
        // Concatenating with string.Empty turns the long into its decimal text, e.g. 1234 becomes
        // "1234".
        UnityEngine.PlayerPrefs.SetString("LastTimeCrossPromotion", string.Empty + LastTimeCrossPromotion);
        UnityEngine.PlayerPrefs.SetFloat("LastCheckTimeCrossPromotion", LastCheckTimeCrossPromotion);
        UnityEngine.PlayerPrefs.SetString("IconTopUrl", IconTopUrl);
        UnityEngine.PlayerPrefs.SetString("IconMidUrl", IconMidUrl);
        UnityEngine.PlayerPrefs.SetString("IconBotUrl", IconBotUrl);
        UnityEngine.PlayerPrefs.SetString("IconTopName", IconTopName);
        UnityEngine.PlayerPrefs.SetString("IconMidName", IconMidName);
        UnityEngine.PlayerPrefs.SetString("IconBotName", IconBotName);
        // Commits every pending PlayerPrefs change to storage, including "Player_" keys set by
        // UnlockPlayer.
        UnityEngine.PlayerPrefs.Save();
	}

	public int ActualScore{ 
		get{ return ScoreUser;}
		set{ ScoreUser = value;}
	}

	public int HighScore{ 
		get{ return HighScoreUser;}
		set{ HighScoreUser = value;}
	}

	public int SoundOption{ 
		get{ return SoundOptionUser;}
		set{ SoundOptionUser = value;}
	}

    /// <summary>
    /// Like PlayerBuying, ShouldFadeIn, ShowAdRequested, VideoRewardShown, PlayerCar, Badge,
    /// NextSceneToLoad and ShouldShowLeaderboard, this value is not in Load or Save and starts at
    /// its default each run.
    /// </summary>
    public bool TutorialShowedToPlayer {
        get { return TutorialShowed; }
        set { TutorialShowed = value; }
    }

	public bool PlayerBuying{ 
		get{ return PlayerInBuyingProcess;}
		set{ PlayerInBuyingProcess = value;}
	}

	public bool ShouldFadeIn{ 
		get{ return PerformFadeIn;}
		set{ PerformFadeIn = value;}
	}

	public bool ShowAdRequested{ 
		get{ return ShouldShowAndAd;}
		set{ ShouldShowAndAd = value;}
	}

	public bool VideoRewardShown{ 
		get{ return VideoShown;}
		set{ VideoShown = value;}
	}

	public int PlayerCar{ 
		get{ return CarSelectedIndex;}
		set{ CarSelectedIndex = value;}
	}

	public int Badge{ 
		get{ return BadgeCount;}
		set{ BadgeCount = value;}
	}

	public string NextSceneToLoad{ 
		get{ return NextScene;}
		set{ NextScene = value;}
	}

    public int UnlockAllPurchased {
        get { return UnlockAllPurchaseDone; }
        set { UnlockAllPurchaseDone = value; }
    }

    public int NoAdsPurchased {
        get { return NoAdsPurchaseDone; }
        set { NoAdsPurchaseDone = value; }
    }

    public bool ShouldShowLeaderboard {
        get { return LoginFromLeaderboard; }
        set { LoginFromLeaderboard = value; }
    }

    public int PlayerConnectionAttemps {
        get { return connectionAttemps; }
        set { connectionAttemps = value; }
    }

    public int PlayerConnected {
        get { return GooglePlayConnected; }
        set { GooglePlayConnected = value; }
    }

    public int PlayerAchievements {
        get { return AchievementsUnlocked; }
        set { AchievementsUnlocked = value; }
    }

    public long TimeCrossPromotion {
        get { return LastTimeCrossPromotion; }
        set { LastTimeCrossPromotion = value; }
    }

    public float CheckTimeCrossPromotion {
        get { return LastCheckTimeCrossPromotion; }
        set { LastCheckTimeCrossPromotion = value; }
    }

    public string UrlIconTopCrossPromotion {
        get { return IconTopUrl; }
        set { IconTopUrl = value; }
    }

    public string UrlIconMidCrossPromotion {
        get { return IconMidUrl; }
        set { IconMidUrl = value; }
    }

    public string UrlIconBotCrossPromotion {
        get { return IconBotUrl; }
        set { IconBotUrl = value; }
    }

    public string NameIconTopCrossPromotion {
        get { return IconTopName; }
        set { IconTopName = value; }
    }

    public string NameIconMidCrossPromotion {
        get { return IconMidName; }
        set { IconMidName = value; }
    }

    public string NameIconBotCrossPromotion {
        get { return IconBotName; }
        set { IconBotName = value; }
    }

    /// <summary>
    /// Reads PlayerPrefs directly with default 0, so an index never unlocked returns false and any
    /// stored value above 0 counts; e.g. index 3 checks the key "Player_3".
    /// </summary>
    public bool IsPlayerUnlocked(int index) {
        return UnityEngine.PlayerPrefs.GetInt("Player_" + index, 0) > 0 ? true : false;
    }

    /// <summary>
    /// Writes 1 to "Player_" + index in PlayerPrefs only; nothing is cached in this object, and the
    /// value is committed by the next Save.
    /// </summary>
    public void UnlockPlayer(int index) {
        UnityEngine.PlayerPrefs.SetInt("Player_" + index, 1);
    }
}
