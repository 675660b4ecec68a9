/*
 * Garage button that buys one handling upgrade for the car in the middle; the garage controller
 * writes the upgrade price into Label.
 */
using UnityEngine;

public class Button_Garage_UpgradeHandling : DisableableButton 
{
	//-------------------------------
	// Fields
	//-------------------------------

	public UILabel Label;



	//-------------------------------
	// MonoBehaviour Methods
	//-------------------------------

	void OnClick()
	{
		Vallarix.Instance.GarageController.BuyHandlingUpgrade();
	}
}
