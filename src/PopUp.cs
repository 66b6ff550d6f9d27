/*
 * Fills a popup's title, message and button label, then runs the stored action string when
 * PopUpAction is called. PopUpAction matches the action against fixed names, and each match closes
 * the popup. A match may also show a video, change cash, missiles or robot purchase flags through
 * Constants and PlayerPrefs, refresh the top bar cash and log analytics.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUp : MonoBehaviour {	
		
	public Text title;
	public Text msg;
	public Text buttonText;
	public string action;
	public GameObject videobtn;
	public AudioClip clicked;
	public AudioClip popupSound;

	TopBarUI topBarUI;

	// Use this for initialization
	void Start () {
		// Cached once in Start; the actions that refresh cash need a TopBarUI in the scene at that
		// point.
		topBarUI = FindObjectOfType<TopBarUI> ();
	}
	
	public void setPopUp(string label, string des, string btnText, string act)
	{
		// Stored so PopUpAction can branch on it later; the other three arguments only fill text
		// fields.
		action = act;
		title.text = label;
		msg.text = des;
		buttonText.text = btnText;

		// Only the StoreButton action reveals the video button; other actions leave it unchanged.
		if(action.Equals("StoreButton"))
		{
			videobtn.SetActive(true);
		}
	}
	
	public void PopUpAction()
	{
	if(GameController.Instance.soundController!=null){
        GameController.Instance.soundController.ButtonClick();
		}
		if(action.Equals("watch_video"))
		{	
			IntegrationManager.Instance.ShowUnityAds_RewardedVideo();
			IntegrationManager.Instance.UpdateAnalytics("WatchVideo Button","Click","True",1);
			closePopUp();
		}
		else if(action.Equals("StoreButton")){
			topBarUI.StoreBtnPressed();
			IntegrationManager.Instance.UpdateAnalytics("Store Button","Click","True",1);
			closePopUp();
		}
		else if(action.Equals("Congrats"))
		{
			IntegrationManager.Instance.UpdateAnalytics("Congratulations Panel","Click","True",1);
			// The amounts passed are positive for rewards and negative for purchases.
			Constants.SetTotalCash(100);
			topBarUI.TotalCashUI();
			closePopUp();
			
		}
		else if(action.Equals("Close"))
		{
			IntegrationManager.Instance.UpdateAnalytics("Close Panel","Click","True",1);
			closePopUp();
		}
		else if(action.Equals("MissilePack0"))
		{
			// Pack 0 costs 2000 for 3 missiles, pack 1 costs 5000 for 10 and pack 2 costs 9000 for
			// 15; the analytics labels number them from 1.
			Constants.SetTotalCash(-2000);
			topBarUI.TotalCashUI();
			Constants.SetTotalMissile(3);
			IntegrationManager.Instance.UpdateAnalytics("MissilePack1 buy","Click","True",1);
			closePopUp();
			
		}
		else if(action.Equals("MissilePack1"))
		{
			Constants.SetTotalCash(-5000);
			topBarUI.TotalCashUI();
			Constants.SetTotalMissile(10);
			IntegrationManager.Instance.UpdateAnalytics("MissilePack2 buy","Click","True",1);
			closePopUp();

		}
		else if(action.Equals("MissilePack2"))
		{
			Constants.SetTotalCash(-9000);
			topBarUI.TotalCashUI();
			Constants.SetTotalMissile(15);
			IntegrationManager.Instance.UpdateAnalytics("MissilePack3 buy","Click","True",1);
			closePopUp();
			
		}

		else if (action.Equals ("Vehicle_1")) {

			IntegrationManager.Instance.UpdateAnalytics("Robot_1 Purchased","Click","True",1);
			// Writes 0 under RobotBuy_1; vehicles 1 to 4 cost 1500, 10000, 25000 and 55000.
			PlayerPrefs.SetInt ("RobotBuy_1", 0);
			Constants.SetTotalCash (-1500);
			topBarUI.TotalCashUI ();
			closePopUp ();
		}
		else if(action.Equals("Vehicle_2")){

			IntegrationManager.Instance.UpdateAnalytics("Robot_2 Purchased","Click","True",1);
			PlayerPrefs.SetInt("RobotBuy_2",0);
			Constants.SetTotalCash(-10000);
			topBarUI.TotalCashUI();
			closePopUp();

		} 
		else if(action.Equals("Vehicle_3")){

			IntegrationManager.Instance.UpdateAnalytics("Robot_3 Purchased","Click","True",1);
			PlayerPrefs.SetInt("RobotBuy_3",0);
			Constants.SetTotalCash(-25000);
			topBarUI.TotalCashUI();
			closePopUp();
		}
		else if(action.Equals("Vehicle_4")){

			IntegrationManager.Instance.UpdateAnalytics("Robot_4 Purchased","Click","True",1);
			PlayerPrefs.SetInt("RobotBuy_4",0);
			Constants.SetTotalCash(-55000);
			topBarUI.TotalCashUI();
			closePopUp();

		}

		// Starts a separate if chain; any branch above has already called closePopUp, which
		// empties action, so nothing here matches again.
		if(action.Equals("Notification"))
		{
			IntegrationManager.Instance.UpdateAnalytics("Notification","Click","True",1);
			Constants.SetTotalCash(100);
			topBarUI.TotalCashUI();
			closePopUp();
		}
		else if(action.Equals("FreeSpinVideo")){
			IntegrationManager.Instance.ShowHeyzApp_RewardsVideo();
			closePopUp();
		}
		else if(action.Equals("IncCash"))
		{
			Constants.SetTotalCash(100);
			topBarUI.TotalCashUI ();
			closePopUp();

		}
		else if(action.Equals("playSpin"))
		{
			// Looks up the spin controller at press time; FindObjectOfType returns null if none is
			// active.
			FindObjectOfType<DailySpinUIController>().checkAndSpin();
			closePopUp();
		}
		
		if(action.Equals("ok"))
		{
			closePopUp();
		}
		
		if(action.Equals("FreeCashOk"))
		{
			Constants.SetTotalCash (100);
			topBarUI.TotalCashUI ();
			closePopUp();
		}
		
	}
	
	void UIUpdate()
	{
		topBarUI.TotalCashUI ();
	}
	
	public void closePopUp()
	{
	if(GameController.Instance.soundController!=null){
        GameController.Instance.soundController.ButtonClick();
		}
		// The object lives 0.2 s longer; with the action cleared, a press in that time runs nothing.
		action = "";
		Destroy(gameObject,0.2f);
	}
}
