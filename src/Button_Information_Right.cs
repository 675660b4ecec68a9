/*
 * Forwards a click to the information screen's right button handler.
 */
using UnityEngine;

public class Button_Information_Right : MonoBehaviour 
{
    void OnClick()
	{
        InformationScreenController.RightButtonClicked();
    }
}
