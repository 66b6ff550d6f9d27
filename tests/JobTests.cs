using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, in its order, through the example's scenes.
/// </summary>
public class JobTests : World {

	[Fact]
	public void LoadingBarFollowsTheLoadIntoTheMainMenu () {
		EngineHost.LoadScene("Startup");
		// The bar mirrors the asynchronous load of the main menu: three frames in, it is at half,
		// and two frames more bring the progress to 1, when the scene switches.
		EngineHost.RunFrames(3);
		Assert.Equal(0.5f, Find<Image>("LoadingBar").fillAmount);
		EngineHost.RunFrames(2);
		Assert.Equal("MainMenuScene", EngineHost.LoadedScene);
	}

	[Fact]
	public void DailyBonusOpensOnFirstStartAndPaysTodaysClaim () {
		Menu();
		Wait(1.1f);
		// On a first start only the first day's button is active and interactable; claiming it
		// pays 100 cash, marks day 1 collected, plays the Coins sound and saves 1 as the collected
		// count.
		Assert.Equal(new[] { "Day1" }, Buttons("Day"));
		Click("Day1");
		Assert.Equal("100", Text("TotalCash"));
		Assert.True(Shown("Day1Collected"));
		Assert.True(Logged("[audio] Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentGiftCollected"));
		Assert.True(Shown("CoinsEffect(Clone)"));
		// The coin effect spawned by the claim must be gone within 2.1 seconds.
		Wait(2.1f);
		Assert.False(Shown("CoinsEffect(Clone)"));
	}

	[Fact]
	public void PlaySpinPaysTheRewardAndRecordsTheSavedDay () {
		// Day 3 is the saved login day that the spin should claim and then move past.
		PlayerPrefs.SetInt("DailyLoginDay", 3);
		Menu();
		Click("DailySpin");
		DailySpinUIController spin = Find<DailySpinUIController>("DailySpinPanel");
		// A single item at 100 percent fixes the result: the wheel must come to rest at its 60
		// degree angle and pay rewards[0], so cash goes from 0 to 250.
		spin.bonusItems = new[] { new BonusItem { ID = 0, ProbabilityPercent = 100, Angle = 60 } };
		spin.rewards = new[] { 250 };
		PopUp("playSpin");
		Click("PopUpButton");
		Assert.Equal("250", Text("TotalCash"));
		Assert.Equal(60f, spin.wheel.eulerAngles.z);
		// After the pay-out, the saved day 3 is marked claimed with 1, the day count moves on to 4
		// and the manager no longer offers a spin.
		Assert.Equal(1, PlayerPrefs.GetInt("DailyLoginDay3isClaimed"));
		Assert.Equal(4, PlayerPrefs.GetInt("DailyLoginDay"));
		Assert.False(Find<DailySpinManager>("DailySpinManager").isSpinAvailable);
	}

	[Fact]
	public void OptionsSwitchMusicSoundAndSteeringAndSaveThem () {
		Menu();
		// Each name is clicked in turn with a frame after each; turning music off stops the menu
		// music, which the audio stub logs, and turning it back on leaves the music source
		// playing.
		Click("Options", "Music");
		Assert.True(Logged("[audio] stop MainMenuMusic"));
		Assert.False(Constants.isMusicOn());
		Click("Music");
		Assert.True(GameController.Instance.soundController.audioMusic.isPlaying);
		Click("Sound");
		Assert.False(Constants.isSoundOn());
		// The log is cleared so the next check sees only what the steering click writes: with
		// sound now off, no click sound is logged, and the choice is saved as 1 under the label
		// TILT.
		EngineHost.Log.Clear();
		Click("SteeringRight");
		Assert.False(Logged("[audio] Click"));
		Assert.Equal("TILT", Text("Steering"));
		Assert.Equal(1, PlayerPrefs.GetInt("WhichCarControlSelect"));
	}

