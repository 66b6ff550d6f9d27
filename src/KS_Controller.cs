using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level controller: the levels' descriptions, and the level in play with its kills, bonus and
/// completion. It registers itself with the GameController, in the menu and in the level.
/// </summary>
public class KS_Controller : MonoBehaviour {

	public enum LevelTypes { Apprehend, ComputerHack, Rescue }

	[System.Serializable]
	public class LevelDescription {
		public LevelTypes type;
		public string title;
		public string message;
		public string hint;
		public int suspects;
	}

	/// <summary>
	/// Level 1 is at index 0.
	/// </summary>
	public LevelDescription[] levels;
	public LevelOrganizer levelOrganizer;
	public LevelStartManager levelStartManager;
	public GameObject hintPanel;
	public Text hintText;
	public GameObject levelCompletePanel;

	int bonusCash;
	int kills;
	bool isLevelCompleted;

	void Awake () {
		GameController.Instance._controller = this;
	}

	public string LevelDescriptionTitle (int levelNo) {
		return levels[levelNo - 1].title;
	}

	public string LevelDescriptionMessage (int levelNo) {
		return levels[levelNo - 1].message;
	}

	public string LevelDescriptionHint (int levelNo) {
		return levels[levelNo - 1].hint;
	}

	public LevelTypes GetCurrentLevelType () {
		return levels[GameController.Instance.SelectedLevel - 1].type;
	}

	public LevelOrganizer CurrentLevelLevelOrganizer () {
		return levelOrganizer;
	}

	public LevelStartManager GetCurrentLevelStartManager () {
		return levelStartManager;
	}

	public void SetCurrentLevelBounusCash (int cash) {
		bonusCash += cash;
	}

	public void ShowHintsPOpUp (string hint) {
		hintText.text = hint;
		hintPanel.SetActive(true);
	}

	/// <summary>
	/// On an Apprehend level, the kill that reaches the level's number of suspects completes it.
	/// </summary>
	public void EnemyDie () {
		kills++;
		if (GetCurrentLevelType() == LevelTypes.Apprehend && kills >= levels[GameController.Instance.SelectedLevel - 1].suspects) {
			LevelCompleted();
		}
	}

	/// <summary>
	/// Runs once a level: unlocks the next level, pays the level's bonus and shows the complete panel.
	/// </summary>
	public void LevelCompleted () {
		if (isLevelCompleted) {
			return;
		}
		isLevelCompleted = true;
		GameController.Instance.SetUnlockLevels();
		Constants.SetTotalCash(bonusCash);
		GameController.Instance.isGameCompleted = true;
		levelCompletePanel.SetActive(true);
	}
}
