using UnityEngine;

/// <summary>
/// Game-wide settings (account, store and achievement ids) and, in the MainMenu scene, the handler
/// for car purchases.
/// </summary>
public class AppEventHandler : MonoBehaviour {

	public enum Account {
		Alletro,
		Wellanor,
		Dradarel,
		JalviTra
	}

	public static Account account = Account.Alletro;

	/// <summary>
	/// Title of the notices shown to the player.
	/// </summary>
	public static string gameName = "Road Rally Run";

	/// <summary>
	/// Ascending scores; Achievements[i] is unlocked on reaching AchievementPoints[i].
	/// </summary>
	public static int[] AchievementPoints = { 500, 1000, 2500, 5000 };
	public static string[] Achievements = { "achievement_500", "achievement_1000", "achievement_2500", "achievement_5000" };

	/// <summary>
	/// Store product id of each car, indexed by car.
	/// </summary>
	public static string[] PlayersProductId = { "car_0", "car_1", "car_2", "car_3" };

	private Notification boughtItemMessage;

	void Awake () {
		// The first car is free.
		SingletonPlayerPref.Instance.UnlockPlayer(0);
		boughtItemMessage = new Notification(NotificationType.OnBoughtItem);
	}

	void Start () {
		AlleTro.Bridge.addEventListener("PRODUCT_PURCHASED");
		AlleTro.Bridge.OnProductPurchased += OnProductPurchased;
	}

	void OnDestroy () {
		AlleTro.Bridge.OnProductPurchased -= OnProductPurchased;
		AlleTro.Bridge.removeEventListener("PRODUCT_PURCHASED");
	}

	/// <summary>
	/// Results for products other than the cars are ignored.
	/// </summary>
	private void OnProductPurchased (string productId, bool paid) {
		for (int i = 0; i < PlayersProductId.Length; i++) {
			if (PlayersProductId[i] == productId) {
				SingletonPlayerPref.Instance.PlayerBuying = false;
				if (paid) {
					SingletonPlayerPref.Instance.UnlockPlayer(i);
					SingletonPlayerPref.Instance.Save();
					NotificationCenter.defaultCenter.postNotification(boughtItemMessage);
				}
				return;
			}
		}
	}

	public static bool IsPlayerGameCenterAuthenticated () {
		return SingletonPlayerPref.Instance.PlayerConnected == 1;
	}

	/// <summary>
	/// Disables every button under the panel, inactive ones included.
	/// </summary>
	public static void DisableAllButtons (GameObject panel) {
		foreach (UIButton button in panel.GetComponentsInChildren<UIButton>(true)) {
			button.isEnabled = false;
		}
	}
}
