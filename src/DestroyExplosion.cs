/*
 * Removes its game object the configured number of seconds after starting.
 */
using UnityEngine;
 
public class DestroyExplosion : MonoBehaviour 
{
	
	public float time = 5.0f;

	void Start () 
	{
		Destroy (this.gameObject, time);
	}
}
