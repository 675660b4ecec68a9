/*
 * Click handler that starts the confirm-then-reset flow in OptionsController.
 */
using UnityEngine;

public class Button_Options_ResetGameData : MonoBehaviour 
{
    void OnClick()
    {
        Vallarix.Instance.OptionsController.ResetGameData();
    }
}
