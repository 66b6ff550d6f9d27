/*
 * Shows the total cash from Constants once at Start and again on each TotalCashUI call. Also opens
 * the store panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBarUI : MonoBehaviour {

	public Text totalCashText;
	public GameObject storePanel;

	void Start () {
		TotalCashUI();
	}

	public void TotalCashUI () {
		totalCashText.text = Constants.GetTotalCash().ToString();
	}

	public void StoreBtnPressed () {
		storePanel.SetActive(true);
	}
}
