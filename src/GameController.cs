using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The race on the Game window: the player's car, the road, the pool of AI cars, the time, distance
/// and score, pausing and the crash. One pixel a second of speed is one km/h.
/// </summary>
public class GameController : MonoBehaviour
{
	//-------------------------------
	// Fields
	//-------------------------------

	public static bool IsPaused;
	public static bool IsGameOver;
	/// <summary>
	/// The player's speed; the road and the AI cars move down by it.
	/// </summary>
	public static float PixelsPerSecond;

	/// <summary>
	/// The x positions of the four lanes.
	/// </summary>
	public static readonly float[] Lanes = { -180, -60, 60, 180 };

	[Header("Road")]
	public BackgroundItem[] RoadItems;
	/// <summary>
	/// The AI cars placed under the road; they wait here, inactive, until a mode places them.
	/// </summary>
	public List<AiCarItem> AiCarPool;

	[Header("Player")]
	public UISprite PlayerCar;

	[Header("Labels")]
	public UILabel LabelScore;
	public UILabel LabelSpeed;
	public UILabel LabelDistance;

	public List<AiCarItem> ActiveAiCarItems = new List<AiCarItem>();

	private const float PlayerY = -200;
	private const float Acceleration = 40;
	private float _metresOver120;



	//-------------------------------
	// Properties
	//-------------------------------

	public GameMode Mode { get; private set; }
	public GameModeType GameModeType { get; private set; }
	/// <summary>
	/// The whole metres driven over 120 km/h.
	/// </summary>
	public float Score
	{
		get
		{
			return (int)_metresOver120;
		}
	}
	/// <summary>
	/// Seconds since the start of the race.
	/// </summary>
	public float TimePassed { get; private set; }
	/// <summary>
	/// Kilometres driven.
	/// </summary>
	public float Distance { get; private set; }



	//-------------------------------
	// MonoBehaviour Methods
	//-------------------------------

	void OnEnable()
	{
		Vallarix.OnEscapeButtonPressed += OnEscapeButtonPressed;
	}

	void OnDisable()
	{
		Vallarix.OnEscapeButtonPressed -= OnEscapeButtonPressed;
	}

	void Update()
	{
		if (Mode == null || IsPaused || IsGameOver)
			return;

		var userCar = Vallarix.Instance.UserData.Cars[Vallarix.Instance.UserData.SelectedCar];
		// Held acceleration means a finger on the screen; letting go brakes.
		if (Vallarix.Instance.IsAutoAcceleration || Input.touchCount > 0)
			PixelsPerSecond = Mathf.Min(PixelsPerSecond + Acceleration * Time.deltaTime, 120 + 2 * userCar.Speed);
		else
			PixelsPerSecond = Mathf.Max(PixelsPerSecond - (20 + userCar.Braking) * Time.deltaTime, 0);

		float steering;
		if (Vallarix.Instance.IsTouchSteering)
			steering = Input.touchCount == 0 ? 0 : Input.GetTouch(0).position.x < Screen.width / 2 ? -1 : 1;
		else
			steering = Mathf.Clamp((Input.acceleration.x - Vallarix.Instance.SteeringCalibration) * 2, -1, 1);
		var position = PlayerCar.transform.localPosition;
		position.x = Mathf.Clamp(position.x + steering * (100 + 3 * userCar.Handling) * Time.deltaTime, Lanes[0] - 30, Lanes[Lanes.Length - 1] + 30);
		PlayerCar.transform.localPosition = position;

		TimePassed += Time.deltaTime;
		var kilometres = PixelsPerSecond * Time.deltaTime / 3600;
		Distance += kilometres;
		if (PixelsPerSecond > 120)
			_metresOver120 += kilometres * 1000;
		UpdateLabels();

		Mode.IncreaseAggresiveness(Distance);
		Mode.PlaceCars(Mode.MaxCarsInScene - ActiveAiCarItems.Count);

		foreach (var aiCarItem in ActiveAiCarItems)
		{
			if (IsHit(aiCarItem))
			{
				GameOver();
				return;
			}
		}
	}



	//-------------------------------
	// Vallarix Methods
	//-------------------------------

	private void OnEscapeButtonPressed()
	{
		if (Mode == null || IsPaused || IsGameOver)
			return;
		IsPaused = true;
		Vallarix.Instance.OpenWindow(VallarixWindows.PauseMenu);
	}



	//-------------------------------
	// Methods
	//-------------------------------

	/// <summary>
	/// Starts a race anew in the given mode: the AI cars go back to the pool and the player's car
	/// shows the selected car and colour.
	/// </summary>
	public void InitializeGameMode(GameModeType gameModeType)
	{
		foreach (var aiCarItem in ActiveAiCarItems.ToArray())
			RecycleCar(aiCarItem);
		IsPaused = false;
		IsGameOver = false;
		PixelsPerSecond = 0;
		_metresOver120 = 0;
		TimePassed = 0;
		Distance = 0;

		var selectedCar = Vallarix.Instance.UserData.SelectedCar;
		PlayerCar.spriteName = string.Format("car_{0}_{1}", selectedCar + 1, Vallarix.Instance.UserData.Cars[selectedCar].SelectedColorIndex);
		PlayerCar.transform.localPosition = new Vector2(Lanes[1], PlayerY);
		UpdateLabels();

		GameModeType = gameModeType;
		Mode = gameModeType == GameModeType.Straight ? (GameMode)GameMode_Straight.Instance : GameMode_Challenging.Instance;
		Mode.Initialize();
		Mode.PlaceRoad();
	}

	public void ResumeGame()
	{
		IsPaused = false;
		Vallarix.Instance.OpenWindow(VallarixWindows.Game);
	}

	/// <summary>
	/// Takes an AI car from the pool; the mode places and shows it.
	/// </summary>
	public AiCarItem GetCarItem()
	{
		var aiCarItem = AiCarPool.Pop();
		ActiveAiCarItems.Add(aiCarItem);
		return aiCarItem;
	}

	public void RecycleCar(AiCarItem aiCarItem)
	{
		ActiveAiCarItems.Remove(aiCarItem);
		aiCarItem.gameObject.SetActive(false);
		AiCarPool.Add(aiCarItem);
	}

	/// <summary>
	/// Lays the road tiles from the bottom of the screen up, with the mode's sprite.
	/// </summary>
	public void PlaceRoad(string spriteName)
	{
		for (var i = 0; i < RoadItems.Length; i++)
		{
			RoadItems[i].GetComponent<UISprite>().spriteName = spriteName;
			RoadItems[i].transform.localPosition = new Vector2(0, i * 720);
		}
	}

	private bool IsHit(AiCarItem aiCarItem)
	{
		var playerSize = (PlayerCar.collider as BoxCollider).size;
		var aiCarSize = (aiCarItem.collider as BoxCollider).size;
		var offset = aiCarItem.transform.localPosition - PlayerCar.transform.localPosition;
		return Mathf.Abs(offset.x) < (playerSize.x + aiCarSize.x) / 2 && Mathf.Abs(offset.y) < (playerSize.y + aiCarSize.y) / 2;
	}

	private void GameOver()
	{
		IsGameOver = true;
		PixelsPerSecond = 0;
		UpdateLabels();
		Vallarix.Instance.OpenWindow(VallarixWindows.GameOverMenu);
	}

	private void UpdateLabels()
	{
		LabelScore.text = string.Format("{0} {1:0}", Loc.Game_Score_, Score);
		LabelSpeed.text = string.Format("{0:0} km/h", PixelsPerSecond);
		LabelDistance.text = string.Format("{0:n1} km", Distance);
	}
}
