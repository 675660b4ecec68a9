/*
 * Forwards a click to the information screen's middle button handler.
 */
using UnityEngine;

public class Button_Information_Middle : MonoBehaviour 
{
    void OnClick()
	{
        InformationScreenController.MiddleButtonClicked();
    }
}
