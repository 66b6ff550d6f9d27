/*
 * Starts loading the main menu scene asynchronously and mirrors its progress in the bar fill each
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayServiceStartup : MonoBehaviour {

	public Image Bar;
	AsyncOperation LevelOp;

	// Use this for initialization
	void Start () {
		
		LevelOp = SceneManager.LoadSceneAsync ("MainMenuScene");
	}
	private void Update()
	{
		Bar.fillAmount = LevelOp.progress;
	}

}
