using System.Collections.Generic;

/// <summary>
/// The player's save: money, owned cars by catalogue index, the selected car, races finished,
/// high scores by game mode name and the bought extras.
/// </summary>
public class UserData
{
	public int Money;
	public int SelectedCar;
	public int GameCount;
	public bool IsAdsRemoved;
	public bool IsDoubleMoney;
	public Dictionary<int, UserCar> Cars = new Dictionary<int, UserCar>();
	public Dictionary<string, int> Highscores = new Dictionary<string, int>();
}
