/*
 * Keeps one persistent object that measures the time since the stored last spin and tracks a daily
 * login day in PlayerPrefs. Awake keeps the first instance across scenes and computes the elapsed
 * time, which Update refreshes each frame. Start loads the current day's claim flag and then
 * decides whether a spin is available.
 */
using UnityEngine;
using System;


public class DailySpinManager : MonoBehaviour {

	public int currentDay = 1;

	public bool isClaimed;
	public bool isSpinAvailable;

	DateTime currentDate;
	DateTime oldDate;
	TimeSpan difference;

		static bool isCreated = false;
	void Awake()
	{	if (!isCreated) {

			isCreated = true;
			DontDestroyOnLoad(this);
			CheckforDayNew();
		} else {
			Destroy(this.gameObject);
		}
	}
	// Use this for initialization
	void Start () {

			initialize();
			CheckatStart();
	}
	public void CheckatStart()
	{
		if (!PlayerPrefs.HasKey ("LastSpin")) {
				PlayerPrefs.SetString ("LastSpin", DateTime.Now.ToBinary().ToString());
				isSpinAvailable = true;
		}
		else
			if(difference.TotalHours >= 23)
			{
				isSpinAvailable = true;
			}else{
				isSpinAvailable = false;
		}
	
			if(!PlayerPrefs.HasKey("SpinAvailable")){
				isSpinAvailable = true;
			}
	}
	// Update is called once per frame
	void Update () {
		CheckforDayNew();
	}

		public int hours ()
		{
				// Returns only the hours part: 26 h 5 min elapsed gives 2.
				return difference.Hours;
		}


		public int Min ()
		{
				return difference.Minutes;
		}

		public int Sec ()
		{
				return difference.Seconds;
		}

	public void CheckforDayNew(){
		if (!PlayerPrefs.HasKey ("LastSpin")) {
				PlayerPrefs.SetString ("LastSpin", DateTime.Now.ToBinary().ToString());
				}
			currentDate = DateTime.Now;
			
			// The key holds DateTime.ToBinary output as text, so it is parsed to a long first.
			DateTime lastSpin = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("LastSpin")));
			difference = currentDate.Subtract(lastSpin);
	}

	void checkForDay(){
	}
	void initialize ()
	{
		
		currentDay = PlayerPrefs.GetInt ("DailyLoginDay", 1);
		
		if (PlayerPrefs.GetInt("DailyLoginDay" + currentDay.ToString() + "isClaimed", 0) == 0) {
			
			isClaimed = false;
		}
		
		else {
			isClaimed = true;
		}
	}
	
	
	public void UpdateNextDay ()
	{    
		// Runs first, so the claim flag is written under the day number before it increments.
		consumeTodaysBonus();
		currentDay = PlayerPrefs.GetInt ("DailyLoginDay", 1);
		currentDay++;
		
		PlayerPrefs.SetInt ("DailyLoginDay", currentDay);
		PlayerPrefs.SetString("DailyLoginTime",DateTime.Now.ToBinary().ToString());
	}
	
	public void consumeTodaysBonus ()
	{	
			PlayerPrefs.SetInt("DailyLoginDay" + currentDay.ToString() + "isClaimed", 1);
			isClaimed = true;
	}
	
}
