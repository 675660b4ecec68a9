using UnityEngine;

/// <summary>
/// Straight Road: up to 4 cars at first and 8 from 10 km on; braking cars keep at least 50 km/h.
/// </summary>
public class GameMode_Straight : GameMode
{
	public static readonly GameMode_Straight Instance = new GameMode_Straight();

	public override void Initialize()
	{
		Aggresiveness = 0;
		MaxCarsInScene = 4;
	}

	public override void PlaceRoad()
	{
		Vallarix.Instance.GameController.PlaceRoad("road_straight");
	}

	/// <summary>
	/// One try for each car: a random lane above the screen, skipped when another car is near.
	/// </summary>
	public override void PlaceCars(int amount)
	{
		for (var i = 0; i < amount; i++)
		{
			var position = new Vector2(GameController.Lanes[Random.Range(0, GameController.Lanes.Length)], Random.Range(420, 1020));
			if (PositionCheck(position))
				PlaceCar(position);
		}
	}

	public override void IncreaseAggresiveness(float distance)
	{
		Aggresiveness = Mathf.Min(distance / 10, 1);
		MaxCarsInScene = 4 + (int)(Aggresiveness * 4);
	}
}
