/*
 * Toggles automatic acceleration on click and keeps the label in sync. OnEnable refreshes the
 * label so it shows the current setting whenever the button appears.
 */
using UnityEngine;

public class Button_Options_Acceleration : MonoBehaviour 
{
    public UILabel Label;

    void OnEnable()
    {
        UpdateLabel();
    }

    void OnClick()
    {
        Vallarix.Instance.IsAutoAcceleration = !Vallarix.Instance.IsAutoAcceleration;
        UpdateLabel();
    }

    void UpdateLabel()
    {
        Label.text = Vallarix.Instance.IsAutoAcceleration ? Loc.Options_Auto : Loc.Options_Manual;
    }
}
