using System;
using UnityEngine;

/// <summary>
/// Static facade over the platform game-services bridge; every call is ignored until Initialize has
/// run, so callers need no null checks.
/// </summary>
public class VallarixGameCenter : MonoBehaviour {
    [SerializeField]
    public bool InitializeAutomaticlyOnBeginning = false;

    /// <summary>
    /// Holds the scene instance so native code can reach SignInSucceeded and SignInFailed on a live
    /// component.
    /// </summary>
    private static VallarixGameCenter _variables;

    public static event Action OnSignInSucceeded;
    public static event Action OnSignInFailed;

    public static bool IsLoggedIn { get; private set; }
    public static bool IsInitialized { get; private set; }

    private static IVallarixGameCenter _instance;

    private void Awake() {
        _variables = this;

        if (!InitializeAutomaticlyOnBeginning)
            return;

        Initialize();
    }

    /// <summary>
    /// Idempotent: a call after a successful one returns early, so only one native bridge object is
    /// ever created.
    /// </summary>
    public static void Initialize() {
        if (IsInitialized)
            return;

#if UNITY_IPHONE
        _instance = new VallarixGameCenter_iOS();
#else
        _instance = new VallarixGameCenter_Android();
#endif
        _instance.Initialize();

        // Set once the bridge is up, so a bridge that fails to start leaves later calls ignored.
        IsInitialized = true;
    }

    public static void SignIn() {
        if (!IsInitialized)
            return;

        _instance.SignIn();
    }

    public static void SignOut() {
        if (!IsInitialized)
            return;

        // Cleared here rather than on a callback, because the plug-in sends no sign-out callback.
        IsLoggedIn = false;

        _instance.SignOut();
    }

    public static void ShowAllLeaderboards() {
        if (!IsInitialized)
            return;

        _instance.ShowAllLeaderboards();
    }

    public static void ShowLeaderboard(string leaderboardId) {
        if (!IsInitialized)
            return;

        _instance.ShowLeaderboard(leaderboardId);
    }

    public static void SubmitScore(string leaderboardId, int score) {
        if (!IsInitialized)
            return;

        _instance.SubmitScore(leaderboardId, score);
    }

    public static void ShowAchievements() {
        if (!IsInitialized)
            return;

        _instance.ShowAchievements();
    }

    public static void UnlockAchievement(string achievementId) {
        if (!IsInitialized)
            return;

        _instance.UnlockAchievement(achievementId);
    }

    public static void IncrementAchievement(string achievementId, int value) {
        if (!IsInitialized)
            return;

        _instance.IncrementAchievement(achievementId, value);
    }

    /// <summary>
    /// Private and never called in C#; reached only through a message from native code, so its name
    /// must stay unchanged.
    /// </summary>
    private void SignInSucceeded() {
        Debug.Log("VallarixGameCenter: SignInSucceeded!");

        IsLoggedIn = true;

        if (OnSignInSucceeded != null)
            OnSignInSucceeded();
    }

    private void SignInFailed() {
        Debug.Log("VallarixGameCenter: SignInFailed!");

        IsLoggedIn = false;

        if (OnSignInFailed != null)
            OnSignInFailed();
    }

}
