/*
 * Drives the level-select screen. Start reads the selected mission's unlocked-level count from
 * GameController, then sets each stage entry to match it. Buttons route through waitforSound,
 * which plays a click, waits briefly and then loads a scene chosen by an id. Escape returns to
 * mission selection right away, with no click.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class LevelUIController : MonoBehaviour {
	public GameObject[] stagesArray;
	public GameObject loadingPanel;
    public GameObject StoreUI;

    /// <summary>
    /// Taken from the mission's saved unlock count when the screen starts.
    /// </summary>
    int unlockedLevels = 1;
	void Start () {
	
		unlockedLevels = Singleton<GameController>.Instance.GetUnlockLevels();
		StartCoroutine(InstantiateStages());
		print("uk : Level Selection");
			
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.LoadLevel("MissionSelection");
            Resources.UnloadUnusedAssets();
        }
	}
	/// <summary>
	/// The first unlockedLevels entries are hidden and their parent buttons enabled. The rest are
	/// shown and their buttons disabled. With 3 unlocked, indices 0 to 2 can be pressed. Each
	/// entry's parent must carry a Button.
	/// </summary>
	IEnumerator InstantiateStages()
    {
        Debug.Log("unlocked stages " + unlockedLevels);
        for (int i = 0; i < stagesArray.Length;i++ )
        {
            if (i < unlockedLevels)
            {
                stagesArray[i].SetActive(false);
                stagesArray[i].transform.parent.GetComponent<Button>().interactable = true;
            }
            else
            {
                stagesArray[i].SetActive(true);
                stagesArray[i].transform.parent.GetComponent<Button>().interactable = false;
            }
        }

        yield return new WaitForSeconds(0.2f);
    }

    public void Play(){
        // The banner is hidden only if an object tagged Admob exists; SendMessage then calls
        // HideBanner on it.
        GameObject googleAds=GameObject.FindGameObjectWithTag("Admob");
        if (googleAds != null) {
            googleAds.SendMessage("HideBanner");
        }

        StartCoroutine(waitforSound(2));
		// The loading panel appears at once, while the scene load waits about 0.08 s inside the
		// coroutine.
		loadingPanel.SetActive(true);
	}

    /// <summary>
    /// id 1 loads MissionSelection, 2 loads PlayScene and 3 loads MainMenu. Any other id plays the
    /// click and loads nothing.
    /// </summary>
    IEnumerator waitforSound(int id) {
        if (Constants.isSoundOn() && Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }
        yield return new WaitForSeconds(0.08f);
        switch (id) {
            case 1:
                Application.LoadLevel("MissionSelection");
                Resources.UnloadUnusedAssets();
                break;
            case 2:
                Application.LoadLevel("PlayScene");
                Resources.UnloadUnusedAssets();
                break;
            case 3:
                Application.LoadLevel("MainMenu");
                Resources.UnloadUnusedAssets();
                break;
        }        
    }
    public void BackClicked() {

       StartCoroutine(waitforSound(1));
    }
}
