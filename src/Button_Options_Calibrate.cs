/*
 * Click handler that asks, through OptionsController, whether to start steering calibration.
 */
using UnityEngine;

public class Button_Options_Calibrate : MonoBehaviour 
{
    void OnClick()
    {
        Vallarix.Instance.OptionsController.AskForCalibration();
    }
}
