/*
 * Keeps the game's shared state on one component reached through the static Instance. Awake sets
 * Instance, then loads settings.json and userdata.json from the persistent data folder into the
 * fields. Start hands the ads-removed flag to the ads, and Update turns each press of the back key
 * into the OnEscapeButtonPressed event, which windows such as GameController join while enabled.
 * OpenWindow is the one switch between windows, mapping each VallarixWindows value to a controller
 * field set by the scene. SaveUserData and LoadUserData use the same JSON keys, so a save reads
 * back as written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Boomlagoon.JSON;
using UnityEngine;

/// <summary>
/// The game's main component: it holds the windows, the settings, the car catalogue and the
/// player's save, switches windows and passes the back key on.
/// </summary>
public class Vallarix : MonoBehaviour 
{
	//-------------------------------
	// Fields
	//-------------------------------

	public static Vallarix Instance;

	/// <summary>
	/// Set by whatever builds the scene; GetWindow hands out their game objects.
	/// </summary>
	[Header("Windows")]
	public MainMenuController MainMenuController;
	public LevelSelectionController LevelSelectionController;
	public GameController GameController;
	public PauseMenuController PauseMenuController;
	public GameOverMenuController GameOverMenuController;
	public GarageController GarageController;
	public StoreController StoreController;
	public OptionsController OptionsController;

	/// <summary>
	/// No VallarixWindows value names it, so OpenWindow never opens or closes it.
	/// </summary>
	[Header("Overlays")]
	public GameObject LoadingScreen;

	[Header("Settings")]
	public bool IsSoundOn = true;
	public bool IsMusicOn = true;
	public bool IsTouchSteering = true;
	public bool IsAutoAcceleration = true;
	/// <summary>
	/// Subtracted from the tilt before steering: with 0.1 here, a tilt x of 0.35 gives (0.35 - 0.1)
	/// * 2 = 0.5 in GameController.Update.
	/// </summary>
	public float SteeringCalibration;

	/// <summary>
	/// Replaced by a new object on every LoadUserData.
	/// </summary>
	public UserData UserData;

	/// <summary>
	/// The car catalogue; a car's index is its CarId. Stats are multiples of 5, and the upgrade
	/// factors make every upgrade price whole.
	/// </summary>
	public List<Car> Cars = new List<Car>
	{
		new Car { CarId = 0, CarName = "Compact", Price = 0, Speed = 30, Braking = 30, Handling = 35, SpeedUpgrade = 0.25f, BrakingUpgrade = 0.25f, HandlingUpgrade = 0.25f, AvailableColors = new[] { 0, 1, 2, 3 } },
		new Car { CarId = 1, CarName = "Hatchback", Price = 1000, Speed = 40, Braking = 35, Handling = 40, SpeedUpgrade = 0.5f, BrakingUpgrade = 0.5f, HandlingUpgrade = 0.5f, AvailableColors = new[] { 4, 5, 6, 7 } },
		new Car { CarId = 2, CarName = "Sedan", Price = 10000, Speed = 50, Braking = 45, Handling = 45, SpeedUpgrade = 0.75f, BrakingUpgrade = 0.75f, HandlingUpgrade = 0.75f, AvailableColors = new[] { 3, 2, 7, 0 } },
		new Car { CarId = 3, CarName = "Coupe", Price = 25000, Speed = 60, Braking = 55, Handling = 60, SpeedUpgrade = 1f, BrakingUpgrade = 1f, HandlingUpgrade = 1f, AvailableColors = new[] { 1, 4, 5, 3 } },
		new Car { CarId = 4, CarName = "Roadster", Price = 60000, Speed = 75, Braking = 70, Handling = 70, SpeedUpgrade = 1.25f, BrakingUpgrade = 1.25f, HandlingUpgrade = 1.25f, AvailableColors = new[] { 6, 0, 2, 4 } },
		new Car { CarId = 5, CarName = "Supercar", Price = -1, Speed = 90, Braking = 85, Handling = 90, SpeedUpgrade = 1.5f, BrakingUpgrade = 1.5f, HandlingUpgrade = 1.5f, AvailableColors = new[] { 7, 3, 1, 5 } }
	};



	//-------------------------------
	// Events
	//-------------------------------

	public static event Action OnEscapeButtonPressed;



	//-------------------------------
	// Properties
	//-------------------------------

	/// <summary>
	/// A value past the last language wraps to the first; the texts follow at once.
	/// </summary>
	public Languages CurrentLanguage
	{
		get
		{
			// The first use builds PanLocManager, which reads Localization.txt.
			return PanLocManager.Instance.Language;
		}
		set
		{
			// Negative values fall back too: (Languages)3 and (Languages)-1 both become en.
			PanLocManager.Instance.Language = Enum.IsDefined(typeof(Languages), value) ? value : (Languages)0;
		}
	}



	//-------------------------------
	// MonoBehaviour Methods
	//-------------------------------

	void Awake()
	{
		// Set before the loads, since GameController and the game modes reach this component only
		// through Instance.
		Instance = this;
		LoadSettings();
		LoadUserData();
	}

	void Start()
	{
		// Runs in Start, after Awake has loaded the save that holds IsAdsRemoved.
		VallarixAdmob.Initialize(UserData.IsAdsRemoved);
	}

	void Update()
	{
		// GetKeyDown fires once per press; the null check covers an event with no subscribers,
		// which would otherwise throw.
		if (Input.GetKeyDown(KeyCode.Escape) && OnEscapeButtonPressed != null)
			OnEscapeButtonPressed();
	}



	//-------------------------------
	// Methods
	//-------------------------------

	/// <summary>
	/// Opens one window and closes the others; the pause and game over menus open over the race,
	/// which stays active.
	/// </summary>
	public void OpenWindow(VallarixWindows window)
	{
		var isOverGame = window == VallarixWindows.PauseMenu || window == VallarixWindows.GameOverMenu;
		foreach (VallarixWindows other in Enum.GetValues(typeof(VallarixWindows)))
		{
			// For PauseMenu, every window but PauseMenu and Game closes; ResumeGame's
			// OpenWindow(Game) then closes PauseMenu.
			if (other != window && !(isOverGame && other == VallarixWindows.Game))
				GetWindow(other).SetActive(false);
		}
		GetWindow(window).SetActive(true);
	}

	private GameObject GetWindow(VallarixWindows window)
	{
		switch (window)
		{
			case VallarixWindows.MainMenu:
				return MainMenuController.gameObject;
			case VallarixWindows.LevelSelection:
				return LevelSelectionController.gameObject;
			case VallarixWindows.Game:
				return GameController.gameObject;
			case VallarixWindows.PauseMenu:
				return PauseMenuController.gameObject;
			case VallarixWindows.GameOverMenu:
				return GameOverMenuController.gameObject;
			case VallarixWindows.Garage:
				return GarageController.gameObject;
			case VallarixWindows.Store:
				return StoreController.gameObject;
			// Options and any value without its own case land here.
			default:
				return OptionsController.gameObject;
		}
	}

	public void NotEnoughtMoney()
	{
		InformationScreenController.Initialize(Loc.Information_Failed_, Loc.Information_Not_Enought_Money, false);
	}

	/// <summary>
	/// Reads the settings.json that OptionsController.SaveSettings writes, by the same keys.
	/// </summary>
	void LoadSettings()
	{
		var path = Path.Combine(Application.persistentDataPath, "settings.json");
		// Without the file, the field defaults stay: sound, music, touch steering and auto
		// acceleration all on.
		if (!File.Exists(path))
			return;
		var settings = JSONObject.Parse(File.ReadAllText(path));
		IsSoundOn = settings.GetBoolean("IsSoundOn");
		IsMusicOn = settings.GetBoolean("IsMusicOn");
		IsTouchSteering = settings.GetBoolean("IsTouchSteering");
		IsAutoAcceleration = settings.GetBoolean("IsAutoAcceleration");
		// Stored as a number, read as a double, cast to int, then passed through the
		// CurrentLanguage setter, so an unknown number becomes en.
		CurrentLanguage = (Languages)(int)settings.GetNumber("CurrentLanguage");
		SteeringCalibration = (float)settings.GetNumber("SteeringCalibration");
	}

	public void SaveUserData()
	{
		var cars = new JSONArray();
		// Cars are written as an array of objects; the dictionary key is not written, since
		// LoadUserData rebuilds it from CarId.
		foreach (var userCar in UserData.Cars.Values)
		{
			var car = new JSONObject();
			car.Add("CarId", new JSONValue(userCar.CarId));
			car.Add("Speed", new JSONValue(userCar.Speed));
			car.Add("Braking", new JSONValue(userCar.Braking));
			car.Add("Handling", new JSONValue(userCar.Handling));
			car.Add("SelectedColorIndex", new JSONValue(userCar.SelectedColorIndex));
			cars.Add(new JSONValue(car));
		}
		var highscores = new JSONObject();
		// High scores are written as one object keyed by mode name, for example Straight and
		// Challenging.
		foreach (var highscore in UserData.Highscores)
			highscores.Add(highscore.Key, new JSONValue(highscore.Value));

		var data = new JSONObject();
		data.Add("Money", new JSONValue(UserData.Money));
		data.Add("SelectedCar", new JSONValue(UserData.SelectedCar));
		data.Add("GameCount", new JSONValue(UserData.GameCount));
		data.Add("IsAdsRemoved", new JSONValue(UserData.IsAdsRemoved));
		data.Add("IsDoubleMoney", new JSONValue(UserData.IsDoubleMoney));
		data.Add("Cars", new JSONValue(cars));
		data.Add("Highscores", new JSONValue(highscores));
		// The whole file is rewritten on each call.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "userdata.json"), data.ToString());
	}

	/// <summary>
	/// Without a save, a new player: the first car owned with its catalogue stats and colour 0 and
	/// selected, both high scores 0, no races and no money.
	/// </summary>
	public void LoadUserData()
	{
		var path = Path.Combine(Application.persistentDataPath, "userdata.json");
		// A fresh UserData on each call, so loading twice does not run into keys already added.
		UserData = new UserData();
		if (!File.Exists(path))
		{
			var car = Cars[0];
			// The first catalogue car, owned at its stock stats: Speed 30, Braking 30, Handling
			// 35.
			UserData.Cars.Add(0, new UserCar { CarId = car.CarId, Speed = car.Speed, Braking = car.Braking, Handling = car.Handling, SelectedColorIndex = 0 });
			// The keys are the GameModeType names, matching what SaveUserData writes for high
			// scores.
			UserData.Highscores.Add(GameModeType.Straight.ToString(), 0);
			UserData.Highscores.Add(GameModeType.Challenging.ToString(), 0);
			return;
		}

		var data = JSONObject.Parse(File.ReadAllText(path));
		UserData.Money = (int)data.GetNumber("Money");
		UserData.SelectedCar = (int)data.GetNumber("SelectedCar");
		UserData.GameCount = (int)data.GetNumber("GameCount");
		UserData.IsAdsRemoved = data.GetBoolean("IsAdsRemoved");
		UserData.IsDoubleMoney = data.GetBoolean("IsDoubleMoney");
		foreach (var value in data.GetArray("Cars"))
		{
			var car = value.Obj;
			// The dictionary key is the saved CarId; two cars with the same CarId make Add throw.
			UserData.Cars.Add((int)car.GetNumber("CarId"), new UserCar
			{
				CarId = (int)car.GetNumber("CarId"),
				Speed = (int)car.GetNumber("Speed"),
				Braking = (int)car.GetNumber("Braking"),
				Handling = (int)car.GetNumber("Handling"),
				SelectedColorIndex = (int)car.GetNumber("SelectedColorIndex")
			});
		}
		// Any saved mode name is kept, including ones GameModeType lacks.
		foreach (var highscore in data.GetObject("Highscores"))
			UserData.Highscores.Add(highscore.Key, (int)highscore.Value.Number);
	}
}
