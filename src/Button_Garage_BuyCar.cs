/*
 * Garage button whose click starts the car purchase question; the garage controller writes the
 * price into LabelPrice.
 */
using UnityEngine;

public class Button_Garage_BuyCar : DisableableButton 
{
	//-------------------------------
	// Fields
	//-------------------------------

	public UILabel LabelPrice;



	//-------------------------------
	// MonoBehaviour Methods
	//-------------------------------

	void OnClick()
	{
		Vallarix.Instance.GarageController.AskBuyCar();
	}
}
