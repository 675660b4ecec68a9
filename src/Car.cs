/// <summary>
/// One car of the catalogue: its price (-1: not for sale yet), its stats, the price factor of each
/// upgrade and the four keys of GarageController.Colors it comes in.
/// </summary>
public class Car
{
	public int CarId;
	public string CarName;
	public int Price;
	public int Speed;
	public int Braking;
	public int Handling;
	public float SpeedUpgrade;
	public float BrakingUpgrade;
	public float HandlingUpgrade;
	public int[] AvailableColors;
}
