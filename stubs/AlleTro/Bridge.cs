// Stand-in for the native bridge to the phone's services (ads, store, achievements, installed apps,
// browser). No ad is available, no app is installed and the store answers every purchase unpaid;
// only a test's own call may change that.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AlleTro
{
	public static class Bridge
	{
		static readonly HashSet<string> listened = new HashSet<string>();

		/// <summary>The packages installed on the phone: none, unless a test names one.</summary>
		public static readonly HashSet<string> InstalledPackages = new HashSet<string>();
		/// <summary>Whether the store takes payment: never, unless a test sets it.</summary>
		public static bool StorePays;

		public static event Action<string, bool> OnPackageInstalled;
		public static event Action<string, bool> OnProductPurchased;

		public static void addEventListener(string eventName) { listened.Add(eventName); }
		public static void removeEventListener(string eventName) { listened.Remove(eventName); }

		public static void openUrl(string url) { Application.OpenURL(url); }

		public static void CheckIsPackageInstalled(string packageName)
		{
			if (listened.Contains("PACKAGE_INSTALLED") && OnPackageInstalled != null)
				OnPackageInstalled(packageName, InstalledPackages.Contains(packageName));
		}

		public static void buyProduct(string productId)
		{
			Console.WriteLine("[Store] buy " + productId + ": " + (StorePays ? "paid" : "not paid"));
			if (listened.Contains("PRODUCT_PURCHASED") && OnProductPurchased != null)
				OnProductPurchased(productId, StorePays);
		}

		public static bool isAvailableHZIncentivizedAd(string tag) { return false; }
		public static void showHZIncentivizedAd(string tag) { Console.WriteLine("[Ads] no video ad for " + tag); }
		public static void showHZInterstitialAd(string tag) { Console.WriteLine("[Ads] interstitial asked for " + tag); }
		public static void UnlockAchievement(string id) { Console.WriteLine("[Achievements] unlock " + id); }
	}
}
