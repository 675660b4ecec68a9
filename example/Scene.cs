/*
 * Builds the game's object tree in code and answers questions about it for the commands. Build
 * makes an inactive root, and Fill creates every object with Make, Add, Window, Button and Label
 * and sets the fields the game's components read. The root turns on only after that. While
 * building, the windows go into _windows and the dialog and busy overlay are kept apart, because
 * Clickable, OpenWindows and Show read them later. Every read walks the tree through All, depth
 * first, a parent before its children.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's part of the start: builds the objects the game's fields need, under an inactive
/// root as a loaded scene, fills the inspector values, then activates it. Its commands are what a
/// player does on the device.
/// </summary>
public partial class Scene {
	/// <summary>
	/// Each id gets one store button in BuildStore; ids starting with money_pack are marked
	/// consumable.
	/// </summary>
	public static readonly string[] StoreItems = {"money_pack_20k", "money_pack_55k", "money_pack_120k", "money_pack_275k", "double_money", "remove_ads"};

	public GameObject Root;
	/// <summary>
	/// Filled in build order; OpenWindows lists the active ones in that order.
	/// </summary>
	private readonly List<GameObject> _windows = new List<GameObject>();
	/// <summary>
	/// Set in Fill: _dialog is the information screen and _busy the loading overlay. Clickable
	/// reads both, so it needs Build to have run first.
	/// </summary>
	private GameObject _dialog, _busy;

	public static Scene Build() {
		var scene = new Scene();
		scene.Root = new GameObject("UI Root");
		scene.Root.SetActive(false);
		// The interface is laid out in pixels of a 720 high screen; the world is 2 units high.
		scene.Root.transform.localScale = Vector3.one * (1f / 360);
		// Fill runs while the root is inactive, so no component is switched on before its fields
		// are set.
		scene.Fill(scene.Root.transform);
		scene.Root.SetActive(true);
		return scene;
	}

	private void Fill(Transform root) {
		var vallarix = Add<Vallarix>("Vallarix", root);
		var admob = Add<VallarixAdmob>("VallarixAdmob", root);
		// Both ad units are turned on, with an empty, not null, list of test devices.
		admob.UseAndroidBanner = true;
		admob.AndroidBannerPublisherId = "banner-unit";
		admob.UseAndroidInterstitial = true;
		admob.AndroidInterstitialPublisherId = "interstitial-unit";
		admob.AndroidTestDevices = new List<string>();
		Add<VallarixPayment>("VallarixPayment", root);
		Add<VallarixGameCenter>("VallarixGameCenter", root);

		// Made with Add rather than Window, so the loading screen stays active when the root turns
		// on; it still goes into _windows.
		var loading = Add<LoadingController>("Loading", root);
		loading.LoadingTime = 3;
		loading.LoadingBar = Add<UISprite>("LoadingBar", loading.transform);
		_windows.Add(loading.gameObject);

		// Window leaves each controller inactive and tracked; the builder functions fill its
		// fields and hand it back for the Vallarix field.
		vallarix.GameController = BuildGame(Window<GameController>("Game", root));
		vallarix.MainMenuController = Window<MainMenuController>("MainMenu", root);
		Button<Button_MainMenu_Leaderboard>("Leaderboard", vallarix.MainMenuController.transform);
		vallarix.LevelSelectionController = BuildLevelSelection(Window<LevelSelectionController>("LevelSelection", root));
		vallarix.PauseMenuController = Window<PauseMenuController>("PauseMenu", root);
		Button<Button_PauseMenu_Resume>("Resume", vallarix.PauseMenuController.transform);
		vallarix.GameOverMenuController = BuildGameOverMenu(Window<GameOverMenuController>("GameOverMenu", root));
		vallarix.GarageController = BuildGarage(Window<GarageController>("Garage", root));
		vallarix.StoreController = BuildStore(Window<StoreController>("Store", root));
		vallarix.OptionsController = BuildOptions(Window<OptionsController>("Options", root));
		// Add, not Window, so Fill does not switch the information screen off;
		// BuildInformationScreen tracks it as _dialog.
		BuildInformationScreen(Add<InformationScreenController>("InformationScreen", root));
		// The same object serves as Vallarix.LoadingScreen and as the busy overlay that blocks
		// Clickable; it starts off.
		vallarix.LoadingScreen = _busy = Make("LoadingScreen", root);
		vallarix.LoadingScreen.SetActive(false);
		_windows.Add(vallarix.LoadingScreen);
		// The race's window is open behind the loading bar; the others wait closed.
		vallarix.GameController.gameObject.SetActive(true);
	}

	private GameController BuildGame(GameController game) {
		var road = Make("Road", game.transform).transform;
		game.RoadItems = new BackgroundItem[2];
		// Two tiles of 720 px, the screen's height, so PlaceRoad can stack them at y 0 and 720.
		for (var i = 0; i < game.RoadItems.Length; i++) {
			var tile = Add<UISprite>("RoadTile" + i, road);
			tile.height = 720;
			game.RoadItems[i] = tile.gameObject.AddComponent<BackgroundItem>();
		}
		game.AiCarPool = new List<AiCarItem>();
		// Twelve pooled AI cars, each with a BoxCollider because IsHit reads BoxCollider sizes.
		for (var i = 0; i < 12; i++) {
			var aiCar = Add<UISprite>("AiCar" + i, road);
			aiCar.gameObject.AddComponent<BoxCollider>();
			game.AiCarPool.Add(aiCar.gameObject.AddComponent<AiCarItem>());
		}
		game.PlayerCar = Add<UISprite>("PlayerCar", road);
		// The player's box is 50 by 108 px; IsHit compares half of each summed width and height
		// against the centre offsets.
		game.PlayerCar.gameObject.AddComponent<BoxCollider>().size = new Vector3(50, 108, 1);
		game.LabelScore = Label("GameScore", game.transform);
		game.LabelSpeed = Label("GameSpeed", game.transform);
		game.LabelDistance = Label("GameDistance", game.transform);
		return game;
	}

	private LevelSelectionController BuildLevelSelection(LevelSelectionController levelSelection) {
		levelSelection.LabelMoney = Label("LevelSelectionMoney", levelSelection.transform);
		// One button per game mode, named after it, for example StraightRoad with its
		// StraightRoadLocked label hidden.
		foreach (GameModeType mode in Enum.GetValues(typeof(GameModeType))) {
			var button = Button<Button_LevelSelection_SelectGameMode>(mode + "Road", levelSelection.transform);
			button.GameMode = mode;
			button.ComingSoon = Label(mode + "RoadLocked", button.transform);
			button.ComingSoon.gameObject.SetActive(false);
			// Only the Challenging button is kept on the controller.
			if (mode == GameModeType.Challenging) levelSelection.ChallengingRoadButton = button;
		}
		return levelSelection;
	}

	private GameOverMenuController BuildGameOverMenu(GameOverMenuController gameOver) {
		gameOver.InformationAreaHolder = Make("InformationArea", gameOver.transform).transform;
		// This is the only game over label with text at build time; the others start empty.
		gameOver.HighscoreHolder = Label("NewHighscore", gameOver.transform, Loc.GameOverMenu_Highscore_).transform;
		gameOver.ButtonAreaHolder = Make("ButtonArea", gameOver.transform).transform;
		var information = gameOver.InformationAreaHolder;
		gameOver.Label_Score = Label("Score", information);
		gameOver.Label_ScoreMoney = Label("ScoreMoney", information);
		gameOver.Label_Time = Label("Time", information);
		gameOver.Label_TimeMoney = Label("TimeMoney", information);
		gameOver.Label_Distance = Label("Distance", information);
		gameOver.Label_DistanceMoney = Label("DistanceMoney", information);
		gameOver.Label_MoneySum = Label("MoneySum", information);
		gameOver.Label_TotalMoney = Label("TotalMoney", information);
		return gameOver;
	}

	private GarageController BuildGarage(GarageController garage) {
		var transform = garage.transform;
		garage.CarContainer = Make("CarContainer", transform).transform;
		garage.CarSprites = new UISprite[6];
		// Car i sits at x = i * 420 with sprite car_{i+1}_0. For example, Car2 sits at 840 showing
		// car_3_0, the same naming the race uses for the player's car.
		for (var i = 0; i < garage.CarSprites.Length; i++) {
			garage.CarSprites[i] = Add<UISprite>("Car" + i, garage.CarContainer);
			garage.CarSprites[i].transform.localPosition = new Vector2(i * 420, 0);
			garage.CarSprites[i].spriteName = string.Format("car_{0}_0", i + 1);
		}
		garage.LabelMoney = Label("GarageMoney", transform);
		garage.LabelCarName = Label("CarName", transform);
		garage.SliderSpeed = Add<UISprite>("SliderSpeed", transform);
		garage.SliderBraking = Add<UISprite>("SliderBraking", transform);
		garage.SliderHandling = Add<UISprite>("SliderHandling", transform);
		garage.CarLock = Make("CarLock", transform);
		garage.LockLabelBuy = Label("BuyToUnlock", garage.CarLock.transform, Loc.Garage_Buy_To_Unlock).gameObject;
		garage.LockLabelSoon = Label("ComingSoon", garage.CarLock.transform, Loc.Garage_Coming_Soon).gameObject;
		// A label, not a Button: it gets no collider, so Clickable never returns Play.
		garage.ButtonPlay = Label("Play", transform, Loc.Game_Play).gameObject;
		garage.ButtonBuyCar = Button<Button_Garage_BuyCar>("BuyCar", transform);
		garage.ButtonBuyCar.LabelPrice = Label("BuyCarPrice", garage.ButtonBuyCar.transform);
		garage.ButtonNextCar = Button<Button_Garage_NextCar>("NextCar", transform);
		garage.ButtonPreviousCar = Button<Button_Garage_PreviousCar>("PreviousCar", transform);
		// The upgrade buttons go in the LabelXUpgrade fields, each with its price label as a
		// child.
		garage.LabelSpeedUpgrade = Button<Button_Garage_UpgradeSpeed>("UpgradeSpeed", transform);
		garage.LabelSpeedUpgrade.Label = Label("UpgradeSpeedPrice", garage.LabelSpeedUpgrade.transform);
		garage.LabelBrakingUpgrade = Button<Button_Garage_UpgradeBraking>("UpgradeBraking", transform);
		garage.LabelBrakingUpgrade.Label = Label("UpgradeBrakingPrice", garage.LabelBrakingUpgrade.transform);
		garage.LabelHandlingUpgrade = Button<Button_Garage_UpgradeHandling>("UpgradeHandling", transform);
		garage.LabelHandlingUpgrade.Label = Label("UpgradeHandlingPrice", garage.LabelHandlingUpgrade.transform);
		garage.CarColors = new UISprite[4];
		// Four colour buttons with Index 0 to 3, each carrying its own sprite on the same object.
		for (var i = 0; i < garage.CarColors.Length; i++) {
			var color = Button<Button_Garage_Color>("Color" + i, transform);
			color.Index = i;
			garage.CarColors[i] = color.gameObject.AddComponent<UISprite>();
		}
		return garage;
	}

	private StoreController BuildStore(StoreController store) {
		store.AndroidItemList = StoreItems;
		store.LabelMoney = Label("StoreMoney", store.transform);
		foreach (var item in StoreItems) {
			var button = Button<Button_Store_BuyItem>(item, store.transform);
			button.ItemName = item;
			// money_pack_20k through money_pack_275k come out consumable; double_money and
			// remove_ads do not.
			button.IsConsumable = item.StartsWith("money_pack");
			button.PriceLabel = Label(item + "_price", button.transform);
			button.PriceHolder = Add<UISprite>(item + "_priceholder", button.transform);
		}
		return store;
	}

	private OptionsController BuildOptions(OptionsController options) {
		var transform = options.transform;
		// The value labels are siblings of their buttons, not children.
		Button<Button_Options_Sound>("Sound", transform).Label = Label("SoundValue", transform);
		Button<Button_Options_Music>("Music", transform).Label = Label("MusicValue", transform);
		Button<Button_Options_Acceleration>("Acceleration", transform).Label = Label("AccelerationValue", transform);
		var calibrate = Button<Button_Options_Calibrate>("Calibrate", transform);
		var steering = Button<Button_Options_Steering>("Steering", transform);
		steering.Label = Label("SteeringValue", transform);
		// The steering button gets the Calibrate button's object, not its component.
		steering.CalibrateButton = calibrate.gameObject;
		var language = Button<Button_Options_Language>("Language", transform);
		language.Label = Label("LanguageValue", transform);
		language.Flag = Add<UISprite>("LanguageFlag", transform);
		Button<Button_Options_ResetGameData>("ResetGameData", transform);
		Button<Button_Options_RestoreOldPurchases>("RestoreOldPurchases", transform);

		// Nested under Options and left out of _windows, so OpenWindows never lists it; it starts
		// inactive.
		var calibration = Add<CalibrationMenuController>("CalibrationWindow", transform);
		calibration.BarFill = Add<UISprite>("CalibrationBar", calibration.transform);
		calibration.ButtonDone = Button<Button_CalibrationMenu_Done>("Done", calibration.transform).gameObject;
		calibration.gameObject.SetActive(false);
		options.CalibrationWindow = calibration.gameObject;
		return options;
	}

	private void BuildInformationScreen(InformationScreenController information) {
		var transform = information.transform;
		information.Header = Label("InformationHeader", transform);
		information.Content = Label("InformationContent", transform);
		// Fixed width 400 with ResizeHeight, so long text grows downward instead of sideways.
		information.Content.overflowMethod = UILabel.Overflow.ResizeHeight;
		information.Content.width = 400;
		information.ContentContainer = Add<UISprite>("InformationBox", transform);
		information.ButtonContainer = Make("InformationButtons", transform).transform;
		information.ButtonRight = Button<Button_Information_Right>("Yes", information.ButtonContainer).gameObject;
		information.ButtonLeft = Button<Button_Information_Left>("No", information.ButtonContainer).gameObject;
		information.ButtonMiddle = Button<Button_Information_Middle>("Ok", information.ButtonContainer).gameObject;
		// Kept as _dialog: while it is active, Clickable searches only inside it.
		_windows.Add(_dialog = information.gameObject);
	}

	//-------------------------------
	// Building
	//-------------------------------

	private static GameObject Make(string name, Transform parent) {
		var gameObject = new GameObject(name);
		// Reparenting is what puts the object under Root, where All finds it.
		gameObject.transform.parent = parent;
		return gameObject;
	}

	private static T Add<T>(string name, Transform parent) where T : Component, new() {
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Every window starts inactive and is tracked in _windows.
	/// </summary>
	private T Window<T>(string name, Transform parent) where T : Component, new() {
		var window = Add<T>(name, parent);
		window.gameObject.SetActive(false);
		_windows.Add(window.gameObject);
		return window;
	}

	/// <summary>
	/// The collider comes first; IsClickable needs both it and a component with OnClick.
	/// </summary>
	private static T Button<T>(string name, Transform parent) where T : Component, new() {
		var gameObject = Make(name, parent);
		gameObject.AddComponent<BoxCollider>();
		return gameObject.AddComponent<T>();
	}

	/// <summary>
	/// Text defaults to empty, and Show prints no empty label.
	/// </summary>
	private static UILabel Label(string name, Transform parent, string text = "") {
		var label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	//-------------------------------
	// Reading the scene
	//-------------------------------

	/// <summary>
	/// Any object of the scene by name, active or not.
	/// </summary>
	public GameObject Find(string name) {
		// Depth first over all objects, inactive ones too; the first of several equal names wins.
		foreach (var gameObject in All(Root.transform, false)) {
			if (gameObject.name == name) return gameObject;
		}
		return null;
	}

	public T Find<T>(string name) where T : class {
		return Find(name).GetComponent<T>();
	}

	private static IEnumerable<GameObject> All(Transform transform, bool activeOnly) {
		// With activeOnly, an inactive object hides its whole subtree, even children that are
		// themselves active.
		if (activeOnly && !transform.gameObject.activeSelf) yield break;
		yield return transform.gameObject;
		// Enumerating a Transform yields its direct children in order.
		foreach (Transform child in transform) {
			foreach (var gameObject in All(child, activeOnly)) yield return gameObject;
		}
	}

	/// <summary>
	/// The active object of that name that takes clicks: its collider is on and it has OnClick.
	/// The dialog and the busy overlay cover the screen: while the dialog is open only its own
	/// buttons take a click, and while the overlay is open none does.
	/// </summary>
	public GameObject Clickable(string name) {
		// The overlay blocks clicks only while the dialog is closed; with both open, the dialog's
		// buttons still work.
		if (!_dialog.activeSelf && _busy.activeSelf) return null;
		foreach (var gameObject in All((_dialog.activeSelf ? _dialog : Root).transform, true)) {
			// A null name takes the first clickable object in tree order.
			if ((name == null || gameObject.name == name) && IsClickable(gameObject)) return gameObject;
		}
		return null;
	}

	private static bool IsClickable(GameObject gameObject) {
		var collider = gameObject.GetComponent<Collider>();
		// A missing or disabled collider, as DisableButton leaves it, means no click.
		if (collider == null || !collider.enabled) return false;
		var script = gameObject.GetComponent<MonoBehaviour>();
		// Only the MonoBehaviour that GetComponent returns is checked; its OnClick may be public
		// or private.
		return script != null && script.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null;
	}

	public List<string> OpenWindows() {
		var open = new List<string>();
		foreach (var window in _windows) {
			// Entries that compare equal to null, as destroyed Unity objects do, are skipped.
			if (window != null && window.activeSelf) open.Add(window.name);
		}
		return open;
	}

	/// <summary>
	/// The open windows, then each active label with text, each active sprite (name, size and
	/// place) and each active clickable object.
	/// </summary>
	public string Show() {
		var lines = new List<string> {"open: " + string.Join(", ", OpenWindows())};
		var clickable = new List<string>();
		foreach (var gameObject in All(Root.transform, true)) {
			var label = gameObject.GetComponent<UILabel>();
			if (label != null && label.text.Length > 0) lines.Add(string.Format("  {0}: {1}", gameObject.name, label.text));
			var sprite = gameObject.GetComponent<UISprite>();
			// The cast to Vector2 drops z from the printed place.
			if (sprite != null) lines.Add(string.Format("  {0}: sprite {1} {2}x{3} at {4}", gameObject.name, sprite.spriteName, sprite.width, sprite.height, (Vector2) sprite.transform.localPosition));
			// Listed only if click NAME would hit this very object. Buttons under the dialog or
			// overlay, or sharing a name with an earlier object, are left out.
			if (IsClickable(gameObject) && Clickable(gameObject.name) == gameObject) clickable.Add(gameObject.name);
		}
		lines.Add("clickable: " + string.Join(", ", clickable));
		return string.Join(Environment.NewLine, lines);
	}
}
