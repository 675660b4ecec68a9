/*
 * Garage button that moves one car to the left; the property setter then refreshes the whole
 * garage view.
 */
using UnityEngine;

public class Button_Garage_PreviousCar : DisableableButton 
{
	//-------------------------------
	// MonoBehaviour Methods
	//-------------------------------

	void OnClick()
	{
		Vallarix.Instance.GarageController.CarInTheMiddle --;
	}
}
