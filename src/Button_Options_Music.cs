/*
 * Toggles music on click and updates the label, which OnEnable also refreshes to match the stored
 * setting.
 */
using UnityEngine;

public class Button_Options_Music : MonoBehaviour 
{
    public UILabel Label;

    void OnEnable()
    {
        UpdateLabel();
    }

    void OnClick()
    {
        Vallarix.Instance.IsMusicOn = !Vallarix.Instance.IsMusicOn;
        UpdateLabel();
    }

    void UpdateLabel()
    {
        Label.text = Vallarix.Instance.IsMusicOn ? Loc.Options_On : Loc.Options_Off;
    }
}
