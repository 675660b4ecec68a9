/// <summary>
/// A car the player owns, with its upgraded stats and chosen colour.
/// </summary>
public class UserCar
{
	public int CarId;
	public int Speed;
	public int Braking;
	public int Handling;
	public int SelectedColorIndex;
}
