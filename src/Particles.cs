using UnityEngine;

public class Particles : MonoBehaviour {

	private float dissapearCounter;
	// Use this for initialization
	void Start () {
		dissapearCounter = 0;
	}
	
	// Update is called once per frame
	void Update () {
		dissapearCounter += Time.deltaTime;
		// Hides itself after one second. The pool zeroes the counter on reuse so the timing starts
		// over.
		if (dissapearCounter > 1.0f)
		{
			gameObject.SetActive(false);
		}
	}

	public float DissapearCounter
	{
		get{return dissapearCounter;}
		set{dissapearCounter = value;}
	}
}
