/*
 * Handles the back key on the main menu. The first press shows a quit confirmation and subscribes
 * to its two buttons; a second press while that dialog is pending quits at once. The right button
 * quits, and the left button cancels and clears the flag so the next press asks again. Both
 * buttons remove both subscriptions first.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour 
{
    /// <summary>
    /// Set while the quit dialog is pending; only the left dialog button clears it.
    /// </summary>
    private bool _isQuitAsked;

    void OnEnable()
    {
        Vallarix.OnEscapeButtonPressed += OnEscapeButtonPressed;
    }

    void OnDisable()
    {
        Vallarix.OnEscapeButtonPressed -= OnEscapeButtonPressed;    
    }

    void OnEscapeButtonPressed()
    {
        if (_isQuitAsked)
        {
            Application.Quit();
        }
        else
        {
            _isQuitAsked = true;
            InformationScreenController.Initialize(Loc.Application_Quit_, Loc.Application_Are_you_sure_to_exit_the_game_, true);
            InformationScreenController.OnLeftButtonClicked += InformationScreenController_OnLeftButtonClicked;
            InformationScreenController.OnRightButtonClicked += InformationScreenController_OnRightButtonClicked;
        }
    }

    void InformationScreenController_OnRightButtonClicked()
    {
        InformationScreenController.OnLeftButtonClicked -= InformationScreenController_OnLeftButtonClicked;
        InformationScreenController.OnRightButtonClicked -= InformationScreenController_OnRightButtonClicked;
        Application.Quit();
    }

    void InformationScreenController_OnLeftButtonClicked()
    {
        InformationScreenController.OnLeftButtonClicked -= InformationScreenController_OnLeftButtonClicked;
        InformationScreenController.OnRightButtonClicked -= InformationScreenController_OnRightButtonClicked;
        _isQuitAsked = false;
    }
}
