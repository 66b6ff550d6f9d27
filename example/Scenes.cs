// The game's scenes, built in code as the Unity editor would hold them: the objects that the scripts'
// fields reference, with the values a designer would set, and each button wired to its handler.
// Art and sounds are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Every builder here runs inside EngineHost.LoadScene while building is set, so AddComponent and
/// SetActive wake no script. Awake and OnEnable come only after the whole scene exists. That is why
/// fields can be wired below in any order, even before the objects they point at are finished.
/// </summary>
public static class Scenes {

	/// <summary>The PopUp prefab of the menu last built: scripts instantiate it and call setPopUp.</summary>
	public static GameObject PopUpPrefab;

	/// <summary>
	/// This must run before any of these names is loaded, because loading an unregistered name only
	/// logs an error. MainMenuScene and MainMenu build the same menu on its main panel, while
	/// MissionSelection builds it opened on the mission panel.
	/// </summary>
	public static void Register () {
		EngineHost.RegisterScene("Startup", Startup);
		EngineHost.RegisterScene("MainMenuScene", () => Menu(false));
		EngineHost.RegisterScene("MainMenu", () => Menu(false));
		EngineHost.RegisterScene("MissionSelection", () => Menu(true));
		EngineHost.RegisterScene("PlayScene", Play);
	}

	/// <summary>
	/// This gives ten levels numbered from 1. Level 3 is the hack and level 5 the rescue, both with
	/// zero suspects. Every other level n is an apprehend level with n suspects, so level 7 asks
	/// for 7. A new array is built on each call.
	/// </summary>
	public static KS_Controller.LevelDescription[] Levels () {
		return Enumerable.Range(1, 10).Select(n => n == 3 ? Level(KS_Controller.LevelTypes.ComputerHack, "Level 3: Mainframe", "Reach the computer and hack it", "The terminal is behind the second door", 0)
			: n == 5 ? Level(KS_Controller.LevelTypes.Rescue, "Level 5: Hostages", "Free the hostages held in the warehouse", "Open the hostage room", 0)
			: Level(KS_Controller.LevelTypes.Apprehend, "Level " + n + ": Street Chase", "Apprehend the fleeing suspects", "They come in waves through the doors", n)).ToArray();
	}

	static KS_Controller.LevelDescription Level (KS_Controller.LevelTypes type, string title, string message, string hint, int suspects) {
		return new KS_Controller.LevelDescription { type = type, title = title, message = message, hint = hint, suspects = suspects };
	}

