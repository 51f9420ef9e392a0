/*
 * At start, removes shadows from the Light on this object unless androidShadows is set. If the
 * object has no Light, it logs a warning and changes nothing.
 */
using UnityEngine;

public class ShadowsDeactivatorByDevice : MonoBehaviour
{
	/// <summary>
	/// False by default, in which case Start sets the light's shadows to LightShadows.None.
	/// </summary>
	public bool androidShadows;

	Light myLight;

	[Header("Global Deactivation")]
	public bool iPadShadows = true;
	public bool iPhoneShadows = true;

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
		myLight = gameObject.GetComponent<Light>();

		// A missing Unity component tests as false, so an object without a Light stops here after
		// the warning.
		if (!myLight) 
		{
			Debug.LogWarning("Put this script on a light!");
			return;
		}

		if (!androidShadows) {
			this.GetComponent<Light> ().shadows = LightShadows.None;
		}
	}
}
