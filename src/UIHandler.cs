using UnityEngine;

/// <summary>
/// The menu's panels and the back buttons that go with them.
/// </summary>
public class UIHandler : MonoBehaviour {

	public GameObject mainMenuPanel;
	public GameObject missionSelectionPanel;
	public GameObject vehicleSelectionPanel;
	public GameObject missileScreenUI;

	public GameObject backExitBtn;
	public GameObject backMissionSelectionBtn;
	public GameObject backVehicleScreenBtn;
	public GameObject backMissileScreenBtn;
}
