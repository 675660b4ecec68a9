/*
 * Switches between touch and tilt steering. The calibrate button is shown only in tilt mode, since
 * calibration samples the accelerometer. The label and button are refreshed on enable and on
 * click.
 */
using UnityEngine;

public class Button_Options_Steering : MonoBehaviour 
{
    public UILabel Label;
    public GameObject CalibrateButton;

    void OnEnable()
    {
        UpdateLabel();
    }

    void OnClick()
    {
        Vallarix.Instance.IsTouchSteering = !Vallarix.Instance.IsTouchSteering;
        UpdateLabel();
    }

    void UpdateLabel()
    {
        CalibrateButton.SetActive(!Vallarix.Instance.IsTouchSteering);
        Label.text = Vallarix.Instance.IsTouchSteering ? Loc.Options_Touch : Loc.Options_Tilt;
    }
}
