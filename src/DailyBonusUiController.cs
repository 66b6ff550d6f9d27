/*
 * Drives the seven-day bonus panel. When the panel is activated, it labels each of the seven
 * buttons with its coin amount, disables them all and marks the days already collected.
 * ActiveRewardImage then enables only the current day's button. Each day's handler passes its
 * amount to CheckDailyBonuns.RewardCollected, marks and disables that button, and plays the coin
 * effect. RewardImages and RewardAmount share indexes and must each hold at least seven entries.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class DailyBonusUiController : MonoBehaviour {
	
	CheckDailyBonuns refCheckDailyBonus;
	/// <summary>
	/// Each button's child 0 is the collected marker, and child 1 holds the Text label showing the
	/// amount.
	/// </summary>
	public List<Button> RewardImages;
	public List<int> RewardAmount;

	public GameObject CoinsEffect;
	public AudioClip CoinSound;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void Awake() {
		refCheckDailyBonus = FindObjectOfType<CheckDailyBonuns>();
		if(refCheckDailyBonus != null) {
			int status = refCheckDailyBonus.CurrentGiftStatus();

			for(int i = 0; i < 7; i++) {
				RewardImages[i].interactable = false;
				RewardImages[i].gameObject.transform.GetChild(1).transform.gameObject.GetComponent<Text>().text = 
					"X" + RewardAmount[i];
			}
			
			// A status of N means that many days are done; for example, status 3 turns on the
			// markers of buttons 0, 1 and 2.
			if(status != 0) {
				for(int j = 0; j < status; j++) {
					RewardImages[j].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
	
	public void ClosePress() {
		this.gameObject.SetActive(false);
	}
	
	public void RewardCollected_Day1() {
		refCheckDailyBonus.RewardCollected(RewardAmount[0]);
		RewardImages[0].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
		RewardImages[0].interactable = false;
		ShowCoins_Effect_And_Sound(0);
	}
	
	
	public void RewardCollected_Day2() {
		// Days 2 to 7 show a skippable video before granting the reward; day 1 does not.
		IntegrationManager.Instance.ShowUnity_SkipableVideo();
		refCheckDailyBonus.RewardCollected(RewardAmount[1]);
		RewardImages[1].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
		RewardImages[1].interactable = false;
		ShowCoins_Effect_And_Sound(1);
	}
	
	public void RewardCollected_Day3() {
		IntegrationManager.Instance.ShowUnity_SkipableVideo();
		refCheckDailyBonus.RewardCollected(RewardAmount[2]);
		RewardImages[2].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
		RewardImages[2].interactable = false;
		ShowCoins_Effect_And_Sound(2);
	}
	
	public void RewardCollected_Day4() {
		IntegrationManager.Instance.ShowUnity_SkipableVideo();
		refCheckDailyBonus.RewardCollected(RewardAmount[3]);
		RewardImages[3].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
		RewardImages[3].interactable = false;
		ShowCoins_Effect_And_Sound(3);
	}
	
	public void RewardCollected_Day5() {
		IntegrationManager.Instance.ShowUnity_SkipableVideo();
		refCheckDailyBonus.RewardCollected(RewardAmount[4]);
		RewardImages[4].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
		RewardImages[4].interactable = false;
		ShowCoins_Effect_And_Sound(4);
	}
	
	
	public void RewardCollected_Day6() {
		IntegrationManager.Instance.ShowUnity_SkipableVideo();
		refCheckDailyBonus.RewardCollected(RewardAmount[5]);
		RewardImages[5].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
		RewardImages[5].interactable = false;
		ShowCoins_Effect_And_Sound(5);
	}
	
	public void RewardCollected_Day7() {
		IntegrationManager.Instance.ShowUnity_SkipableVideo();
		refCheckDailyBonus.RewardCollected(RewardAmount[6]);
		RewardImages[6].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
		RewardImages[6].interactable = false;
		ShowCoins_Effect_And_Sound(6);
	}
	
	public void ShowCoins_Effect_And_Sound(int id) {
		// The effect is parented to the pressed button, moved onto it and turned 180 degrees about
		// Y. It is destroyed after two seconds while the coin sound plays once.
		GameObject Effect = (GameObject)Instantiate (CoinsEffect, transform.position, Quaternion.identity);
		Effect.transform.parent = RewardImages[id].transform;
		Effect.transform.position = RewardImages[id].transform.position;
		Effect.transform.eulerAngles = new Vector3(0,-180,0);
		FindObjectOfType<SoundController>().audioOthers.PlayOneShot(CoinSound);
		Destroy(Effect,2);
	}
	
	public void ActiveRewardImage() {
		int CurrentDay = refCheckDailyBonus.CurrentGiftStatus();
		// The counter runs from 0 to 6, so it indexes the button of the next uncollected day.
		RewardImages[CurrentDay].interactable = true;
	}
}
