/*
 * Level selection button that sets up its game mode and opens the game window, showing its
 * ComingSoon label while disabled.
 */
using UnityEngine;

public class Button_LevelSelection_SelectGameMode : DisableableButton
{
	//-------------------------------
	// Fields
	//-------------------------------

	public UILabel ComingSoon;
	public GameModeType GameMode;



	//-------------------------------
	// MonoBehaviour Methods
	//-------------------------------

	void OnClick()
	{
		Vallarix.Instance.GameController.InitializeGameMode(GameMode);
		Vallarix.Instance.OpenWindow(VallarixWindows.Game);
	}



	//-------------------------------
	// Methods
	//-------------------------------

	public void DisableButton()
	{
		// Without override these hide the base methods, so ComingSoon toggles only when they are
		// called through this type, as LevelSelectionController does.
		base.DisableButton();
		ComingSoon.gameObject.SetActive(true);
	}

	public void EnableButton()
	{
		base.EnableButton();
		ComingSoon.gameObject.SetActive(false);
	}
}
