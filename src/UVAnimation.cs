/*
 * Scrolls a named texture on one of the renderer's materials by advancing its UV offset at xSpeed
 * and ySpeed per second.
 */
using UnityEngine;

public class UVAnimation : MonoBehaviour
{
	public float xSpeed;
	public float ySpeed;
	public int materialIndex; 
	public string textureName = "_MainTex";
	
	Vector2 uvOffset = Vector2.zero;
	
	void Update()
	{
		uvOffset.x += xSpeed * Time.deltaTime;
		uvOffset.y += ySpeed * Time.deltaTime;
		// The offset keeps accumulating while the renderer is disabled, so the texture jumps ahead
		// when the renderer is shown again.
		if( GetComponent<Renderer> ().enabled )
		{
			GetComponent<Renderer>().materials[materialIndex].SetTextureOffset( textureName, uvOffset );
		}
	}
}