	/// <summary>
	/// The object's own flag is set after parenting. A child whose parent is inactive still counts
	/// as inactive through activeInHierarchy, whatever its own flag says.
	/// </summary>
	static GameObject Go (string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static Text Label (string name, GameObject parent, string text = "") {
		Text label = Go(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The listener is a plain delegate. EngineHost.Click runs it only while the button's object is
	/// active in the hierarchy and the button is interactable and enabled, so a button created
	/// inactive cannot be clicked until it is shown.
	/// </summary>
	static Button Btn (string name, GameObject parent, UnityAction onClick, bool active = true) {
		Button button = Go(name, parent, active).AddComponent<Button>();
		button.onClick.AddListener(onClick);
		return button;
	}

	static Image Img (string name, GameObject parent) {
		return Go(name, parent).AddComponent<Image>();
	}

	/// <summary>
	/// Each call makes a fresh 4 by 4 sprite with a centred pivot, so only the name tells two
	/// sprites apart, for example StarOn from StarOff.
	/// </summary>
	static Sprite Art (string name) {
		Sprite sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f), 100);
		sprite.name = name;
		return sprite;
	}

	/// <summary>
	/// This is a root object used only as a position marker, since scripts read its transform.
	/// </summary>
	static Transform Point (string name, float x, float y, float z) {
		Transform point = Go(name).transform;
		point.position = new Vector3(x, y, z);
		return point;
	}

	static void Startup () {
		GameObject loading = Go("LoadingScreen");
		// The loading script gets its bar image, while the LOADING text is held by no field.
		loading.AddComponent<PlayServiceStartup>().Bar = Img("LoadingBar", loading);
		Label("LoadingText", loading, "LOADING");
	}

	/// <summary>
	/// openOnMissions chooses whether the main panel or the mission panel starts active. The
	/// matching back control, BackExit or BackFromMissions, follows the same flag, so each screen
	/// and its back control start in step.
	/// </summary>
	static void Menu (bool openOnMissions) {
		GameObject gc = Go("GameController");
		SoundController sound = gc.AddComponent<SoundController>();
		sound.audioOthers = gc.AddComponent<AudioSource>();
		sound.audioMusic = gc.AddComponent<AudioSource>();
		sound.clickClip = new AudioClip("Click");
		sound.mainMenuMusic = new AudioClip("MainMenuMusic");
		// Fading is added disabled. The frame loop gives a disabled script neither Start nor
		// Update until something enables it.
		gc.AddComponent<Fading>().enabled = false;
		gc.AddComponent<GameController>().soundController = sound;
		// One level list feeds both KS_Controller and the mission panel's suspect counts further
		// down, so the two agree index by index.
		KS_Controller.LevelDescription[] levels = Levels();
		Go("LevelController").AddComponent<KS_Controller>().levels = levels;

		GameObject mainCamera = Go("MainCamera");
		// The tag lets scripts find this camera by tag.
		mainCamera.tag = "MainCamera";
		mainCamera.transform.position = new Vector3(0, 1, -10);
		GameObject canvas = Go("Canvas");
		canvas.transform.position = new Vector3(0, 1, 0);
		canvas.AddComponent<CanvasLookAt>().tag = "MainCamera";

		GameObject topBar = Go("TopBar", canvas);
		TopBarUI top = topBar.AddComponent<TopBarUI>();
		top.totalCashText = Label("TotalCash", topBar);
		// The store panel starts hidden. It is opened by the top bar's Store button, closed by
		// StoreClose, and later shared with the stage grid as its StoreUI.
		top.storePanel = Go("StorePanel", canvas, false);
		Label("StoreTitle", top.storePanel, "STORE");
		Btn("StoreClose", top.storePanel, () => top.storePanel.SetActive(false));
		Btn("Store", topBar, top.StoreBtnPressed);

		UIHandler ui = Go("UIHandler").AddComponent<UIHandler>();
		// Only the starting panel is active. The vehicle and missile screens start hidden and are
		// switched on by the handlers.
		ui.mainMenuPanel = Go("MainMenuPanel", canvas, !openOnMissions);
		ui.missionSelectionPanel = Go("MissionSelectionPanel", canvas, openOnMissions);
		ui.vehicleSelectionPanel = Go("VehicleSelectionPanel", canvas, false);
		ui.missileScreenUI = Go("MissileScreen", canvas, false);

		// Mission selection.
		GameObject mp = ui.missionSelectionPanel;
		MissionSelectionUIController missions = mp.AddComponent<MissionSelectionUIController>();
		missions.missionhover_color = new[] { new Color(1, 1, 1, 1), new Color(1, 0.8f, 0, 1) };
		// totalMissions, both arrays and the loop bound all use 2, so changing the mission count
		// means changing all four, because mission m is stored at index m - 1.
		missions.totalMissions = 2;
		missions.mission_Img = new GameObject[2];
		missions.missionLock_Img = new GameObject[2];
		for (int m = 1; m <= 2; m++) {
			// The copy gives each lambda its own number. A lambda capturing m would share the loop
			// variable and see 3 for every button once the loop ends.
			int mission = m;
			GameObject missionButton = Btn("Mission" + m, mp, () => missions.MissionClicked(mission)).gameObject;
			missionButton.AddComponent<Image>();
			missions.mission_Img[m - 1] = missionButton;
			// Each lock marker is a hidden child of its own mission button, so it is shown or
			// hidden along with that button.
			missions.missionLock_Img[m - 1] = Go("Mission" + m + "Lock", missionButton, false);
		}
		missions.clickClip = new AudioClip("Click");
		missions.totalLevel_txt = Label("LevelCount", mp);
		missions.Msg = Label("Suspects", mp);
		// These are the suspect counts in level order. With Levels() this gives 1, 2, 0, 4, 0, 6,
		// 7, 8, 9, 10, because the hack and rescue levels have none.
		missions.NoOfTargetToKill = levels.Select(l => l.suspects).ToArray();
		missions.title = Label("LevelTitle", mp);
		missions.message = Label("LevelMessage", mp);
		missions.hint = Label("LevelHint", mp);
		missions.scoreText = Label("LevelScore", mp);
		missions.circleBar = Img("LevelFill", mp);
		missions.starImage = Art("StarOn");
		missions.starOff = Art("StarOff");
		missions.rank = new[] { Img("Star1", mp), Img("Star2", mp), Img("Star3", mp) };
		missions.nextBtn = Btn("Continue", mp, missions.ContinuePressed).gameObject;
		// lockBtn holds the object of a LOCKED label rather than a Button.
		missions.lockBtn = Label("Locked", mp, "LOCKED").gameObject;
		Btn("LevelLeft", mp, missions.LeftArrowPressed);
		Btn("LevelRight", mp, missions.RightArrowPressed);
		Btn("Home", mp, missions.homePressed);

		// Robot store.
		GameObject vp = ui.vehicleSelectionPanel;
		VehicleSelection store = vp.AddComponent<VehicleSelection>();
		store.parent = vp;
		store.totalcoin_txt = Label("RobotStoreCash", vp);
		// There are five robots, cheapest first. Robot gives each one a single value for all four
		// stats, out of a total of 100. The value rises by 10, from 20 for Scout to 60 for
		// Warlord, and prices run from 0 to 55000.
		store.weaponStore = new VehicleSelection.WeaponStore {
			clipSizeImage = Img("ClipSizeBar", vp), damageImage = Img("DamageBar", vp), fireRateImage = Img("FireRateBar", vp), rangeImage = Img("RangeBar", vp),
			clipSizeText = Label("ClipSize", vp), damageText = Label("Damage", vp), fireRateText = Label("FireRate", vp), rangeText = Label("Range", vp),
			priceText = Label("Price", vp), nameText = Label("RobotName", vp),
			detail = new[] { Robot("Scout", 0, 20), Robot("Brawler", 1500, 30), Robot("Enforcer", 10000, 40), Robot("Titan", 25000, 50), Robot("Warlord", 55000, 60) }
		};
		// price_txt is the same object as the priceText label, so showing or hiding either one
		// affects both.
		store.price_txt = store.weaponStore.priceText.gameObject;
		store.BuyBtn = Btn("Buy", vp, store.RobotPurchesedButton).gameObject;
		store.raceBtn = Btn("Race", vp, store.PlayBtnPressed).gameObject;
		store.lockImg = Label("RobotLocked", vp, "LOCKED").gameObject;
		// The numbers 1 to 4 follow the button names in array order: clip size, damage, range,
		// fire rate. This differs from the field order of WeaponStore.
		store.upgradButton = new[] {
			Btn("UpgradeClipSize", vp, () => store.UpgardeButton(1)), Btn("UpgradeDamage", vp, () => store.UpgardeButton(2)),
			Btn("UpgradeRange", vp, () => store.UpgardeButton(3)), Btn("UpgradeFireRate", vp, () => store.UpgardeButton(4))
		};
		// The confirm pop-up starts hidden inside the store panel. The confirm label is a child of
		// the Yes button, so it hides with that button.
		store.PopUp = Go("ConfirmPopUp", vp, false);
		store.titleText = Label("ConfirmTitle", store.PopUp);
		store.descriptionText = Label("ConfirmMessage", store.PopUp);
		store.buttonText = Label("ConfirmYesLabel", Btn("ConfirmYes", store.PopUp, store.PopUpButton).gameObject);
		Btn("ConfirmNo", store.PopUp, store.ClosePopUp);
		Btn("RobotLeft", vp, store.LeftArrowPressed);
		Btn("RobotRight", vp, store.RightArrowPressed);
		Btn("Back", vp, store.BackBtnPressed);
		// Five store robots are built, one per detail entry by index. They are inactive root
		// objects outside the canvas, so they do not follow the store panel's visibility and stay
		// hidden until a script activates them.
		store.vehicleList = Enumerable.Range(0, 5).Select(i => StoreRobot("Robot" + i)).ToArray();

		// The missile screen's level grid.
		GameObject ms = ui.missileScreenUI;
		LevelUIController grid = ms.AddComponent<LevelUIController>();
		// Each of the ten stage buttons gets an inactive lock child, and stagesArray holds those
		// lock objects, not the buttons. All ten buttons call the same grid.Play.
		grid.stagesArray = Enumerable.Range(1, 10).Select(n => Go("Stage" + n + "Lock", Btn("Stage" + n, ms, grid.Play).gameObject)).ToArray();
		grid.loadingPanel = Go("LoadingPanel", ms, false);
		Label("Loading", grid.loadingPanel, "LOADING...");
		grid.StoreUI = top.storePanel;

		// The back controls sit on the canvas outside the panels, and their starting flags mirror
		// the panel flags above. BackExit carries no Button.
		ui.backExitBtn = Go("BackExit", canvas, !openOnMissions);
		// This button calls the same homePressed as the Home button inside the mission panel, so
		// both leave the missions screen the same way.
		ui.backMissionSelectionBtn = Btn("BackFromMissions", canvas, missions.homePressed, openOnMissions).gameObject;
		ui.backVehicleScreenBtn = Btn("BackFromRobots", canvas, store.BackBtnPressed, false).gameObject;
		ui.backMissileScreenBtn = Btn("BackFromStages", canvas, grid.BackClicked, false).gameObject;

		// Options.
		GameObject op = Go("OptionsPanel", canvas, false);
		OptionsUIController options = op.AddComponent<OptionsUIController>();
		// Index 0 is the On sprite and index 1 the Off sprite.
		options.onOffSprite = new[] { Art("On"), Art("Off") };
		// The Image is added to the button's own object, so Music and Sound are the images on the
		// clickable objects.
		options.Music = Btn("Music", op, options.MusicClicked).gameObject.AddComponent<Image>();
		options.Sound = Btn("Sound", op, options.SoundClicked).gameObject.AddComponent<Image>();
		options.carControl_lbl = Label("Steering", op);
		Btn("SteeringLeft", op, options.LeftArrowClick);
		Btn("SteeringRight", op, options.RightArrowClick);
		Btn("OptionsBack", op, options.BackPressed);
		options.mainMneu = ui.mainMenuPanel;

		// Daily login bonus.
		GameObject bonusPanel = Go("DailyBonusPanel", canvas, false);
		DailyBonusUiController bonus = bonusPanel.AddComponent<DailyBonusUiController>();
		// These are the rewards for days 1 to 7, rising from 100 to 1000, one per day button by
		// index.
		bonus.RewardAmount = new List<int> { 100, 200, 300, 400, 500, 750, 1000 };
		// Index i of claims goes to the button named Day(i+1), so Day1 calls RewardCollected_Day1
		// and Day7 calls RewardCollected_Day7.
		UnityAction[] claims = { bonus.RewardCollected_Day1, bonus.RewardCollected_Day2, bonus.RewardCollected_Day3, bonus.RewardCollected_Day4, bonus.RewardCollected_Day5, bonus.RewardCollected_Day6, bonus.RewardCollected_Day7 };
		// Each day button gets a hidden COLLECTED label and an Amount label as children.
		// RewardImages holds the seven buttons in day order.
		bonus.RewardImages = Enumerable.Range(0, 7).Select(i => {
			Button day = Btn("Day" + (i + 1), bonusPanel, claims[i]);
			Label("Day" + (i + 1) + "Collected", day.gameObject, "COLLECTED").gameObject.SetActive(false);
			Label("Day" + (i + 1) + "Amount", day.gameObject);
			return day;
		}).ToList();
		// As a prefab the coin effect is never active, found or updated. Scripts are left to
		// instantiate copies of it.
		bonus.CoinsEffect = EngineHost.Prefab(Go("CoinsEffect"));
		bonus.CoinSound = new AudioClip("Coins");
		Btn("DailyBonusClose", bonusPanel, bonus.ClosePress);
		// The checker sits on its own active root, so it runs while the bonus panel it holds is
		// still hidden.
		Go("DailyBonus").AddComponent<CheckDailyBonuns>().DailyBonus = bonusPanel;

		// Daily spin.
		Go("DailySpinManager").AddComponent<DailySpinManager>();
		GameObject spinPanel = Go("DailySpinPanel", canvas, false);
		DailySpinUIController spin = spinPanel.AddComponent<DailySpinUIController>();
		spin.wheel = Go("Wheel", spinPanel).transform;
		// There are six wheel segments, each given as id, chance in percent and angle. The chances
		// add up to 40 + 25 + 15 + 10 + 7 + 3 = 100, and the angles step by 60 degrees to cover
		// the full 360. rewards also has six entries.
		spin.bonusItems = new[] { Item(0, 40, 0), Item(1, 25, 60), Item(2, 15, 120), Item(3, 10, 180), Item(4, 7, 240), Item(5, 3, 300) };
		spin.rewards = new[] { 50, 100, 200, 500, 1000, 5000 };
		spin.spinMessage = Label("SpinMessage", spinPanel);
		Btn("Spin", spinPanel, spin.checkAndSpin);
		Btn("SpinClose", spinPanel, () => spinPanel.SetActive(false));

		// Main menu.
		GameObject menu = ui.mainMenuPanel;
		GameObject menuRobot = Go("MenuRobot", menu);
		menuRobot.AddComponent<Animator>();
		menuRobot.AddComponent<MainMenuPlayer>().blendValue = 2;
		// The leaderboard object hangs on the canvas, not on the main menu panel, so it stays
		// active when the main panel is hidden.
		LeaderBoardManager board = Go("LeaderBoard", canvas).AddComponent<LeaderBoardManager>();
		board.hasServices = true;
		board.defaultIcon = new Texture2D(64, 64);
		board.PlayerIcon = Img("PlayerIcon", board.gameObject);
		board.PlayerName = Label("PlayerName", board.gameObject);
		// This reproduces by hand the state that Menu(true) starts in: the main panel and BackExit
		// are hidden, and the mission panel and BackFromMissions are shown.
		Btn("Missions", menu, () => {
			menu.SetActive(false);
			mp.SetActive(true);
			ui.backExitBtn.SetActive(false);
			ui.backMissionSelectionBtn.SetActive(true);
		});
		Btn("Options", menu, () => op.SetActive(true));
		Btn("DailySpin", menu, () => spinPanel.SetActive(true));
		Btn("Leaderboard", menu, board.ShowLeaderBoardUI);
		Btn("Achievements", menu, board.ShowAchievementUI);
		Btn("ResetAchievements", menu, board.ResetAchievements);
		Btn("Share", menu, board.Share);

		Go("Newsletter").AddComponent<WWWFormScore>().Status = Label("Status", canvas);

		// The pop-up is kept out of play and instantiated by scripts. When cloned, listeners that
		// target its own PopUp are re-pointed to the clone's PopUp, so a copy's button acts on
		// that copy.
		GameObject popUp = EngineHost.Prefab(Go("PopUp"));
		PopUp pop = popUp.AddComponent<PopUp>();
		pop.title = Label("PopUpTitle", popUp);
		pop.msg = Label("PopUpMessage", popUp);
		pop.buttonText = Label("PopUpButtonLabel", Btn("PopUpButton", popUp, pop.PopUpAction).gameObject);
		// IntegrationManager.Instance is read once, while the scene is built. Every clone's video
		// button therefore calls that same instance.
		pop.videobtn = Btn("PopUpVideo", popUp, IntegrationManager.Instance.ShowUnityAds_RewardedVideo, false).gameObject;
		pop.clicked = new AudioClip("Click");
		pop.popupSound = new AudioClip("PopUp");
		// This is overwritten on every menu build, so it always points at the prefab of the latest
		// menu scene. The previous prefab is destroyed with its scene.
		PopUpPrefab = popUp;
	}

	/// <summary>
	/// Every stat has a total of 100 and a current value equal to stat. For example, Brawler has 30
	/// of 100 for clip size, damage, fire rate and range.
	/// </summary>
	static VehicleSelection.WeaponDetail Robot (string name, int price, float stat) {
		return new VehicleSelection.WeaponDetail {
			name = name, price = price,
			totalClipSize = 100, currentClipSize = stat, totalDamage = 100, CurrentDamage = stat,
			totalFireRate = 100, CurrentFireRate = stat, totalRange = 100, Currentrange = stat
		};
	}

	static GameObject StoreRobot (string name) {
		GameObject robot = Go(name, null, false);
		robot.AddComponent<Animator>();
		// The agent is disabled, so the frame loop does not tick it until a script enables it.
		robot.AddComponent<NavMeshAgent>().enabled = false;
		UIPlayerControl walk = robot.AddComponent<UIPlayerControl>();
		// Each robot gets its own pair of root marker objects at (0, 0, -1) and (2, 0, 4), named
		// after the robot.
		walk.firstPostion = Point(name + "Point1", 0, 0, -1);
		walk.secondPostion = Point(name + "Point2", 2, 0, 4);
		return robot;
	}

	static BonusItem Item (int id, float percent, float angle) {
		return new BonusItem { ID = id, ProbabilityPercent = percent, Angle = angle };
	}

	static void Play () {
		// SelectedLevel counts from 1, so level 1 reads index 0, and a value outside 1 to 10
		// throws here while the scene is being built. Play builds no GameController, so it relies
		// on GameController.Instance as left by earlier scenes.
		KS_Controller.LevelDescription level = Levels()[GameController.Instance.SelectedLevel - 1];
		GameObject canvas = Go("Canvas");
		KS_Controller controller = Go("LevelController").AddComponent<KS_Controller>();
		// This is a fresh copy of the same ten levels, so level and controller.levels hold equal
		// content.
		controller.levels = Levels();
		controller.hintPanel = Go("HintPanel", canvas, false);
		controller.hintText = Label("Hint", controller.hintPanel);
		Btn("HintClose", controller.hintPanel, () => controller.hintPanel.SetActive(false));
		controller.levelCompletePanel = Go("LevelCompletePanel", canvas, false);
		Label("LevelComplete", controller.levelCompletePanel, "LEVEL COMPLETE");
		// Application.LoadLevel("MainMenu") rebuilds the menu through the MainMenu registration,
		// opening on the main panel.
		Btn("Menu", controller.levelCompletePanel, () => Application.LoadLevel("MainMenu"));

		LevelStartManager start = Go("LevelStart").AddComponent<LevelStartManager>();
		start.FollowObject = Point("StartPoint", 0, 2, 10).gameObject;
		// The start point sits at (0, 2, 10) and is turned 180 degrees about y, so its forward
		// axis points back toward negative z.
		start.FollowObject.transform.eulerAngles = new Vector3(0, 180, 0);
		start.Offset = new Vector3(0, 3, -6);
		start.ObjectToEnable = Go("StartCameraTarget", null, false);
		start.Title = level.title;
		start.Message = level.message;
		start.Hint = level.hint;
		controller.levelStartManager = start;

		LevelOrganizer organizer = Go("LevelOrganizer").AddComponent<LevelOrganizer>();
		// The organizer stays idle, with no Start and no Update, until a script enables it.
		organizer.enabled = false;
		// The two door spawn points mirror each other at x = 5 and x = -5, both at z = 20.
		organizer.doorSpawnPoints = new[] { Point("Spawn0", 5, 0, 20), Point("Spawn1", -5, 0, 20) };
		// The enemy is a prefab, so adding components wakes nothing. When it is cloned,
		// health.ref_EnemyAIController, DisableHealth and HealthBar are re-pointed to the clone's
		// own controller and children.
		organizer.enemyPrefab = EngineHost.Prefab(Go("Enemy"));
		organizer.enemyPrefab.AddComponent<Collider>();
		EnemyHealth health = organizer.enemyPrefab.AddComponent<EnemyHealth>();
		health.ref_EnemyAIController = organizer.enemyPrefab.AddComponent<Enemy_AIController>();
		organizer.enemyPrefab.AddComponent<BurnOutShader>();
		health.DisableHealth = Go("EnemyHealthUI", organizer.enemyPrefab);
		health.HealthBar = Img("EnemyHealthBar", health.DisableHealth);
		health.HitSound = new[] { new AudioClip("Hit1"), new AudioClip("Hit2") };
		controller.levelOrganizer = organizer;

		GameObject gameplayUI = Go("GameplayUI", canvas);
		Label("Objective", gameplayUI, level.message);
		GameObject startUI = Go("StartCameraUI", canvas, false);
		Message_Popup message = Go("StartMessage", canvas).AddComponent<Message_Popup>();
		// The RectTransform is added next to the object's Transform.
		message.gameObject.AddComponent<RectTransform>();
		// The pop-up is placed under the inactive StartCameraUI, so it stays hidden until that UI
		// is shown.
		message.POPUP = Go("MessagePopUp", startUI);
		message.Img = message.POPUP.AddComponent<Image>();
		message.POPUP.AddComponent<TweenPosition>().enabled = false;
		message.Title = Label("MessageTitle", message.POPUP);
		message.Message1 = Label("Message", message.POPUP);
		message.Message2 = Label("MessageHint", message.POPUP);
		Btn("StartLevel", startUI, message.Exit);
		// The gameplay camera starts active and the start camera inactive. The message script
		// holds both, as GameObjectOff and GameObjectOn.
		message.GameObjectOff = Go("GameplayCamera");
		message.GameObjectOn = Go("StartCamera", null, false);
		message.GameplayUI = gameplayUI;
		message.StartCameraUI = startUI;

		GameObject player = Go("Player");
		player.tag = "Player";
		player.AddComponent<Collider>();
		// Door0 and Door1 get door IDs 0 and 1. Computer, GiftBox and HostageRoom all use 0.
		Door("Door0", 0);
		Door("Door1", 1);
		Door("Computer", 0);
		Door("GiftBox", 0);
		// The hostage is its own root object, and its Animator is passed on to the hostage room's
		// controller as an extra animator.
		Door("HostageRoom", 0, Go("Hostage").AddComponent<Animator>());
	}

	/// <summary>
	/// Each door gets a collider and an animator that starts disabled, so the frame loop does not
	/// tick it. The controller is given the door ID, a wave time of 2 seconds and any extra
	/// animators.
	/// </summary>
	static void Door (string name, int doorID, params Animator[] extraAnim) {
		GameObject door = Go(name);
		door.AddComponent<Collider>();
		AnimationController animation = door.AddComponent<AnimationController>();
		animation.doorID = doorID;
		animation.anim = door.AddComponent<Animator>();
		animation.anim.enabled = false;
		animation.waveTime = 2f;
		animation.extraAnim = extraAnim;
	}
}