	[Fact]
	public void MissionScreenBrowsesLevelsAndContinuesOnlyWhenUnlocked () {
		Menu();
		Click("Missions");
		Assert.Equal("1/10", Text("LevelCount"));
		Assert.Equal("Level 1: Street Chase", Text("LevelTitle"));
		// Moving left from level 1 wraps to the last, level 10, which is locked on a fresh start:
		// its stars are off, Continue is hidden and the lock is shown; moving right wraps back to
		// 1.
		Click("LevelLeft");
		Assert.Equal("10/10", Text("LevelCount"));
		Assert.EndsWith("Suspects: 10", Text("Suspects"));
		Assert.Equal(1f, Find<Image>("LevelFill").fillAmount);
		Assert.Equal("StarOff", Find<Image>("Star1").sprite.name);
		Assert.True(Shown("Locked"));
		Assert.False(Shown("Continue"));
		Click("LevelRight");
		Assert.Equal("1/10", Text("LevelCount"));
		Click("Mission2");
		// The clicked mission button is tinted with a green channel of 0.8.
		Assert.Equal(0.8f, Find<Image>("Mission2").color.g);
		Click("Home");
		Wait(1);
		Assert.True(Shown("MainMenuPanel"));
		OpenStore();
		Assert.True(Shown("VehicleSelectionPanel"));
	}

	[Fact]
	public void StageGridUnlocksTheSavedLevelsAndPlayLoadsTheLevel () {
		// The key "1_" holds the number of unlocked levels: with 3 saved, only Stage1 to Stage3
		// are interactable buttons and stage 4 shows its lock.
		PlayerPrefs.SetInt("1_", 3);
		Menu();
		OpenStages();
		Assert.Equal(new[] { "Stage1", "Stage2", "Stage3" }, Buttons("Stage"));
		Assert.True(Shown("Stage4Lock"));
		Click("Stage3");
		// Playing a stage shows the loading panel first; the play scene must be loaded within 0.2
		// seconds.
		Assert.True(Shown("LoadingPanel"));
		Wait(0.2f);
		Assert.Equal("PlayScene", EngineHost.LoadedScene);
	}

	[Fact]
	public void RobotStoreSellsUpgradesAndPlaysTheChosenRobot () {
		// Worked costs: 2000 cash less the Brawler's price leaves 500, so it costs 1500; once
		// owned its price reads 0; the clip size upgrade then takes 300, leaving 200, and fills
		// its bar to 0.35.
		PlayerPrefs.SetInt("TotalCash", 2000);
		Menu();
		OpenStore();
		Click("RobotRight");
		Assert.Equal("Brawler", Text("RobotName"));
		Click("Buy");
		Assert.Equal("CONFIRMATION", Text("ConfirmTitle"));
		Click("ConfirmYes");
		Assert.Equal("500", Text("TotalCash"));
		Assert.Equal("0", Text("Price"));
		Click("UpgradeClipSize", "ConfirmYes");
		Assert.Equal("200", Text("TotalCash"));
		Assert.Equal(0.35f, Find<Image>("ClipSizeBar").fillAmount, 3);
		Click("Race");
		Wait(1);
		Assert.True(Shown("MissileScreen"));
		// Race opens the missile screen and records the robot on show, index 1, as the selected
		// one.
		Assert.Equal(1, GameController.Instance.SelectedRobot);
	}

	[Fact]
	public void MissilePackPopUpTakesCashAddsMissilesAndCloses () {
		// 2500 less the pack's price leaves 500, and the pack adds three missiles to the three a
		// fresh save starts with, giving 6; the pop-up must be destroyed within 0.3 seconds.
		PlayerPrefs.SetInt("TotalCash", 2500);
		Menu();
		PopUp("MissilePack0");
		Click("PopUpButton", "PopUpButton");
		Assert.Equal("500", Text("TotalCash"));
		Assert.Equal(6, Constants.GetTotalMissile());
		Wait(0.3f);
		Assert.False(Shown("PopUp(Clone)"));
	}

	[Fact]
	public void CompletingTheHighestLevelUnlocksTheNext () {
		PlayerPrefs.SetInt("1_", 3);
		// With 3 levels unlocked, hacking the computer in level 3 completes the highest unlocked
		// level and raises the count to 4; MissionUnLock then saves a key for the selected
		// mission.
		PlayLevel(3);
		Send("Computer", "ComputerHackedEvent");
		Assert.True(Shown("LevelCompletePanel"));
		Assert.Equal(4, GameController.Instance.GetUnlockLevels());
		GameController.Instance.SelectedMission = 2;
		GameController.Instance.MissionUnLock();
		Assert.True(PlayerPrefs.HasKey("Mission_2"));
	}

