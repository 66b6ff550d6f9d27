/*
 * Decides at startup whether the daily bonus popup opens, and records each collected gift in
 * PlayerPrefs. A first run (no HasLogin key) or more than 24 hours since LoginDayTime opens the
 * popup and enables one reward button after a second. RewardCollected advances the day counter,
 * adds coins and restarts the 24-hour clock.
 */
using UnityEngine;

public class CheckDailyBonuns : MonoBehaviour {

	public GameObject DailyBonus;

	DailyBonusUiController refDailyBonusUIController;

	// Use this for initialization
	void Start () {

		System.DateTime dateTimeNow = System.DateTime.Now;
	
		if(!PlayerPrefs.HasKey("HasLogin")) {
			PlayerPrefs.SetString("LoginDayTime",dateTimeNow.ToString());
			Invoke("ShowDailyBonusPopUp",1);
			Invoke("ShowRewardButton",1);
		}
		else {
			System.TimeSpan timeSpan = dateTimeNow - System.Convert.ToDateTime(PlayerPrefs.GetString("LoginDayTime"));
			if(timeSpan.TotalHours > 24 || timeSpan.TotalDays > 1) {
				print ("it is login after 24 hours");
				Invoke("ShowDailyBonusPopUp",1);
				Invoke("ShowRewardButton",1);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	void Awake() {

		// Awake runs before Start, so this reference exists before the delayed ShowRewardButton
		// call reads it.
		refDailyBonusUIController = DailyBonus.GetComponent<DailyBonusUiController>();

	}

	public void ShowDailyBonusPopUp() {
		DailyBonus.SetActive(true);
	}

	public void ShowRewardButton() {
		if(refDailyBonusUIController != null) {
			refDailyBonusUIController.ActiveRewardImage();
		}
	}

	public int CurrentGiftStatus() {
		return PlayerPrefs.GetInt("CurrentGiftCollected",0);
	}

	public void RewardCollected(int reward) {
		// Creating this key is what ends first-run mode; its value is never read.
		PlayerPrefs.SetInt("HasLogin",0);

		int GiftStatus = PlayerPrefs.GetInt("CurrentGiftCollected",0);
		PlayerPrefs.SetInt("CurrentGiftCollected",GiftStatus + 1);

		//add reward to totalcash
		int totalcashpreviously = PlayerPrefs.GetInt("TotalCash",0);
		totalcashpreviously += reward;
		PlayerPrefs.SetInt("TotalCash",totalcashpreviously);

		//if last day who collect
		if(GiftStatus >= 6) {
			PlayerPrefs.SetInt("CurrentGiftCollected",0);
		}

		TopBarUI topBarUIRef = FindObjectOfType<TopBarUI>();
		topBarUIRef.TotalCashUI();
		ResetTime();
	}

	public void ResetTime() {
		System.DateTime dateTimeNow = System.DateTime.Now;
		PlayerPrefs.SetString("LoginDayTime",dateTimeNow.ToString());
	}
}
