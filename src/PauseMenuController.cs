/*
 * Shows a banner ad at the top or bottom of the screen, chosen at random, while the pause menu is
 * enabled, and hides it when the menu is disabled.
 */
using UnityEngine;

public class PauseMenuController : MonoBehaviour 
{
	//-------------------------------
	// MonoBehaviour Methods
	//-------------------------------

	void OnEnable ()
	{
		if (Random.Range(0,100) < 50)
		{
			VallarixAdmob.SetBannerPosition(
				VallarixAdmobHorizontalPosition.Middle, 
				VallarixAdmobVerticalPosition.Top);
		}
		else
		{
			VallarixAdmob.SetBannerPosition(
				VallarixAdmobHorizontalPosition.Middle, 
				VallarixAdmobVerticalPosition.Bottom);
		}
		VallarixAdmob.ShowBanner();
	}
	
	void OnDisable ()
	{
		VallarixAdmob.HideBanner();
	}
}
