/*
 * Pause menu button that asks the game controller to resume play.
 */
using UnityEngine;

public class Button_PauseMenu_Resume : MonoBehaviour 
{
	//-------------------------------
	// MonoBehaviour Methods
	//-------------------------------

	void OnClick()
	{
		Vallarix.Instance.GameController.ResumeGame();
	}
}