	[Fact]
	public void WalletFloorsAtZeroAndScoreSharesTheCash () {
		// A fresh save starts with 3 missiles. SetTotalScore adds to the one value that cash and
		// score share, so 300 - 100 leaves 200 cash; negative results floor at 0, as with 3
		// missiles after -5 and 200 cash after -500. Passing 1 to setSound and setMusic turns them
		// off.
		Assert.Equal(3, Constants.GetTotalMissile());
		Constants.SetTotalMissile(-5);
		Assert.Equal(0, Constants.GetTotalMissile());
		Constants.SetTotalCash(300);
		Constants.SetTotalScore(-100);
		Assert.Equal(200, Constants.GetTotalCash());
		Constants.SetTotalCash(-500);
		Assert.Equal(0, Constants.GetTotalScore());
		Assert.True(Constants.isSoundOn() && Constants.isMusicOn());
		Constants.setSound(1);
		Constants.setMusic(1);
		Assert.False(Constants.isSoundOn() || Constants.isMusicOn());
	}

	[Fact]
	public void StartMessageTypesTheLevelTextsAndExitStartsTheLevel () {
		PlayLevel(1);
		Assert.False(Shown("GameplayUI"));
		Assert.True(Shown("StartCameraTarget"));
		// Before the player starts, the gameplay UI is hidden and the start camera sits at (0, 5,
		// 4); the level's title, message and hint are in place within three seconds.
		Assert.Equal("(0.00, 5.00, 4.00)", GameObject.Find("StartCamera").transform.position.ToString());
		Wait(3);
		Assert.Equal("Level 1: Street Chase", Text("MessageTitle"));
		Assert.Equal("\"Apprehend the fleeing suspects\"", Text("Message"));
		Assert.Equal("\"They come in waves through the doors\"", Text("MessageHint"));
		// Start Level hides the start camera UI and, within 1.1 seconds, shows the gameplay UI and
		// enables the level organizer.
		Click("StartLevel");
		Wait(1.1f);
		Assert.True(Shown("GameplayUI"));
		Assert.False(Shown("StartCameraUI"));
		Assert.True(Find<LevelOrganizer>("LevelOrganizer").enabled);
	}

	[Fact]
	public void DoorSpawnsAWaveAfterWaveTimeAndTheGiftPaysAtCompletion () {
		PlayLevel(1);
		// The player's collider opens the door by enabling its animator; the animation event then
		// starts the wave, whose enemy appears between 1.9 and 2.1 seconds later at (5, 0, 20).
		Send("Door0", "OnTriggerEnter", Find<Collider>("Player"));
		Assert.True(Find<Animator>("Door0").enabled);
		Send("Door0", "AnimationEventCall");
		Wait(1.9f);
		Assert.False(Shown("Enemy(Clone)"));
		Wait(0.2f);
		Assert.Equal("(5.00, 0.00, 20.00)", GameObject.Find("Enemy(Clone)").transform.position.ToString());
		// The gift box only announces its 10 cash; the cash is paid when the level completes, here
		// by killing the single enemy of the wave.
		Send("GiftBox", "GiftBoxEvent");
		Assert.Equal("You Collected 10$ Cash", Text("Hint"));
		Find<EnemyHealth>("Enemy(Clone)").TakeDamage(100);
		Assert.Equal(10, Constants.GetTotalCash());
	}

	[Fact]
	public void EnemyHitAlertsTheAIAndDeathCountsTheKillOnce () {
		PlayLevel(2);
		// Two enemies are spawned so that one death cannot complete the level.
		Find<LevelOrganizer>("LevelOrganizer").InstantiateEnmey(0);
		Find<LevelOrganizer>("LevelOrganizer").InstantiateEnmey(1);
		EnemyHealth enemy = Find<EnemyHealth>("Enemy(Clone)");
		// 40 damage out of a health of 100 leaves the bar at 0.6 after a frame, turns the enemy AI
		// to ATTACK and plays the Hit sound.
		enemy.TakeDamage(40);
		EngineHost.Frame();
		Assert.Equal(0.6f, Find<Image>("EnemyHealthBar").fillAmount, 3);
		Assert.Equal(ENEMY_STATE.ATTACK, enemy.ref_EnemyAIController.states);
		Assert.True(Logged("[audio] Hit"));
		// The second hit of 60 kills the enemy; the third lands on a dead enemy and must not count
		// a second kill. The health display is hidden at once and the body deactivated within 1.6
		// seconds.
		enemy.TakeDamage(60);
		enemy.TakeDamage(60);
		Assert.Equal(ENEMY_STATE.DEAD, enemy.ref_EnemyAIController.states);
		Assert.False(enemy.DisableHealth.activeSelf);
		Assert.False(Shown("LevelCompletePanel"));
		Wait(1.6f);
		Assert.False(enemy.gameObject.activeSelf);
	}

