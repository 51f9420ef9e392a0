using UnityEngine;

/// <summary>
/// Decides at start whether the object stays active: Start switches it on, then off again unless
/// androidActivation is set.
/// </summary>
public class ObjectActivationByDevice : MonoBehaviour
{
	/// <summary>
	/// False by default, in which case Start deactivates the object.
	/// </summary>
	[Header("Android")]
	public bool androidActivation;

	[Header("iPad Specific")]
	public bool iPad1Gen = true;
	public bool iPad2Gen = true;
	public bool iPad3Gen = true;
	public bool iPad4Gen = true;
	public bool iPad5Gen = true;
	public bool iPadMini1Gen = true;
	public bool iPadMini2Gen = true;
	public bool iPadMini3Gen = true;
	public bool iPadAir2 = true;

	[Header("iPhone Specific")]
	public bool iPhone4 = true;
	public bool iPhone4S = true;
	public bool iPhone5 = true;
	public bool iPhone5C = true;
	public bool iPhone5S = true;
	public bool iPhone6 = true;
	public bool iPhone6Plus = true;
	
	void Start () 
	{
		gameObject.SetActive( true );

		// Deactivating stops this object's Update calls and hides it and its children until
		// something reactivates it.
		if (!androidActivation) {
			gameObject.SetActive( false );
		}
	}
}
