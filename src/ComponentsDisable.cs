/*
 * Turns off each script in the inspector-assigned array when DisableScripts is called, skipping
 * null entries.
 */
using UnityEngine;

public class ComponentsDisable : MonoBehaviour {

	public MonoBehaviour[] scripts;

	public void DisableScripts()
	{
		for (int i = 0 ; i < scripts.Length ; ++i)
		{
			if (scripts [i] != null) {
				scripts [i].enabled = false;
			}
		}
	}
}
