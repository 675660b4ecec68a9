/*
 * Forwards a click to the information screen's left button handler.
 */
using UnityEngine;

public class Button_Information_Left : MonoBehaviour 
{
    void OnClick()
	{
        InformationScreenController.LeftButtonClicked();
    }
}
