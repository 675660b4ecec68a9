/// <summary>
/// One platform game-services bridge.
/// </summary>
public interface IVallarixGameCenter {
	void Initialize();
	void SignIn();
	void SignOut();
	/// <summary>
	/// Takes one leaderboard id; ShowAllLeaderboards takes none, and SubmitScore pairs such an id
	/// with an int score.
	/// </summary>
	void ShowLeaderboard(string leaderboardId);
	void ShowAllLeaderboards();
	void SubmitScore(string leaderboardId, int score);
	void ShowAchievements();
	void UnlockAchievement(string achievementId);
	void IncrementAchievement(string achievementId, int value);
}
