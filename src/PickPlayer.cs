/*
 * Handles a click on a character's Go or Lock button. An unlocked character is stored as the
 * chosen car, and the scene fades out toward the tutorial the first time or the game otherwise. A
 * locked one starts a store purchase instead.
 */
using UnityEngine;
using AlleTro;

public class PickPlayer : MonoBehaviour {

	public int PlayerSelected;
	public GameObject Panel;

	/// <summary>
	/// Static, so every PickPlayer shares a single SceneFade lookup.
	/// </summary>
	static SceneFade sceneFade = null;
	
	void Start()
	{
		if (sceneFade == null)
		{
			sceneFade = GameObject.Find("SceneFade").GetComponent<SceneFade>();
		}
	}


	void OnClick()
	{
		if(UICamera.currentTouch != null && UICamera.currentTouch.current != null)
		{
			string name = UICamera.currentTouch.current.name;
			if (name == "GoButton" || name == "LockButton")
			{
				if (SingletonPlayerPref.Instance.IsPlayerUnlocked(PlayerSelected))
				{
					SingletonPlayerPref.Instance.PlayerCar = PlayerSelected;

					if(SingletonPlayerPref.Instance.TutorialShowedToPlayer == false)
					{
						SingletonPlayerPref.Instance.NextSceneToLoad = "HowToPlay";
						SingletonPlayerPref.Instance.TutorialShowedToPlayer = true;
					}
					else
					{
						SingletonPlayerPref.Instance.NextSceneToLoad = "GamePlay";
					}
					AppEventHandler.DisableAllButtons(Panel); //Disable all player buttons, fixing bug.
					sceneFade.FadeOut();
				}
				else
				{
					SingletonPlayerPref.Instance.PlayerBuying = true;
					// PlayerBuying is set before the purchase call, and the product id is taken at
					// index PlayerSelected.
					Bridge.buyProduct(AppEventHandler.PlayersProductId[PlayerSelected]);
				}
			}
		}
	}
}
