/*
 * Fills the loading bar over LoadingTime. It then starts Straight mode, opens the game window and
 * destroys its own object.
 */
using UnityEngine;
using System.Collections;

public class LoadingController : MonoBehaviour 
{
    public float LoadingTime;
    public UISprite LoadingBar;

    void Start()
    {
        StartCoroutine(LoadingCoroutine());
    }

    IEnumerator LoadingCoroutine()
    {
        var timePassed = 0.0f;
        while (timePassed < LoadingTime)
        {
            yield return new WaitForEndOfFrame();
            timePassed += Time.deltaTime;
            // Mathf.Lerp clamps t to 0..1, so the bar reaches 225 at LoadingTime minus one second
            // and stays there. With LoadingTime 4 it is full at 3 seconds.
            LoadingBar.width = (int)Mathf.Lerp(0, 225, timePassed/(LoadingTime - 1));
        }

        Vallarix.Instance.GameController.InitializeGameMode(GameModeType.Straight);
        Vallarix.Instance.OpenWindow(VallarixWindows.Game);
        DestroyImmediate(gameObject);
    }
}
