using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEditor;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static SingletonPlayerPref Prefs { get { return SingletonPlayerPref.Instance; } }

	static GameObject[] All(string name) { return Engine.Objects.Where(o => o.name == name).ToArray(); }

	static void TapNow(GameObject go) { UICamera.Tap(go); Engine.Frame(); }

	static bool[] Shown(string name) { return All(name).Select(o => o.activeSelf).ToArray(); }

	static bool Enabled(string name) { return Find(name).GetComponent<UIButton>().isEnabled; }

	/// <summary>
	/// Dropping the cached singleton and reloading PlayerPrefs acts as an app restart, so only
	/// values that reached PlayerPrefs survive.
	/// </summary>
	static void Restart()
	{
		SetStatic(typeof(SingletonPlayerPref), "instance", null);
		PlayerPrefs.Load();
	}

	[Fact]
	public void GoOnUnlockedCarFadesOutToTutorialFirstThenToTheRace()
	{
		Prefs.UnlockAllPurchased = 1;
		Prefs.UnlockPlayer(2);
		Load("MainMenu");
		// With car 2 unlocked, cars 0 and 2 show Go and cars 1 and 3 show Lock; indices follow the
		// Engine.Objects order.
		Assert.Equal(new[] { true, false, true, false }, Shown("GoButton"));
		Assert.Equal(new[] { false, true, false, true }, Shown("LockButton"));
		Assert.False(Enabled("UnlockAllButton"));
		Assert.True(Enabled("NoAdsButton"));
		TapNow(All("GoButton")[2]);
		Assert.Equal(2, Prefs.PlayerCar);
		Assert.True(Prefs.TutorialShowedToPlayer);
		// Every Go, Lock and NoAds button must stay disabled while the fade runs.
		Assert.All(All("GoButton").Concat(All("LockButton")).Append(Find("NoAdsButton")), b => Assert.False(b.GetComponent<UIButton>().isEnabled));
		Engine.Run(0.25f);
		Assert.Equal("MainMenu", Engine.SceneName);
		// An alpha between 0.4 and 0.6 after 0.25 s means the fade is about half done and the
		// scene has not switched yet.
		Assert.InRange(Find("SceneFade").GetComponent<UIWidget>().alpha, 0.4f, 0.6f);
		Engine.Run(1);
		Assert.Equal("HowToPlay", Engine.SceneName);
		Assert.True(Prefs.ShouldFadeIn);
		Load("MainMenu");
		// The tutorial is already marked as shown, so this Go leads straight to GamePlay.
		TapNow(All("GoButton")[0]);
		Engine.Run(1);
		Assert.Equal("GamePlay", Engine.SceneName);
		Assert.Equal(0, Prefs.PlayerCar);
	}

	[Fact]
	public void LockedCarIsBoughtOnlyWhenTheStorePays()
	{
		int bought = 0;
		bool buying = false;
		// Captures PlayerBuying at the moment the store reports, to show the flag is set during
		// the purchase and cleared afterwards.
		Action<string, bool> spy = (id, paid) => buying = Prefs.PlayerBuying;
		AlleTro.Bridge.OnProductPurchased += spy;
		try
		{
			Prefs.NoAdsPurchased = 1;
			Load("MainMenu");
			Assert.True(Enabled("UnlockAllButton"));
			Assert.False(Enabled("NoAdsButton"));
			NotificationCenter.defaultCenter.addListener(n => bought++, NotificationType.OnBoughtItem);
			// The store does not pay on this tap, so no OnBoughtItem is posted and car 1 stays
			// locked.
			Assert.Contains("[Store] buy car_1: not paid", Printed(() => TapNow(All("LockButton")[1])));
			Assert.True(buying);
			Assert.False(Prefs.PlayerBuying);
			Assert.Equal(0, bought);
			Assert.Equal(new[] { true, false, false, false }, Shown("GoButton"));
			AlleTro.Bridge.StorePays = true;
			TapNow(All("LockButton")[1]);
		}
		finally { AlleTro.Bridge.OnProductPurchased -= spy; }
		Assert.False(Prefs.PlayerBuying);
		Assert.Equal(1, bought);
		Assert.Equal(new[] { true, true, false, false }, Shown("GoButton"));
		Assert.Equal(new[] { false, false, true, true }, Shown("LockButton"));
		Assert.Equal("MainMenu", Engine.SceneName);
		// No Save call precedes this, so the unlock must already be in PlayerPrefs.
		Restart();
		Assert.True(Prefs.IsPlayerUnlocked(1));
	}

	[Fact]
	public void AnyTapOnHowToPlayClicksAndLoadsGamePlayWithoutFadeIn()
	{
		Prefs.ShouldFadeIn = true;
		Load("HowToPlay");
		AudioSource click = Find("HowToPlay").GetComponent<AudioSource>();
		Tap("Instructions");
		Assert.True(click.isPlaying);
		Assert.False(Prefs.ShouldFadeIn);
		Assert.Equal("GamePlay", Engine.SceneName);
		// The tap handler has to unhook itself, or later scenes would still react to taps.
		Assert.Null(UICamera.onClick);
	}

	static string Clicks()
	{
		return Printed(() => { foreach (string b in new[] { "FacebookButton", "TwitterButton", "GoogleButton" }) Tap(b); });
	}

	[Fact]
	public void SocialButtonsOpenTheAccountsAppWhenInstalledElseItsPageCheckingOncePerRun()
	{
		AlleTro.Bridge.InstalledPackages.Add("com.facebook.katana");
		Load("MainMenu");
		// Line endings are normalised so the expected text holds on any platform.
		Assert.Equal("OpenURL: fb://facewebmodal/f?href=https://www.facebook.com/StudioAlpha\nOpenURL: https://twitter.com/studioalpha\nOpenURL: https://plus.google.com/+StudioAlpha/posts\n", Clicks().Replace("\r", ""));
		AlleTro.Bridge.InstalledPackages.Clear();
		AlleTro.Bridge.InstalledPackages.Add("com.twitter.android");
		// The account is static and only changes the page names, so it is restored in finally.
		AppEventHandler.account = AppEventHandler.Account.JalviTra;
		try
		{
			Load("MainMenu");
			Assert.Equal("OpenURL: fb://facewebmodal/f?href=https://www.facebook.com/StudioDelta\nOpenURL: https://twitter.com/studiodelta\nOpenURL: https://plus.google.com/100000000000000000004/posts\n", Clicks().Replace("\r", ""));
		}
		finally { AppEventHandler.account = AppEventHandler.Account.Alletro; }
	}

	[Fact]
	public void PlayerSettingsLoadStoredValuesWriteDefaultsAndOnlySavedOnesSurviveARestart()
	{
		PlayerPrefs.SetInt("HighScoreUser", 420);
		PlayerPrefs.SetString("LastTimeCrossPromotion", "1234567890123");
		Assert.Equal(420, Prefs.HighScore);
		Assert.Equal(1234567890123L, Prefs.TimeCrossPromotion);
		// Reading an absent key writes its default, so -1 never comes back.
		Assert.Equal(SingletonPlayerPref.SoundOn, PlayerPrefs.GetInt("SoundOptionUser", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("NoAdsPurchaseDone", -1));
		Assert.Equal("", PlayerPrefs.GetString("IconBotName", null));
		Prefs.ActualScore = 77;
		Prefs.NoAdsPurchased = 1;
		Prefs.CheckTimeCrossPromotion = 2.5f;
		Prefs.UrlIconTopCrossPromotion = "http://a b";
		Prefs.TutorialShowedToPlayer = true;
		Prefs.UnlockPlayer(3);
		Prefs.Save();
		Restart();
		Assert.Equal(77, Prefs.ActualScore);
		Assert.Equal(420, Prefs.HighScore);
		Assert.Equal(1, Prefs.NoAdsPurchased);
		Assert.Equal(2.5f, Prefs.CheckTimeCrossPromotion);
		Assert.Equal("http://a b", Prefs.UrlIconTopCrossPromotion);
		Assert.True(Prefs.IsPlayerUnlocked(3));
		Assert.False(Prefs.IsPlayerUnlocked(2));
		// TutorialShowedToPlayer does not survive a restart even after Save.
		Assert.False(Prefs.TutorialShowedToPlayer);
	}

	[Fact]
	public void MenuPicksBackgroundByAspectAndKeepsItsMusicAcrossScenes()
	{
		// 960 high at the default width gives the iPhone background, and 768 by 1024 gives the
		// iPad one.
		Screen.height = 960;
		Load("MainMenu");
		Assert.Equal("iPhoneBackground", Find("Background").GetComponent<UITexture>().mainTexture.name);
		MusicManager music = Find("Music").GetComponent<MusicManager>();
		Screen.width = 768;
		Screen.height = 1024;
		Load("MainMenu");
		Assert.Equal("iPadBackground", Find("Background").GetComponent<UITexture>().mainTexture.name);
		Load("HowToPlay");
		Assert.True(music && music.gameObject.activeInHierarchy);
		Assert.True(music.IsMusicPlaying());
		music.PauseMusic();
		Assert.False(music.IsMusicPlaying());
		music.PlayMusic();
		Assert.True(music.IsMusicPlaying());
		music.StopMusic();
		Assert.False(music.IsMusicPlaying());
	}

	/// <summary>
	/// Samples once per frame at 60 frames per second and appends a clip name whenever it changes;
	/// a gap with no clip adds a lone space.
	/// </summary>
	static string Clips(Animation animation, float seconds)
	{
		string seen = "", now = null;
		for (int i = 0; i < seconds * 60; i++, Engine.Frame())
		{
			string clip = new[] { "Idle", "Honk", "Bounce", "Spin" }.FirstOrDefault(animation.IsPlaying);
			if (clip != now) seen += (now = clip) + " ";
		}
		return seen;
	}

	[Fact]
	public void ShowcaseCarPlaysClipsInTurnOrAtRandomAndDeviceFlagsApply()
	{
		Load("MainMenu");
		Animation showcase = Find("ShowcaseCar").GetComponent<Animation>();
		Assert.Matches("^Idle Honk Bounce Spin Idle Honk ", Clips(showcase, 8));
		Assert.False(All("Birds")[0].activeSelf);
		Assert.Equal(LightShadows.None, Find("Sun").GetComponent<Light>().shadows);
		GameObject car = null, lamp = null;
		string printed = Printed(() =>
		{
			Build(() =>
			{
				car = (GameObject)UnityEngine.Object.Instantiate(Find("ShowcaseCar"));
				car.GetComponent<PlayerExhibitionControls>().randomAnims = true;
				new GameObject("Lamp").AddComponent<ShadowsDeactivatorByDevice>();
				lamp = new GameObject("Flagged");
				lamp.AddComponent<Light>();
				lamp.AddComponent<ShadowsDeactivatorByDevice>().androidShadows = true;
				lamp.AddComponent<ObjectActivationByDevice>().androidActivation = true;
			});
			Engine.Frame();
		});
		// A ShadowsDeactivatorByDevice without a Light only logs this warning.
		Assert.Contains("[Warning] Put this script on a light!", printed);
		Assert.True(lamp.activeSelf);
		Assert.Equal(LightShadows.Soft, lamp.GetComponent<Light>().shadows);
		Assert.DoesNotMatch("^Idle Honk Bounce", Clips(car.GetComponent<Animation>(), 4));
	}

	[Fact]
	public void NativeDialogGivesYesAsTrueNoAsFalseAndMessageCompletesOnOk()
	{
		bool? answer = null;
		AlleTro.Dialog.Create("Quit", "Sure?", "Yes", "No").OnComplete = a => answer = a;
		AndroidDialog.Current.Press(AndroidDialogResult.YES);
		Assert.True(answer);
		AlleTro.Dialog.Create("Quit", "Sure?", "Yes", "No").OnComplete = a => answer = a;
		AndroidDialog.Current.Press(AndroidDialogResult.NO);
		Assert.False(answer);
		bool done = false;
		AlleTro.Message.Create("Video", "None").OnComplete = () => done = true;
		AndroidMessage.Current.Press();
		Assert.True(done);
	}

	[Fact]
	public void SaveSnapshotCopiesAssetsAndSettingsIntoADatedFolderOnlyWhenTheLocationExists()
	{
		// The menu path is read from the attribute, so the test follows a rename.
		string item = typeof(EditorSnapshotSaver).GetMethod("SaveSnapshot").GetCustomAttribute<MenuItem>().menuItem;
		string old = Directory.GetCurrentDirectory();
		Directory.CreateDirectory(Path.Combine(Application.dataPath, "Art"));
		File.WriteAllText(Path.Combine(Application.dataPath, "Art", "car.txt"), "car");
		Directory.CreateDirectory(Path.Combine(Folder, "ProjectSettings"));
		File.WriteAllText(Path.Combine(Folder, "ProjectSettings", "tags.txt"), "tags");
		Directory.SetCurrentDirectory(Folder);
		try
		{
			// The item still runs, but with no S: drive it logs an error and creates nothing.
			Assert.Contains("[Error] ", Printed(() => Assert.True(EditorApplication.ExecuteMenuItem(item))));
			Assert.False(Directory.Exists("S:"));
			Directory.CreateDirectory("S:/Snapshots");
			Assert.DoesNotContain("[Error] ", Printed(() => EditorApplication.ExecuteMenuItem(item)));
			string dated = Directory.GetDirectories("S:/Snapshots").Single();
			// The folder name is the date as yyyy-MM-dd, then a space.
			Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd "), Path.GetFileName(dated));
			Assert.Equal("car", File.ReadAllText(dated + "/Assets/Art/car.txt"));
			Assert.Equal("tags", File.ReadAllText(dated + "/ProjectSettings/tags.txt"));
		}
		finally { Directory.SetCurrentDirectory(old); }
	}
}
