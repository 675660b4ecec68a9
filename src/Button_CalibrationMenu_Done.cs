/*
 * Click handler that closes the calibration window through OptionsController, which also puts its
 * escape handler back.
 */
using UnityEngine;

public class Button_CalibrationMenu_Done : MonoBehaviour 
{
    void OnClick()
    {
        Vallarix.Instance.OptionsController.HideCalibration();
    }
}
