/*
 * Checks the edge cases beneath the job tests on the same fresh World: unlock limits, back and
 * Escape navigation, wrapping and rate-limited robot arrows, too little cash, the daily bonus and
 * spin timers, every pop-up action, the door trigger, completion by level type and a geocode with
 * no result. Timers are set by writing their saved times to PlayerPrefs before the menu loads, so
 * each wait is measured from a known moment.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : World {

	[Fact]
	public void OnlyTheHighestLevelUnlocksAndTheCountStopsAtTen () {
		GameController game = GameController.Instance;
		PlayerPrefs.SetInt("1_", 3);
		game.SelectedLevel = 2;
		game.SetUnlockLevels();
		Assert.Equal(3, game.GetUnlockLevels());
		PlayerPrefs.SetInt("1_", 10);
		game.SelectedLevel = 10;
		game.SetUnlockLevels();
		Assert.Equal(10, game.GetUnlockLevels());
	}

	[Fact]
	public void StageGridBackAndEscapeReturnToMissionSelection () {
		Menu();
		OpenStages();
		Click("BackFromStages");
		Wait(0.2f);
		Assert.Equal("MissionSelection", EngineHost.LoadedScene);
		Assert.True(Shown("MissionSelectionPanel"));
		Click("Continue");
		Wait(1);
		Click("Race");
		Wait(1);
		// Escape on the missile screen goes back to the mission selection panel.
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Frame();
		Assert.False(Shown("MissileScreen"));
		Assert.True(Shown("MissionSelectionPanel"));
	}

	[Fact]
	public void RobotArrowsWrapAndTakeOnePressASecond () {
		Menu();
		OpenStore();
		// From the first robot, Scout, left wraps to the last, Warlord; a right press within a
		// second of it is ignored, and after a second's wait right wraps back to Scout, showing
		// Robot0 and hiding Robot4.
		Click("RobotLeft");
		Assert.Equal("Warlord", Text("RobotName"));
		Click("RobotRight");
		Assert.Equal("Warlord", Text("RobotName"));
		Wait(1);
		Click("RobotRight");
		Assert.Equal("Scout", Text("RobotName"));
		Assert.True(Shown("Robot0"));
		Assert.False(Shown("Robot4"));
	}

	[Fact]
	public void PurchasesAndUpgradesCheckTheirCostAndOfferAVideoWhenShort () {
		// 1499 is one short of the Brawler's 1500 price, so Buy warns and Yes offers a rewarded
		// video without taking cash. Back on Scout, 599 is too little for the fire rate upgrade
		// but enough for range, which costs 500 and leaves 99.
		PlayerPrefs.SetInt("TotalCash", 1499);
		Menu();
		OpenStore();
		Click("RobotRight", "Buy");
		Assert.Equal("NOT ENOUGH CASH", Text("ConfirmTitle"));
		Click("ConfirmYes");
		Assert.True(Logged("[ads] rewarded video"));
		Assert.Equal("1499", Text("TotalCash"));
		Assert.Equal("1500", Text("Price"));
		Wait(1);
		Click("RobotLeft");
		PlayerPrefs.SetInt("TotalCash", 599);
		Click("UpgradeFireRate");
		Assert.Equal("NOT ENOUGH CASH", Text("ConfirmTitle"));
		Click("ConfirmNo", "UpgradeRange");
		Assert.Equal("CONFIRMATION", Text("ConfirmTitle"));
		Click("ConfirmYes");
		Assert.Equal("99", Text("TotalCash"));
	}

	[Fact]
	public void DailyBonusWaitsTwentyFourHoursAndWrapsAfterDaySeven () {
		// A login 23 hours ago is too soon for the bonus; at 25 hours with 6 gifts collected only
		// day 7 is offered, and claiming it resets the count to 0, pays 1000 and plays a skippable
		// video.
		PlayerPrefs.SetInt("HasLogin", 0);
		PlayerPrefs.SetString("LoginDayTime", DateTime.Now.AddHours(-23).ToString());
		Menu();
		Wait(1.1f);
		Assert.False(Shown("DailyBonusPanel"));
		PlayerPrefs.SetString("LoginDayTime", DateTime.Now.AddHours(-25).ToString());
		PlayerPrefs.SetInt("CurrentGiftCollected", 6);
		Menu();
		Wait(1.1f);
		Assert.Equal(new[] { "Day7" }, Buttons("Day"));
		Assert.True(Shown("Day6Collected"));
		Click("Day7");
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentGiftCollected"));
		Assert.Equal("1000", Text("TotalCash"));
		Assert.True(Logged("[ads] skippable video"));
	}

	[Fact]
	public void SpinWaitsTwentyThreeHoursUnlessTheAvailabilityKeyIsMissing () {
		// LastSpin holds DateTime.ToBinary. At 22.5 hours the spin is still offered while
		// SpinAvailable is absent; once that key is 0 the 23 hour wait applies and the message
		// shows the half hour left, 30m 0s or 29m 59s depending on the second it is read in. At 23
		// hours CheckforDayNew makes the spin available again.
		PlayerPrefs.SetString("LastSpin", DateTime.Now.AddHours(-22.5).ToBinary().ToString());
		Menu();
		DailySpinManager manager = Find<DailySpinManager>("DailySpinManager");
		Assert.True(manager.isSpinAvailable);
		PlayerPrefs.SetInt("SpinAvailable", 0);
		manager.CheckatStart();
		Assert.False(manager.isSpinAvailable);
		Click("DailySpin", "Spin");
		Assert.Matches("^Next spin in 0h (30m 0s|29m 59s)$", Text("SpinMessage"));
		PlayerPrefs.SetString("LastSpin", DateTime.Now.AddHours(-23).ToBinary().ToString());
		manager.CheckforDayNew();
		manager.CheckatStart();
		Assert.True(manager.isSpinAvailable);
	}

	[Fact]
	public void PopUpActionsPayTakeOrShowAndAnUnknownOneStaysOpen () {
		// Vehicle_2 takes 10000 of the 20000 and saves 0 under RobotBuy_2, read with a default of
		// 1 so that a missing key fails. The other actions together add 400 cash, log both video
		// requests and open the store; an unknown action leaves its pop-up open.
		PlayerPrefs.SetInt("TotalCash", 20000);
		Menu();
		Act("Vehicle_2");
		Assert.Equal(10000, Constants.GetTotalCash());
		Assert.Equal(0, PlayerPrefs.GetInt("RobotBuy_2", 1));
		foreach (string action in new[] { "Congrats", "Notification", "IncCash", "FreeCashOk", "watch_video", "FreeSpinVideo", "StoreButton", "ok", "Close" }) {
			Act(action);
		}
		Assert.Equal(10400, Constants.GetTotalCash());
		Assert.True(Logged("[ads] rewarded video") && Logged("[ads] rewards video"));
		Assert.True(Shown("StorePanel"));
		PopUp("Bogus");
		Click("PopUpButton");
		Wait(0.3f);
		Assert.True(Shown("PopUp(Clone)"));
	}

	/// <summary>
	/// Each known action must close its pop-up within 0.3 seconds; the action name is the failure
	/// message.
	/// </summary>
	static void Act (string action) {
		PopUp(action);
		Click("PopUpButton");
		Wait(0.3f);
		Assert.False(Shown("PopUp(Clone)"), action);
	}

	[Fact]
	public void DoorTriggersOnceAndOnlyForThePlayer () {
		PlayLevel(1);
		Find<LevelOrganizer>("LevelOrganizer").InstantiateEnmey(0);
		Animator door = Find<Animator>("Door0");
		Send("Door0", "OnTriggerEnter", Find<Collider>("Enemy(Clone)"));
		Assert.False(door.enabled);
		Send("Door0", "OnTriggerEnter", Find<Collider>("Player"));
		Assert.True(door.enabled);
		door.enabled = false;
		Send("Door0", "OnTriggerEnter", Find<Collider>("Player"));
		Assert.False(door.enabled);
	}

	[Fact]
	public void HackAndRescueCompleteOnlyTheirOwnLevelType () {
		PlayLevel(1);
		Send("Computer", "ComputerHackedEvent");
		Send("HostageRoom", "RescueEvent");
		Wait(2.5f);
		Assert.False(Shown("LevelCompletePanel"));
		Assert.True(Find<Animator>("Hostage").GetBool("Rescue"));
		PlayLevel(5);
		Send("HostageRoom", "RescueEvent");
		Wait(1.9f);
		Assert.False(Shown("LevelCompletePanel"));
		Wait(0.2f);
		Assert.True(Shown("LevelCompletePanel"));
	}

	[Fact]
	public void GeocodeWithoutAResultKeepsTheStoredCountry () {
		WithWebServices("0,-30");
		Assert.Equal("DE", PlayerPrefs.GetString("Country"));
		Assert.Contains("ZERO_RESULTS", Text("Status"));
	}
}
