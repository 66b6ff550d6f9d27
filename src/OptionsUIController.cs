/*
 * Runs the options panel: music and sound toggles and a choice of car control scheme. Start
 * matches the toggle sprites to the saved settings, writing 0 (on) for any setting not yet saved,
 * and loads the saved control scheme into counter. onOffSprite[0] stands for on and [1] for off.
 */
using UnityEngine;
using UnityEngine.UI;
public class OptionsUIController : MonoBehaviour {

    public Sprite[] onOffSprite;
    public Image Music;
	public Image Sound;
	public Text carControl_lbl;
	int counter = 0;


	public GameObject mainMneu;
    void Awake () {
	
	}
	void Start () {
        setBtns();
		InitCarControlLbl();
	}


	/// <summary>
	/// counter only takes 0 or 1, so both arrows flip it: from 0 this sets 1, and from 1 it sets 0.
	/// </summary>
	public void LeftArrowClick()
	{
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }
		if (counter == 0) {
			counter = 1;
		}else{
			counter--;
		}
		print("LEFT ARROW CLICK "+counter);
		ShowControlName(counter);
	}
	
	void ShowControlName(int count)
	{
		// The choice is saved before the label changes. 0 shows BUTTON and 1 shows TILT; any other
		// value is saved but leaves the label as it was.
		PlayerPrefs.SetInt("WhichCarControlSelect", count);
		switch (count) {
		case 0:
			carControl_lbl.text = "BUTTON";
			break;
		case 1:
			carControl_lbl.text = "TILT";
			break;
		
		}
	}

	void InitCarControlLbl()
	{
		int index = PlayerPrefs.GetInt("WhichCarControlSelect", 0);
		counter = index;
		ShowControlName(index);
	}
	
	public void RightArrowClick()
	{

        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }
		if (counter == 1) {
			counter = 0;
		}else{
			counter++;
		}
		print("RIGHT ARROW CLICK "+counter);
		ShowControlName(counter);
	}


	void setBtns(){
		// A missing key is first written as on, so later reads and toggles start from a stored
		// value.
		if (!PlayerPrefs.HasKey("music"))
        {
            PlayerPrefs.SetInt("music", 0);
            Music.sprite = onOffSprite[0];
        }
        else if (!Constants.isMusicOn()) {
            Music.sprite =onOffSprite[1];
        }
        else
        {
            Music.sprite = onOffSprite[0];
        }

         if (!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 0);
            Sound.sprite = onOffSprite[0];
        }
        else if (!Constants.isSoundOn()) {
            Sound.sprite =onOffSprite[1];
        }
        else
        {
            Sound.sprite = onOffSprite[0];
        }
	}

    public void MusicClicked()
    {
        // Besides saving the flag, this stops music or starts the main menu track, but only if a
        // sound controller is present.
        if (Constants.isMusicOn()){
            Music.sprite=onOffSprite[1];
            Constants.setMusic(1);
            if (Singleton<GameController>.Instance.soundController != null) { 
			Singleton<GameController>.Instance.soundController.StopMusic();
			}
        } else {
            Music.sprite=onOffSprite[0];
            Constants.setMusic(0);
			if (Singleton<GameController>.Instance.soundController != null) {
            Singleton<GameController>.Instance.soundController.PlayMainMenuMusic();
			}
        }   
    }


    public void SoundClicked()
    {
        // Only the preference is saved. Click sounds elsewhere check Constants.isSoundOn before
        // playing.
        if (Constants.isSoundOn()){
            Sound.sprite=onOffSprite[1];
            Constants.setSound(1);
            }else{
            Sound.sprite=onOffSprite[0];
            Constants.setSound(0);
          
         }     
    }
 
	public void BackPressed()
    {
        if (Singleton<GameController>.Instance.soundController != null) { 
        Singleton<GameController>.Instance.soundController.ButtonClick();
        }
		// The panel closes by deactivating its own GameObject; the mainMneu reference is not used
		// here.
		gameObject.SetActive(false);
        Resources.UnloadUnusedAssets();
    }

}
