/*
 * Wraps this object's AudioSource in play, pause, stop and is-playing calls, and keeps the object
 * alive across scene loads.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

	private AudioSource musicSource;

	void Awake()
	{
		musicSource = gameObject.GetComponent<AudioSource>();
		DontDestroyOnLoad(gameObject);
	}

	public void PlayMusic()
	{
		musicSource.Play();
	}

	public void PauseMusic()
	{
		musicSource.Pause();
	}

	public void StopMusic()
	{
		musicSource.Stop();
	}

	public bool IsMusicPlaying()
	{
		return musicSource.isPlaying;
	}
}
