/*
 * Toggles sound effects on click and updates the label, which OnEnable also refreshes to match the
 * stored setting.
 */
using UnityEngine;

public class Button_Options_Sound : MonoBehaviour 
{
    public UILabel Label;

    void OnEnable()
    {
        UpdateLabel();
    }

    void OnClick()
    {
        Vallarix.Instance.IsSoundOn = !Vallarix.Instance.IsSoundOn;
        UpdateLabel();
    }

    void UpdateLabel()
    {
        Label.text = Vallarix.Instance.IsSoundOn ? Loc.Options_On : Loc.Options_Off;
    }
}
