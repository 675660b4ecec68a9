/*
 * Fills a progress bar over three seconds while OptionsController samples the accelerometer. When
 * the bar is full it shows the Done button and lets the escape key close the window as well.
 */
using UnityEngine;
using System.Collections;

public class CalibrationMenuController : MonoBehaviour 
{
    public UISprite BarFill;
    public GameObject ButtonDone;

    void OnEnable()
    {
        BarFill.width = 2;
        ButtonDone.SetActive(false);
        StartCoroutine(CalibrationProcess());
    }

    void OnDisable()
    {
        // Escape is subscribed only once the bar is full. Removing it here also covers closing the
        // window early, because removing a handler that isn't subscribed does nothing.
        Vallarix.OnEscapeButtonPressed -= OnEscapeButtonPressed;
    }

    IEnumerator CalibrationProcess()
    {
        var time = 0f;
        while (time < 3f)
        {
            yield return new WaitForEndOfFrame();
            time += Time.deltaTime;
            // Width grows linearly to 200; at 1.5 seconds it is 100.
            BarFill.width = (int)((time / 3f) * 200f);
        }
        BarFill.width = 200;
        ButtonDone.SetActive(true);
        Vallarix.OnEscapeButtonPressed += OnEscapeButtonPressed;
    }

    void OnEscapeButtonPressed()
    {
        Vallarix.Instance.OptionsController.HideCalibration();
    }
}
