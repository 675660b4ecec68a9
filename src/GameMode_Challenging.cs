using UnityEngine;

/// <summary>
/// Challenging Road: denser traffic, from 6 cars up to 12 at 5 km, closer together; braking cars
/// may stop.
/// </summary>
public class GameMode_Challenging : GameMode
{
	public static readonly GameMode_Challenging Instance = new GameMode_Challenging();

	public override void Initialize()
	{
		Aggresiveness = 0;
		MaxCarsInScene = 6;
	}

	public override void PlaceRoad()
	{
		Vallarix.Instance.GameController.PlaceRoad("road_challenging");
	}

	public override void PlaceCars(int amount)
	{
		for (var i = 0; i < amount; i++)
		{
			var position = new Vector2(GameController.Lanes[Random.Range(0, GameController.Lanes.Length)], Random.Range(420, 820));
			if (PositionCheck(position))
				PlaceCar(position);
		}
	}

	public override void IncreaseAggresiveness(float distance)
	{
		Aggresiveness = Mathf.Min(distance / 5, 1);
		MaxCarsInScene = 6 + (int)(Aggresiveness * 6);
	}
}
