using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The spin wheel: a spin picks one BonusItem by its probability, turns the wheel to it, pays its
/// reward and records the spin with the DailySpinManager.
/// </summary>
public class DailySpinUIController : MonoBehaviour {

	public Transform wheel;
	public BonusItem[] bonusItems;
	/// <summary>
	/// Cash paid for each item, by the item's ID.
	/// </summary>
	public int[] rewards;
	public Text spinMessage;

	public void checkAndSpin () {
		DailySpinManager spinManager = FindObjectOfType<DailySpinManager>();
		if (spinManager.isSpinAvailable) {
			BonusItem item = PickItem();
			wheel.eulerAngles = new Vector3(0, 0, item.Angle);
			Constants.SetTotalCash(rewards[item.ID]);
			FindObjectOfType<TopBarUI>().TotalCashUI();
			spinMessage.text = "You won " + rewards[item.ID];

			PlayerPrefs.SetString("LastSpin", System.DateTime.Now.ToBinary().ToString());
			PlayerPrefs.SetInt("SpinAvailable", 0);
			spinManager.UpdateNextDay();
			spinManager.CheckforDayNew();
			spinManager.CheckatStart();
		} else {
			System.TimeSpan left = System.TimeSpan.FromHours(23) - new System.TimeSpan(spinManager.hours(), spinManager.Min(), spinManager.Sec());
			spinMessage.text = "Next spin in " + left.Hours + "h " + left.Minutes + "m " + left.Seconds + "s";
		}
	}

	/// <summary>
	/// Items are ordered by probability, lowest first, and each gets its ProbabilityPercent share of
	/// the roll.
	/// </summary>
	BonusItem PickItem () {
		System.Array.Sort(bonusItems);
		float roll = Random.Range(0f, 100f);
		float total = 0f;
		foreach (BonusItem item in bonusItems) {
			total += item.ProbabilityPercent;
			if (roll <= total) {
				return item;
			}
		}
		return bonusItems[bonusItems.Length - 1];
	}
}
