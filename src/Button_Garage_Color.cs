/*
 * Colour swatch button that stores its Index as the selected colour of the owned car in the middle
 * of the garage and swaps that car's sprite to match.
 */
using UnityEngine;

public class Button_Garage_Color : MonoBehaviour 
{
	//-------------------------------
	// Fields
	//-------------------------------

	public int Index;


	
	//-------------------------------
	// MonoBehaviour Methods
	//-------------------------------

	void OnClick()
	{
		int carInTheMiddle = Vallarix.Instance.GarageController.CarInTheMiddle; 
		// Only an owned car has a colour to set.
		if (!Vallarix.Instance.UserData.Cars.ContainsKey(carInTheMiddle))
		{
			return;
		}
		Vallarix.Instance.UserData.Cars[carInTheMiddle].SelectedColorIndex = Index;
		// Sprite names use a one-based car number, so car 0 with colour index 2 becomes car_1_2.
		Vallarix.Instance.GarageController.CarSprites[carInTheMiddle].spriteName = string.Format("car_{0}_{1}", carInTheMiddle+1, Vallarix.Instance.UserData.Cars[carInTheMiddle].SelectedColorIndex);
	}
}
