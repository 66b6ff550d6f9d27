/*
 * Drives a robot-selection screen where arrow buttons move ArrowCounter through vehicleList and
 * SetDetailValue redraws the chosen robot's stat bars, price and buy/race state. Stats and prices
 * come from PlayerPrefs, falling back to the inspector values in weaponStore.detail. Robot
 * purchases and upgrades share one popup: RobotPurchesedButton or UpgardeButton checks cash,
 * ShowPopUp stores an action key in purchaseText, and PopUpButton acts on that key, charges
 * through Constants and redraws. Back and play buttons run waitforSound, which fades via the sound
 * controller's Fading component before switching UIHandler panels. ArrowCounter indexes both
 * vehicleList and weaponStore.detail, so detail needs an entry for every vehicle.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour {

	/// <summary>
	/// Found in Start; waitforSound switches panels through it, so it is null until Start has run.
	/// </summary>
	private UIHandler uiHandler;
	public GameObject parent;
	public GameObject BuyBtn, price_txt, raceBtn, lockImg;
	public GameObject[] vehicleList;
	public Button[] upgradButton;
	public Text totalcoin_txt;
	/// <summary>
	/// Index of the robot on display; reset to 0 in Start and kept inside 0..vehicleList.Length-1
	/// by the arrow handlers.
	/// </summary>
	[HideInInspector]
	public int ArrowCounter;
	/// <summary>
	/// Time before which arrow presses are ignored; each accepted press pushes it pressRate seconds
	/// ahead.
	/// </summary>
	float nextPress;
	public WeaponStore weaponStore;
	public float pressRate = 1f;

	//PopUp
	[Header ("PopUp")]
	public GameObject PopUp;
	public Text titleText;
	public Text descriptionText;
	public Text buttonText;
	/// <summary>
	/// Action key written by ShowPopUp and read by PopUpButton: "WatchVideo", "Robot0" to "Robot4",
	/// or one of the upgrade names.
	/// </summary>
	public string purchaseText;

	#region Class
	/// <summary>
	/// weapon detail.
	/// </summary>
	[System.Serializable]
	public class WeaponDetail 
	{
		/// <summary>
		/// Inspector defaults for one robot. The current* values seed the stats when nothing is
		/// stored, and the total* values are the maxima the stat bars divide by.
		/// </summary>
		public string name;
		public int price;
		public float totalClipSize;
		public float currentClipSize;
		public float totalDamage;
		public float CurrentDamage;
		public float totalFireRate;
		public float CurrentFireRate;
		public float totalRange;
		public float Currentrange;
	}
	
	/// <summary>
	/// Store item detail
	/// </summary>
	[System.Serializable]
	public class WeaponStore{
		/// <summary>
		/// Bundles the stat widgets with the per-robot detail array, which is indexed by the same
		/// id as vehicleList.
		/// </summary>
		public Image clipSizeImage, damageImage, fireRateImage, rangeImage;
		public Text clipSizeText, damageText, fireRateText, rangeText, priceText, nameText;
		public WeaponDetail[] detail;
	}
	#endregion

	// Use this for initialization
	void Start () {
		// Order matters: the index must be set before SetDetailValue draws robot 0.
		ArrowCounter = 0;
		uiHandler = FindObjectOfType<UIHandler>();
		InitVehicle();
		TotalCoinsUI();
		SetDetailValue (ArrowCounter);
	}

	public void TotalCoinsUI () {
		totalcoin_txt.GetComponent<Text>().text = Constants.GetTotalCash().ToString();
	}

	void InitVehicle () {
		// Seeds the RobotBuy_ flags only when none of the five keys exist, so later runs keep
		// whatever was saved; robot 0 gets 0 and the others 1.
		if (!PlayerPrefs.HasKey ("RobotBuy_0") && !PlayerPrefs.HasKey ("RobotBuy_1") && !PlayerPrefs.HasKey ("RobotBuy_2") && !PlayerPrefs.HasKey ("RobotBuy_3") && !PlayerPrefs.HasKey ("RobotBuy_4") ) {
			PlayerPrefs.SetInt ("RobotBuy_0", 0);
			PlayerPrefs.SetInt ("RobotBuy_1", 1);
			PlayerPrefs.SetInt ("RobotBuy_2", 1);
			PlayerPrefs.SetInt ("RobotBuy_3", 1);
			PlayerPrefs.SetInt ("RobotBuy_4", 1);
		}
	}

	public void LeftArrowPressed () {
		// Debounce: presses within pressRate seconds of the last accepted one do nothing.
		if(Time.time > nextPress) {
         if (Singleton<GameController>.Instance.soundController != null) {
                Singleton<GameController>.Instance.soundController.ButtonClick();
         }
				
		// Wraps from the first robot to the last: with 5 robots, 0 becomes 5 and the decrement
		// below leaves 4.
		if (ArrowCounter == 0) {
			ArrowCounter = vehicleList.Length;
		}
		print ("Robot active false:"+ArrowCounter);
		ArrowCounter--;
		SetDetailValue (ArrowCounter);
		nextPress = Time.time + pressRate;
		}
	}

	public void RightArrowPressed () {
		if(Time.time > nextPress) {
         if (Singleton<GameController>.Instance.soundController != null) {
                Singleton<GameController>.Instance.soundController.ButtonClick();
         }
				
		// Wraps from the last robot to the first: with 5 robots, 4 becomes -1 and the increment
		// below leaves 0.
		if (ArrowCounter == vehicleList.Length - 1) {
			ArrowCounter = -1;
		}
		print ("Robot active false:"+ArrowCounter);
		ArrowCounter++;
		SetDetailValue (ArrowCounter);
		nextPress = Time.time + pressRate;
		}
	}

	public void VehiclePurchasedPressed () {

	}

	public void BackBtnPressed(){
		// Id 1 leads back to mission selection; PlayBtnPressed uses id 2 to go on to the missile
		// screen.
		StartCoroutine(waitforSound(1));
	}

	public void PlayBtnPressed(){
		StartCoroutine(waitforSound(2));
	}

	IEnumerator waitforSound(int id){
		if (Constants.isSoundOn ()){
			if(Singleton<GameController>.Instance.soundController != null) {
				Singleton<GameController>.Instance.soundController.ButtonClick();
			}
		}
		// The short wait gives the click sound a moment before the fade starts.
		yield return new WaitForSeconds (0.05f);
		switch (id) {
		case 1:
			Singleton<GameController>.Instance.soundController.GetComponent<Fading> ().enabled = true;
			Singleton<GameController>.Instance.soundController.GetComponent<Fading> ().alpha = 0f;
			// BeginFade returns the fade duration, which is waited out before Fading is disabled
			// and the panels are swapped.
			float fadeTime = Singleton<GameController>.Instance.soundController.GetComponent<Fading> ().BeginFade (1);
			yield return new WaitForSeconds (fadeTime);
			Singleton<GameController>.Instance.soundController.GetComponent<Fading> ().enabled = false;
			uiHandler.vehicleSelectionPanel.SetActive(false);
			uiHandler.missionSelectionPanel.SetActive(true);
			uiHandler.backVehicleScreenBtn.SetActive(false);
			uiHandler.backMissionSelectionBtn.SetActive(true);
			Resources.UnloadUnusedAssets();
			break;
			
		case 2:
			Singleton<GameController>.Instance.soundController.GetComponent<Fading> ().enabled = true;
			Singleton<GameController>.Instance.soundController.GetComponent<Fading> ().alpha = 0f;
			float fadeTime2 = Singleton<GameController>.Instance.soundController.GetComponent<Fading> ().BeginFade (1);
			yield return new WaitForSeconds (fadeTime2);
			Singleton<GameController>.Instance.soundController.GetComponent<Fading> ().enabled = false;
			// Stores the displayed robot as the selection before the panel changes.
			Singleton<GameController>.Instance.SelectedRobot = ArrowCounter;
			uiHandler.vehicleSelectionPanel.SetActive(false);
			uiHandler.missileScreenUI.SetActive(true);
			uiHandler.backVehicleScreenBtn.SetActive(false);
			uiHandler.backMissileScreenBtn.SetActive(true);
			Resources.UnloadUnusedAssets();
			break;
		}
	}

	public void SetRange (int robotId, float increasevalue) {
		// Adds increasevalue to the stored stat, starting from the inspector value if none is
		// stored; with currentRange 20 and increase 5, successive calls store 25 then 30. The
		// matching Player key counts the upgrades.
		PlayerPrefs.SetFloat ("Robot"+robotId+"Range", PlayerPrefs.GetFloat ("Robot"+robotId+"Range", weaponStore.detail [robotId].Currentrange) + increasevalue);
		PlayerPrefs.SetFloat ("Player"+robotId+"Range", PlayerPrefs.GetFloat ("Player"+robotId+"Range", 0) + 1);
	}

	/// <summary>
	/// Each getter returns the stored stat or, if none was saved yet, the inspector's current value
	/// for that robot.
	/// </summary>
	public float GetRange (int robotId) {
		return PlayerPrefs.GetFloat ("Robot" + robotId + "Range", weaponStore.detail [robotId].Currentrange);
	}

	public void SetDemage (int robotId, float increasevalue) {
		PlayerPrefs.SetFloat ("Robot"+robotId+"Damage", PlayerPrefs.GetFloat ("Robot"+robotId+"Damage", weaponStore.detail [robotId].CurrentDamage) + increasevalue);
		PlayerPrefs.SetFloat ("Player"+robotId+"Damage", PlayerPrefs.GetFloat ("Player"+robotId+"Damage", 0) + 1);
	}

	public float GetDemage (int robotId) {
		return PlayerPrefs.GetFloat ("Robot" + robotId + "Damage", weaponStore.detail [robotId].CurrentDamage);
	}

	public void SetClipSize (int robotId, float increasevalue) {
		PlayerPrefs.SetFloat ("Robot"+robotId+"ClipSize", PlayerPrefs.GetFloat ("Robot"+robotId+"ClipSize", weaponStore.detail [robotId].currentClipSize) + increasevalue);
		PlayerPrefs.SetFloat ("Player"+robotId+"ClipSize", PlayerPrefs.GetFloat ("Player"+robotId+"ClipSize", 0) + 1);
	}

	public float GetClipSize (int robotId) {
		return PlayerPrefs.GetFloat ("Robot" + robotId + "ClipSize", weaponStore.detail [robotId].currentClipSize);
	}

	public void SetFireRate (int robotId, float increasevalue) {
		PlayerPrefs.SetFloat ("Robot"+robotId+"FireRate", PlayerPrefs.GetFloat ("Robot"+robotId+"FireRate", weaponStore.detail [robotId].CurrentFireRate) + increasevalue);
		PlayerPrefs.SetFloat ("Player"+robotId+"FireRate", PlayerPrefs.GetFloat ("Player"+robotId+"FireRate", 0) - 0.1f);
	}

	public float GetFireRate (int robotId) {
		return PlayerPrefs.GetFloat ("Robot" + robotId + "FireRate", weaponStore.detail [robotId].CurrentFireRate);
	}

	public int GetPrice (int robotId) {
		// A stored price overrides the inspector price; PopUpButton stores 0 on purchase, and
		// SetDetailValue treats 0 as owned.
		return PlayerPrefs.GetInt ("Robot" + robotId + "Price", weaponStore.detail [robotId].price);
	}

	public void SetPrice (int robotId, int price) {
		PlayerPrefs.SetInt ("Robot" + robotId + "Price", price);
	}

	public void SetDetailValue (int RobotId) {
		// Each stat is shown as stored value over total, for example damage 30 of totalDamage 60
		// gives "50%" and a fill of 0.5.
		weaponStore.clipSizeText.text = ((GetClipSize(RobotId)/ weaponStore.detail[RobotId].totalClipSize)*100).ToString()+"%";
		weaponStore.fireRateText.text = ((GetFireRate (RobotId)/ weaponStore.detail[RobotId].totalFireRate)*100).ToString()+"%";
		weaponStore.damageText.text = ((GetDemage (RobotId)/ weaponStore.detail[RobotId].totalDamage)*100).ToString()+"%";
		weaponStore.rangeText.text = ((GetRange (RobotId)/ weaponStore.detail[RobotId].totalRange)*100).ToString()+"%";
        
		weaponStore.clipSizeImage.fillAmount = (GetClipSize (RobotId)/ weaponStore.detail[RobotId].totalClipSize);
		weaponStore.fireRateImage.fillAmount = (GetFireRate (RobotId)/ weaponStore.detail[RobotId].totalFireRate);
		weaponStore.damageImage.fillAmount = (GetDemage (RobotId)/ weaponStore.detail[RobotId].totalDamage);
		weaponStore.rangeImage.fillAmount = (GetRange (RobotId)/ weaponStore.detail[RobotId].totalRange);

        weaponStore.priceText.text = GetPrice (RobotId).ToString();
		// Price 0 shows the race button, hides the lock and enables upgrades; any other price
		// shows buy and lock and disables every upgrade button.
		if (GetPrice (RobotId).Equals (0)) {
			BuyBtn.SetActive (false);
			raceBtn.SetActive (true);
			lockImg.SetActive (false);
			foreach (Button buttons in upgradButton) {
				buttons.interactable = true;
			}
		} else {
			BuyBtn.SetActive (true);
			lockImg.SetActive (true);
			raceBtn.SetActive (false);
			foreach (Button buttons in upgradButton) {
				buttons.interactable = false;
			}
		}

		weaponStore.nameText.text = weaponStore.detail [RobotId].name;

		// Hides every active vehicle first so only the selected one stays visible.
		foreach (GameObject vehicle in vehicleList) {
			if (vehicle.activeInHierarchy) vehicle.SetActive(false);
		}
		vehicleList[RobotId].SetActive(true);
	}

	IEnumerator RobotActiveFalse (int robotID) {
		// Flags the robot's UIPlayerControl, then after five seconds restores its initial position
		// and hides it.
		vehicleList[robotID].GetComponent<UIPlayerControl>().secondPos = true;
		yield return new WaitForSeconds (5);
		vehicleList[robotID].GetComponent<UIPlayerControl>().SetInitialPos();
		vehicleList[robotID].SetActive(false);
		StopCoroutine ("RobotActiveFalse");
	}

	public void RobotPurchesedButton () {
        if (Constants.isSoundOn ()){
			if(Singleton<GameController>.Instance.soundController != null) {
				Singleton<GameController>.Instance.soundController.ButtonClick();
			}
		}

		// Compares the inspector price with total cash; enough cash opens a confirmation keyed
		// "Robot" plus the index, otherwise the WatchVideo popup.
		if (weaponStore.detail [ArrowCounter].price <= Constants.GetTotalCash ()) {
			ShowPopUp ("CONFIRMATION", "Are You Sure?", "Robot"+ArrowCounter, "Yes");
		} else {
			ShowPopUp ("NOT ENOUGH CASH", "Go to store to buy cash.", "WatchVideo", "WatchVideo");
		}
	}

	/// <summary>
	/// Remembers the action key for PopUpButton and fills in the visible popup texts.
	/// </summary>
	void ShowPopUp (string title, string description, string purchase, string button) {
		PopUp.SetActive (true);
		titleText.text = title;
		descriptionText.text = description;
		purchaseText = purchase;
		buttonText.text = button;
	}
	
	public void PopUpButton () {
		// WatchVideo requests a rewarded video from IntegrationManager; robot keys mark the robot
		// owned by storing price 0 and pass the negated inspector price to Constants.SetTotalCash.
		if (purchaseText.Equals ("WatchVideo")) {
				IntegrationManager.Instance.ShowUnityAds_RewardedVideo();
				print (purchaseText);
		} else if (purchaseText.Equals ("Robot1")) {
			PlayerPrefs.SetInt("Robot1Price", 0);
			Constants.SetTotalCash(-weaponStore.detail[1].price);
            print (purchaseText);
        } else if (purchaseText.Equals ("Robot2")) {
			PlayerPrefs.SetInt("Robot2Price", 0);
			Constants.SetTotalCash(-weaponStore.detail[2].price);
			print (purchaseText);
        } else if (purchaseText.Equals ("Robot3")) {
			PlayerPrefs.SetInt("Robot3Price", 0);
			Constants.SetTotalCash(-weaponStore.detail[3].price);
			print (purchaseText);
        } else if (purchaseText.Equals ("Robot4")) {
			PlayerPrefs.SetInt("Robot4Price", 0);
			Constants.SetTotalCash(-weaponStore.detail[4].price);
			print (purchaseText);
        } else if (purchaseText.Equals ("Robot0")) {
			PlayerPrefs.SetInt("Robot0Price", 0);
			Constants.SetTotalCash(-weaponStore.detail[0].price);
			print (purchaseText);
		}else if (purchaseText.Equals ("ClipSize")) {
			// Each upgrade adds 5 to the current robot's stat and charges the same fixed cost
			// UpgardeButton checked before opening the popup.
			SetClipSize(ArrowCounter, 5);
			Constants.SetTotalCash (-300);
			print (purchaseText);
		}else if (purchaseText.Equals ("FireRate")) {
			SetFireRate(ArrowCounter, 5);
			Constants.SetTotalCash (-600);
			print (purchaseText);
		}else if (purchaseText.Equals ("Range")) {
			SetRange(ArrowCounter, 5);
			Constants.SetTotalCash (-500);
			print (purchaseText);
		}else if (purchaseText.Equals ("Damage")) {
			SetDemage(ArrowCounter, 5);
			Constants.SetTotalCash (-400);
			print (purchaseText);
		}
		// Redrawing after every branch updates the lock and buttons at once after a purchase, and
		// the top bar cash is refreshed after the popup closes.
		SetDetailValue (ArrowCounter);
		ClosePopUp ();
		FindObjectOfType<TopBarUI>().TotalCashUI();
	}

	public void ClosePopUp () {
		PopUp.SetActive (false);
	}

	/// <summary>
	/// Maps 1 to ClipSize for 300, 2 to Damage for 400, 3 to Range for 500 and 4 to FireRate for
	/// 600; other values open nothing. With 450 cash, button 3 fails the 500 check and opens the
	/// WatchVideo popup.
	/// </summary>
	public void UpgardeButton (int button) {
		switch (button) {
		case 1:
			if (300 <= Constants.GetTotalCash ()) {
				ShowPopUp ("CONFIRMATION", "Are You Sure?", "ClipSize", "300 &");
			} else {
				ShowPopUp ("NOT ENOUGH CASH", "Go to store to buy cash.", "WatchVideo", "WatchVideo");
			}
			break;
		case 2:
			if (400 <= Constants.GetTotalCash ()) {
				ShowPopUp ("CONFIRMATION", "Are You Sure?", "Damage", "400 &");
			} else {
				ShowPopUp ("NOT ENOUGH CASH", "Go to store to buy cash.", "WatchVideo", "WatchVideo");
			}
			break;
		case 3:
			if (500 <= Constants.GetTotalCash ()) {
				ShowPopUp ("CONFIRMATION", "Are You Sure?", "Range", "500 &");
			} else {
				ShowPopUp ("NOT ENOUGH CASH", "Go to store to buy cash.", "WatchVideo", "WatchVideo");
			}
			break;
		case 4:
			if (600 <= Constants.GetTotalCash ()) {
				ShowPopUp ("CONFIRMATION", "Are You Sure?", "FireRate", "600 &");
			} else {
				ShowPopUp ("NOT ENOUGH CASH", "Go to store to buy cash.", "WatchVideo", "WatchVideo");
			}
			break;
		}
	}
}
