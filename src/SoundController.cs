/*
 * Starts menu music at Start and plays click sounds on request, each only while its Constants
 * setting is on. Music and effects use separate AudioSources.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	public AudioSource audioOthers;
	public AudioSource audioMusic;
	public AudioClip clickClip;
	public AudioClip mainMenuMusic;

	void Start () {
		PlayMainMenuMusic();
	}

	public void ButtonClick () {
		if (Constants.isSoundOn()) {
			audioOthers.PlayOneShot(clickClip);
		}
	}

	public void PlayMainMenuMusic () {
		if (Constants.isMusicOn()) {
			audioMusic.clip = mainMenuMusic;
			audioMusic.Play();
		}
	}

	public void StopMusic () {
		audioMusic.Stop();
	}
}
