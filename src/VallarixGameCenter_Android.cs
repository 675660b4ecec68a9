/*
 * Forwards each game-services request to one Java object through Unity's Android bridge, naming
 * the Java method by string and passing the arguments on unchanged.
 */
using UnityEngine;

public class VallarixGameCenter_Android : IVallarixGameCenter {
    private AndroidJavaObject _gameCenterObject;

    /// <summary>
    /// Must run before any other method: until it does, _gameCenterObject is null and every Call
    /// would throw. The static facade ensures this by checking IsInitialized first.
    /// </summary>
    public void Initialize() {
        _gameCenterObject = new AndroidJavaObject("com.vallarix.gamecenter.VallarixGameCenter");
    }

    public void SignIn() {
        _gameCenterObject.Call("SignIn");
    }

    public void SignOut() {
        _gameCenterObject.Call("SignOut");
    }

    public void ShowLeaderboard(string leaderboardId) {
        _gameCenterObject.Call("ShowLeaderboard", leaderboardId);
    }

    public void ShowAllLeaderboards() {
        _gameCenterObject.Call("ShowAllLeaderboards");
    }

    /// <summary>
    /// The score goes to Java as an int, so the Java method must take a string and an int for Call
    /// to find it.
    /// </summary>
    public void SubmitScore(string leaderboardId, int score) {
        _gameCenterObject.Call("SubmitScore", leaderboardId, score);
    }

    public void ShowAchievements() {
        _gameCenterObject.Call("ShowAchievements");
    }

    public void UnlockAchievement(string achievementId) {
        _gameCenterObject.Call("UnlockAchievement", achievementId);
    }

    public void IncrementAchievement(string achievementId, int value) {
        _gameCenterObject.Call("IncrementAchievement", achievementId, value);
    }
}