	[Fact]
	public void LeaderboardConnectsSubmitsAndShowsAndAchievementsAreKept () {
		Menu();
		// The two clicks submit a score of 100 to the board and show it, as the service stub logs;
		// two frames later the player's name and icon are filled in.
		Click("Leaderboard", "Leaderboard");
		Assert.True(Logged("score 100 submitted to leaderboard_high_score"));
		Assert.True(Logged("leaderboard leaderboard_high_score: "));
		EngineHost.RunFrames(2);
		Assert.Equal(UM_GameServiceManager.Instance.Player.Name, Text("PlayerName"));
		Assert.NotNull(Find<Image>("PlayerIcon").overrideSprite);
		Click("ResetAchievements");
		Find<LeaderBoardManager>("LeaderBoard").SubmitAchievement("first_kill", true, 50);
		Click("Achievements");
		Assert.True(Logged("achievements: first_kill 50"));
		Click("Share");
		Assert.True(Logged("[share]"));
	}

	[Fact]
	public void SignUpSendsOverHttpsTheCountryGeocodedOnThisStart () {
		// German culture writes decimals with a comma, so this checks that the sign-up and
		// geocoding do not depend on culture; it is restored before the asserts. The coordinates
		// 48.85,2.35 geocode to FR, which replaces the stored DE and is sent with the sign-up.
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		string signUps = WithWebServices("48.85,2.35");
		CultureInfo.CurrentCulture = culture;
		Assert.Equal("FR", PlayerPrefs.GetString("Country"));
		Assert.Equal("Coutry FR", Text("Status"));
		Assert.Contains("name=Melvovel email=ana@example.org city=FR", signUps);
	}

	[Fact]
	public void CanvasTurnsToTheTaggedCameraElseTheOneNamedMainCamera () {
		Menu();
		Wait(1.1f);
		// At first the canvas faces the tagged main camera, a turn of 180 degrees; once its tag is
		// changed and the camera named MainCamera moved to (10, 1, 0), it turns to 90 degrees
		// toward that camera.
		Assert.Equal(180f, GameObject.Find("Canvas").transform.eulerAngles.y, 3);
		Find<CanvasLookAt>("Canvas").tag = "Spectator";
		GameObject.Find("MainCamera").transform.position = new Vector3(10, 1, 0);
		Wait(3);
		Assert.Equal(90f, GameObject.Find("Canvas").transform.eulerAngles.y, 3);
	}

	[Fact]
	public void MenuRobotTakesItsPoseOnStartAndOnEachEnable () {
		Menu();
		Animator anim = Find<Animator>("MenuRobot");
		// The pose is a Blend of 2, set on start and set again when the menu panel is re-enabled
		// after the test resets it to 0.
		Assert.Equal(2f, anim.GetFloat("Blend"));
		anim.SetFloat("Blend", 0);
		GameObject menu = GameObject.Find("MainMenuPanel");
		menu.SetActive(false);
		menu.SetActive(true);
		Assert.Equal(2f, anim.GetFloat("Blend"));
	}

	[Fact]
	public void StoreRobotWalksToItsPointsAndBack () {
		Menu();
		OpenStore();
		GameObject robot = GameObject.Find("Robot0");
		UIPlayerControl walk = robot.GetComponent<UIPlayerControl>();
		Animator anim = robot.GetComponent<Animator>();
		// Setting secondPos makes the robot run on its NavMeshAgent to (2, 0, 4), where it
		// switches to idle; firstPos sends it to (0, 0, -1); SetInitialPos puts it back at the
		// origin and disables the agent.
		walk.secondPos = true;
		EngineHost.Frame();
		Assert.True(anim.GetBool("Run"));
		Wait(3);
		Assert.True(anim.GetBool("Idle") && !anim.GetBool("Run"));
		Assert.Equal("(2.00, 0.00, 4.00)", robot.transform.position.ToString());
		walk.firstPos = true;
		Wait(3);
		Assert.Equal("(0.00, 0.00, -1.00)", robot.transform.position.ToString());
		walk.SetInitialPos();
		Assert.Equal("(0.00, 0.00, 0.00)", robot.transform.position.ToString());
		Assert.False(robot.GetComponent<NavMeshAgent>().enabled);
	}
}
