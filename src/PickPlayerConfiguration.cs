/*
 * Sets up the character selection screen from saved purchases. Each unlocked character gets its Go
 * button shown in place of its Lock button, and the unlock-all and no-ads store buttons are
 * disabled once bought. The same setup runs again on each OnBoughtItem notification, so a purchase
 * shows on screen right away.
 */
using UnityEngine;

public class PickPlayerConfiguration : MonoBehaviour {

	public GameObject ButtonUnlockAll, ButtonRestore, ButtonNoAds;

	public Transform[] GoButtonPositions = new Transform[4] ;
	public Transform[] LockButtonPositions = new Transform[4];
	public GameObject NGUIPanel;

	void Start () 
	{
		NotificationCenter.defaultCenter.addListener(OnBoughtItem, NotificationType.OnBoughtItem);
		ConfigureButtons();
	}
	
	void OnDestroy()
	{
		NotificationCenter.defaultCenter.removeListener(OnBoughtItem, NotificationType.OnBoughtItem);
	}

	void ConfigureButtons()
	{
		// Index i pairs GoButtonPositions with LockButtonPositions, so both arrays must list the
		// same characters in the same order; locked characters are left as they are.
		for (int i = 0; i < GoButtonPositions.Length; i++)
		{
			if (SingletonPlayerPref.Instance.IsPlayerUnlocked(i))
			{
				GoButtonPositions[i].gameObject.SetActive(true);
				LockButtonPositions[i].gameObject.SetActive(false);
			}
		}

		
		if (SingletonPlayerPref.Instance.UnlockAllPurchased > 0)
		{
			UIButton buttonUnlockAll = ButtonUnlockAll.GetComponent<UIButton>();
			buttonUnlockAll.isEnabled = false;
		}
		
		if (SingletonPlayerPref.Instance.NoAdsPurchased > 0)
		{
			UIButton buttonNoAds = ButtonNoAds.GetComponent<UIButton>();
			buttonNoAds.isEnabled = false;
		}
		
		UIPanel panel = NGUIPanel.GetComponent<UIPanel>();
		if (panel != null)
		{
			// Calls every Update method on the panel and its children, skipping objects that have
			// none.
			panel.BroadcastMessage("Update", SendMessageOptions.DontRequireReceiver);
		}

	}

	void DeactivateButtons()
	{
		ButtonUnlockAll.SetActive(false);
		ButtonRestore.SetActive(false);
		ButtonNoAds.SetActive(false);

		for (int i = 0; i < GoButtonPositions.Length; i++)
		{
			GoButtonPositions[i].gameObject.SetActive(true);
			LockButtonPositions[i].gameObject.SetActive(false);
		}
	}

	void OnBoughtItem(Notification note)
	{
		ConfigureButtons();
	}
}
