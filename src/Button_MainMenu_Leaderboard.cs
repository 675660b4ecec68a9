/*
 * Opens the leaderboards. When the player is signed in, it submits both stored highscores and
 * shows the boards at once. Otherwise it shows the loading screen, subscribes to the sign-in
 * result events, and initializes the service, or signs in if it is already initialized. Each
 * result handler first removes both subscriptions and hides the loading screen; on success it then
 * runs the same submit-and-show step.
 */
using UnityEngine;

public class Button_MainMenu_Leaderboard : MonoBehaviour 
{
    void OnClick()
    {
        if (!VallarixGameCenter.IsLoggedIn)
        {
            Vallarix.Instance.LoadingScreen.SetActive(true);
            VallarixGameCenter.OnSignInSucceeded += OnSignInSucceeded;
            VallarixGameCenter.OnSignInFailed += OnSignInFailed;
            if (!VallarixGameCenter.IsInitialized)
            {
                VallarixGameCenter.Initialize();
            }
            else
            {
                VallarixGameCenter.SignIn();
            }
        }
        else
        {
            VallarixGameCenter.SubmitScore("LEADERBOARD_ID_STRAIGHT", Vallarix.Instance.UserData.Highscores["Straight"]);
            VallarixGameCenter.SubmitScore("LEADERBOARD_ID_CHALLENGING", Vallarix.Instance.UserData.Highscores["Challenging"]);
            VallarixGameCenter.ShowAllLeaderboards();
        }
    }

    void OnSignInFailed()
    {
        // Removing both handlers in either outcome keeps later clicks from stacking duplicate
        // subscriptions.
        VallarixGameCenter.OnSignInSucceeded -= OnSignInSucceeded;
        VallarixGameCenter.OnSignInFailed -= OnSignInFailed;
        Vallarix.Instance.LoadingScreen.SetActive(false);
    }

    void OnSignInSucceeded()
    {
        VallarixGameCenter.OnSignInSucceeded -= OnSignInSucceeded;
        VallarixGameCenter.OnSignInFailed -= OnSignInFailed;
        Vallarix.Instance.LoadingScreen.SetActive(false);

        VallarixGameCenter.SubmitScore("LEADERBOARD_ID_STRAIGHT", Vallarix.Instance.UserData.Highscores["Straight"]);
        VallarixGameCenter.SubmitScore("LEADERBOARD_ID_CHALLENGING", Vallarix.Instance.UserData.Highscores["Challenging"]);
        VallarixGameCenter.ShowAllLeaderboards();
    }
}
