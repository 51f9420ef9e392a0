/*
 * While enabled, any UI click plays a sound and loads the GamePlay scene with fade-in turned off.
 */
using UnityEngine;

public class HowToPlayEventHandler : MonoBehaviour
{
    public AudioSource ClickAudio;

    void OnEnable()
    {
        UICamera.onClick += OnClickDelegate;
    }

    void OnDisable()
    {
        UICamera.onClick -= OnClickDelegate;
    }

    /// <summary>
    /// Runs for every click, whatever object was hit.
    /// </summary>
    private void OnClickDelegate(GameObject obj)
    {
        ClickAudio.Play();
        SingletonPlayerPref.Instance.ShouldFadeIn = false;
        Application.LoadLevel("GamePlay");
    }

}
