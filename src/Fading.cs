using UnityEngine;

/// <summary>
/// Screen fade: alpha 1 covers the screen and 0 leaves it clear. Drawing the overlay is the renderer's.
/// </summary>
public class Fading : MonoBehaviour {

	public float alpha = 0f;
	public float fadeTime = 0.5f;

	int fadeDir = -1;

	void Update () {
		alpha = Mathf.Clamp01(alpha + fadeDir * Time.deltaTime / fadeTime);
	}

	/// <summary>
	/// 1 fades toward covered and -1 toward clear; returns the seconds the fade takes.
	/// </summary>
	public float BeginFade (int direction) {
		fadeDir = direction;
		return fadeTime;
	}
}
