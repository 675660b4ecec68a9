/*
 * Runs the options window. It maps escape to the main menu and writes settings to settings.json
 * whenever the window is disabled or the app pauses. It also runs the reset and calibration flows;
 * each shows a confirmation dialog, subscribes to both of its buttons and removes both in either
 * handler. Calibration removes the escape handler, which comes back when the dialog is rejected or
 * the calibration window is hidden, so the back key cannot leave options mid-calibration.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using Boomlagoon.JSON;

public class OptionsController : MonoBehaviour 
{
    public GameObject CalibrationWindow;
    private bool _isCalibrationScreenOn;

    void OnEnable()
    {
        Vallarix.OnEscapeButtonPressed += OnEscapeButtonPressed;
    }

    void OnDisable()
    {
        Vallarix.OnEscapeButtonPressed -= OnEscapeButtonPressed;
        // Saving on disable covers leaving by escape and the language button's off-and-on refresh.
        SaveSettings();
    }

    void OnApplicationPause(bool isPaused)
    {
        // Saves again when the app pauses, since OnDisable may not run before a backgrounded app
        // is closed.
        if (isPaused)
            SaveSettings();
    }

    void OnEscapeButtonPressed()
    {
        Vallarix.Instance.OpenWindow(VallarixWindows.MainMenu);   
    }

    void SaveSettings()
    {
        var path = Path.Combine(Application.persistentDataPath, "settings.json");
        var settings = new JSONObject();
        settings.Add("IsSoundOn", new JSONValue(Vallarix.Instance.IsSoundOn));
        settings.Add("IsMusicOn", new JSONValue(Vallarix.Instance.IsMusicOn));
        settings.Add("IsTouchSteering", new JSONValue(Vallarix.Instance.IsTouchSteering));
        settings.Add("IsAutoAcceleration", new JSONValue(Vallarix.Instance.IsAutoAcceleration));
        settings.Add("CurrentLanguage", new JSONValue((int)Vallarix.Instance.CurrentLanguage));
        // SteeringCalibration holds the mean tilt computed by CalibrationProcess.
        settings.Add("SteeringCalibration", new JSONValue(Vallarix.Instance.SteeringCalibration));

        // WriteAllText replaces the whole file each time.
        File.WriteAllText(path, settings.ToString());
    }

    public void ResetGameData()
    {
        InformationScreenController.Initialize(Loc.Options_Reset_, Loc.Options_Are_you_sure_to_reset_game_data_, true);
        InformationScreenController.OnLeftButtonClicked += ResetGameDataRejected;
        InformationScreenController.OnRightButtonClicked += ResetGameDataAccepted;
    }

    void ResetGameDataAccepted()
    {
        InformationScreenController.OnLeftButtonClicked -= ResetGameDataRejected;
        InformationScreenController.OnRightButtonClicked -= ResetGameDataAccepted;
        // The save file is deleted and the car list emptied before LoadUserData runs, so the
        // reload cannot read the old file.
        var path = Path.Combine(Application.persistentDataPath, "userdata.json");
        File.Delete(path);
        Vallarix.Instance.UserData.Cars.Clear();
        Vallarix.Instance.LoadUserData();
    }

    void ResetGameDataRejected()
    {
        InformationScreenController.OnLeftButtonClicked -= ResetGameDataRejected;
        InformationScreenController.OnRightButtonClicked -= ResetGameDataAccepted;
    }

    public void AskForCalibration()
    {
        // Escape is detached before the dialog appears; CalibrationRejected or HideCalibration
        // reattaches it.
        Vallarix.OnEscapeButtonPressed -= OnEscapeButtonPressed;
        InformationScreenController.OnLeftButtonClicked += CalibrationRejected;
        InformationScreenController.OnRightButtonClicked += CalibrationAccepted;
        InformationScreenController.Initialize(Loc.CalibrationMenu_Calibration, Loc.CalibrationMenu_Question, true);
    }

    void CalibrationAccepted()
    {
        InformationScreenController.OnLeftButtonClicked -= CalibrationRejected;
        InformationScreenController.OnRightButtonClicked -= CalibrationAccepted;
        StartCalibration();
    }

    void CalibrationRejected()
    {
        Vallarix.OnEscapeButtonPressed += OnEscapeButtonPressed;
        InformationScreenController.OnLeftButtonClicked -= CalibrationRejected;
        InformationScreenController.OnRightButtonClicked -= CalibrationAccepted;
    }

    public void HideCalibration()
    {
        CalibrationWindow.SetActive(false);
        Vallarix.OnEscapeButtonPressed += OnEscapeButtonPressed;
    }

    public void StartCalibration()
    {
        // The coroutine runs on this object, so deactivating the options window stops sampling
        // before a value is stored.
        StartCoroutine(CalibrationProcess());
        CalibrationWindow.SetActive(true);
    }

    IEnumerator CalibrationProcess()
    {
        var calibrationSum = 0.0f;
        // 30 samples taken 0.1 seconds apart span about three seconds. The stored value is their
        // mean; samples summing to 1.5 give 0.05.
        for (var i = 0; i < 30; ++i)
        {
            calibrationSum += Input.acceleration.x;
            yield return new WaitForSeconds(0.1f);
        }
        Vallarix.Instance.SteeringCalibration = calibrationSum / 30;
    }
}
