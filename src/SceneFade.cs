using UnityEngine;

/// <summary>
/// Fades a full-screen black NGUI widget in and out by its alpha. Alpha 1 covers the screen and
/// alpha 0 clears it.
/// </summary>
public class SceneFade : MonoBehaviour {

	// Summed frame times drift by float rounding, so a fade ends within this much of its time.
	private const float TIME_TOLERANCE = 0.0001f;

	public float FadeTime = 0.5f;

	private UIWidget widget;
	private float fromAlpha;
	private float toAlpha;
	private float fadeDuration;
	private float elapsed;
	private bool fading;
	private bool loadSceneWhenCovered;

	void Awake () {
		widget = GetComponent<UIWidget>();
	}

	void Update () {
		if (!fading) {
			return;
		}

		elapsed += Time.deltaTime;
		bool finished = elapsed >= fadeDuration - TIME_TOLERANCE;
		widget.alpha = finished ? toAlpha : Mathf.Lerp(fromAlpha, toAlpha, elapsed / fadeDuration);

		if (finished) {
			fading = false;
			if (loadSceneWhenCovered) {
				loadSceneWhenCovered = false;
				SingletonPlayerPref.Instance.ShouldFadeIn = true;
				Application.LoadLevel(SingletonPlayerPref.Instance.NextSceneToLoad);
			}
		}
	}

	/// <summary>
	/// Clears the screen at once and stops any running fade.
	/// </summary>
	public void HideFade () {
		fading = false;
		loadSceneWhenCovered = false;
		widget.alpha = 0f;
	}

	public void FadeIn (float time) {
		StartFade(1f, 0f, time, false);
	}

	public void FadeOut (float time) {
		StartFade(0f, 1f, time, false);
	}

	/// <summary>
	/// Fades out over FadeTime, then loads SingletonPlayerPref's NextSceneToLoad.
	/// </summary>
	public void FadeOut () {
		StartFade(0f, 1f, FadeTime, true);
	}

	private void StartFade (float from, float to, float time, bool loadScene) {
		fromAlpha = from;
		toAlpha = to;
		fadeDuration = time;
		elapsed = 0f;
		loadSceneWhenCovered = loadScene;
		widget.alpha = from;
		fading = true;
	}
}
