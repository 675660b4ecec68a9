/*
 * Level selection screen that shows the player's money, returns to the main menu on escape and
 * locks the challenging road mode until ten games have been played.
 */
using UnityEngine;

public class LevelSelectionController : MonoBehaviour
{
    //-------------------------------
    // Fields
    //-------------------------------

    public UILabel LabelMoney;
    public Button_LevelSelection_SelectGameMode ChallengingRoadButton;


    //-------------------------------
    // MonoBehaviour Methods
    //-------------------------------
    void OnEnable()
    {
        ReloadMoney();
        // The escape handler stays subscribed only while this screen is enabled.
        Vallarix.OnEscapeButtonPressed += OnEscapeButtonPressed;

        // GameCount rises once per game over screen; after 7 games the label asks for 3 more and
        // the button is disabled.
        if (Vallarix.Instance.UserData.GameCount < 10)
        {
            ChallengingRoadButton.ComingSoon.text = string.Format(Loc.LevelSelection_Unlock_, 10-Vallarix.Instance.UserData.GameCount);
            ChallengingRoadButton.DisableButton();
        }
        else
        {
            ChallengingRoadButton.EnableButton();
        }
    }
    
    void OnDisable()
    {
        Vallarix.OnEscapeButtonPressed -= OnEscapeButtonPressed;
    }




    //-------------------------------
    // Vallarix Methods
    //-------------------------------
    
    private void OnEscapeButtonPressed()
    {
        Vallarix.Instance.OpenWindow(VallarixWindows.MainMenu);
    }




    //-------------------------------
    // Methods
    //-------------------------------

    private void ReloadMoney()
    {
        LabelMoney.text = string.Format("${0:n0}", Vallarix.Instance.UserData.Money);
    }
}
