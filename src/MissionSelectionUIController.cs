/*
 * Runs the mission and level picker inside one menu scene. A level cursor, ArrowCounter, starts at
 * the selected mission's highest unlocked level. The arrow buttons move it with wrap-around, and
 * each move refreshes the level text, the lock state and the detail panel, and writes the level to
 * GameController.SelectedLevel. Selecting a mission changes GameController.SelectedMission and
 * re-checks the lock state, but the cursor stays where it was. The home and continue buttons fade
 * the screen through the Fading component on the sound controller, then switch UIHandler panels
 * instead of loading a scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class MissionSelectionUIController : MonoBehaviour {
 
    public Color[] missionhover_color;
    public GameObject[] missionLock_Img;
    public GameObject[] mission_Img;

    public AudioClip clickClip;
    UIHandler uiHandler;

	[HideInInspector]
	public int  ArrowCounter=1;
	public int  TotalNoOfLevel=10;
    public Text totalLevel_txt;
    public Text Msg;
	public int totalMissions;

	public int[] NoOfTargetToKill;

	public GameObject nextBtn;
	public GameObject lockBtn;

	public Image circleBar;
	public Text message;
	public Text hint;
	public Text title;

	public Text scoreText;

	public Sprite starImage;
	public Sprite starOff;
	public Image[] rank;


	void Awake () {
	}
	

	void Start () {
		 // Opens on the newest reachable level. This value must be set before LevelUI, which uses
		 // it as an index.
		 ArrowCounter	=	Singleton<GameController>.Instance.GetUnlockLevels();

		Singleton<GameController>.Instance.SelectedLevel = ArrowCounter;
		uiHandler = FindObjectOfType<UIHandler>();
		LevelUI();
		LevelUnlockUI();
        ShowPressedState(Singleton<GameController>.Instance.SelectedMission);
     
		SetLevelDetail(ArrowCounter);
       
	}
	
	void InitMission(){
	}
	
	public void MissionUI()
	{

    }
	/// <summary>
	/// The cursor is kept, so if the new mission has fewer unlocked levels, the lock button can
	/// appear for the level already shown.
	/// </summary>
	public void MissionClicked(int missionNumber)
	 {
        if( Constants.isSoundOn() && Singleton<GameController>.Instance.soundController != null ){
		 Singleton<GameController>.Instance.soundController.ButtonClick();
		}
		print("Mission No : "+missionNumber);
		Singleton<GameController>.Instance.SelectedMission=missionNumber;
        ShowPressedState(missionNumber);
        LevelUnlockUI();
   }
    /// <summary>
    /// missionNum counts from 1. Every mission image is reset to color 0, then only the chosen one
    /// gets color 1, so missionhover_color needs at least two entries.
    /// </summary>
    void ShowPressedState(int missionNum)
    {
        for(int i=0;i<mission_Img.Length;i++)
        {
            mission_Img[i].GetComponent<Image>().color = missionhover_color[0];
        }

        mission_Img[missionNum-1].GetComponent<Image>().color = missionhover_color[1];
    }
	
 	/// <summary>
 	/// id 1 only unloads assets. id 2 opens vehicle selection, and id 3 returns to the main menu.
 	/// </summary>
 	IEnumerator waitforSound(int id) { 
        if (Constants.isSoundOn() && Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }
		yield return new WaitForSeconds(0.05f);
		switch (id) {
            case 1:
                
                
                Resources.UnloadUnusedAssets();

                break;
            case 2:
                // Starts from alpha 0, then waits for the duration BeginFade returns before
                // disabling Fading and switching panels. The panels therefore change behind a full
                // fade.
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = true;
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().alpha = 0;
                float fadeTime = Singleton<GameController>.Instance.soundController.GetComponent<Fading>().BeginFade(1);
                yield return new WaitForSeconds(fadeTime);
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = false;


                uiHandler.vehicleSelectionPanel.SetActive(true);
                uiHandler.missionSelectionPanel.SetActive(false);
                uiHandler.backMissionSelectionBtn.SetActive(false);
				uiHandler.backVehicleScreenBtn.SetActive(true);
                Resources.UnloadUnusedAssets();
                break;
			case 3:
				Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = true;
				Singleton<GameController>.Instance.soundController.GetComponent<Fading>().alpha = 0;
				float fadeTime1 = Singleton<GameController>.Instance.soundController.GetComponent<Fading>().BeginFade(1);
				yield return new WaitForSeconds(fadeTime1);
				Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = false;

				
				uiHandler.mainMenuPanel.SetActive(true);
				uiHandler.missionSelectionPanel.SetActive(false);
				uiHandler.backMissionSelectionBtn.SetActive(false);
				uiHandler.backExitBtn.SetActive(true);
				Resources.UnloadUnusedAssets();
				break;
                
		}
   
	}

	public void LeftArrowPressed()
    {
        if (Singleton<GameController>.Instance.soundController != null) {
		Singleton<GameController>.Instance.soundController.ButtonClick();
		}
		// Wraps from the first level to the last: with 10 levels, 1 becomes 11 and the decrement
		// makes it 10.
		if(ArrowCounter==1)
        {
            ArrowCounter=(TotalNoOfLevel+1);
		}
        ArrowCounter--;
        LevelUI();
        LevelUnlockUI();
		SetLevelDetail(ArrowCounter);
		Singleton<GameController>.Instance.SelectedLevel = ArrowCounter;

	}
	
	public void RightArrowPressed()
    {
        if (Singleton<GameController>.Instance.soundController != null) {
		Singleton<GameController>.Instance.soundController.ButtonClick();

		}
        // Wraps from the last level to the first: 10 becomes 0 and the increment makes it 1.
        if(ArrowCounter==TotalNoOfLevel)
        {
            ArrowCounter= 0;
		}
        ArrowCounter ++;
        LevelUI();
        LevelUnlockUI();
		SetLevelDetail(ArrowCounter);
		Singleton<GameController>.Instance.SelectedLevel = ArrowCounter;

    }


    void LevelUnlockUI()
    {
		// A level above the mission's unlocked count swaps the next button for the lock button.
		if (ArrowCounter > Singleton<GameController>.Instance.GetUnlockLevels())
        {
            nextBtn.SetActive(false);
            lockBtn.SetActive(true);
        }
         else
        {
            nextBtn.SetActive(true);
            lockBtn.SetActive(false);
        }

		print("total level unlock "+Singleton<GameController>.Instance.GetUnlockLevels());
		print("Arrow Counter "+ArrowCounter);
    }

	void LevelUI()
	{
		totalLevel_txt.text = ArrowCounter + "/" + TotalNoOfLevel;
		// Indexed with ArrowCounter - 1, so NoOfTargetToKill needs at least TotalNoOfLevel
		// entries.
		Msg.text = "Apprehend the fleeing suspects before time runs out \n Suspects: "+NoOfTargetToKill[ArrowCounter-1];
	}


	public void homePressed()
	{
		StartCoroutine(waitforSound(3));
		
	}

	public void ContinuePressed()
	{
		StartCoroutine(waitforSound(2));

	}

	void SetLevelDetail(int levelNo)
	{
		// Each level fills a tenth of the bar: level 7 gives 0.7, and level 10 fills it.
		circleBar.fillAmount = (levelNo * 0.1f);
		message.text = Singleton<GameController>.Instance._controller.LevelDescriptionMessage(levelNo);
		title.text = Singleton<GameController>.Instance._controller.LevelDescriptionTitle(levelNo);
		hint.text = Singleton<GameController>.Instance._controller.LevelDescriptionHint(levelNo);
		LevelScore();
		LevelStar(levelNo);

	}

	void LevelScore()
	{
		// Integer Random.Range excludes its upper bound, so the text is 1000 to 1999 and changes
		// on every visit.
		scoreText.text = Random.Range(1000 ,2000).ToString();
	}

	void LevelStar(int levelNo)
	{
		if(levelNo <= Singleton<GameController>.Instance.GetUnlockLevels()){
			// Gives 1, 2 or 3. Unlocked levels light that many stars, and locked levels show none.
			int rand = Random.Range(1,4);
			if(rand.Equals(1)){
				rank[0].sprite = starImage;
				rank[1].sprite = starOff;
				rank[2].sprite = starOff;
			}else if(rand.Equals(2)){
				rank[0].sprite = starImage;
				rank[1].sprite = starImage;
				rank[2].sprite = starOff;
			}else{
				rank[0].sprite = starImage;
				rank[1].sprite = starImage;
				rank[2].sprite = starImage;
			}
		}else{
			rank[0].sprite = starOff;
			rank[1].sprite = starOff;
			rank[2].sprite = starOff;
		}
	}
}
