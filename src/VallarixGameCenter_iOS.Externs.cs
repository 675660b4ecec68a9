/*
 * Wraps the game-services functions compiled into the iOS app. Each public method forwards its
 * arguments unchanged to the extern of the same name with a leading underscore, keeping no state
 * and checking no input. All of them return void, so nothing about success or failure comes back
 * through these calls.
 */
using System.Runtime.InteropServices;

public partial class VallarixGameCenter_iOS {
	/// <summary>
	/// "__Internal" makes the runtime look for the function in the app's own binary instead of a
	/// separate library, so the iOS build must contain a native function of exactly this name and
	/// signature.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _GameCenterInitialize();

	[DllImport("__Internal")]
	private static extern void _GameCenterSignIn();

	[DllImport("__Internal")]
	private static extern void _GameCenterSignOut();

	[DllImport("__Internal")]
	private static extern void _GameCenterShowLeaderboard(string leaderboardId);

	[DllImport("__Internal")]
	private static extern void _GameCenterShowAllLeaderboards();

	[DllImport("__Internal")]
	private static extern void _GameCenterSubmitScore(string leaderboardId, int score);

	[DllImport("__Internal")]
	private static extern void _GameCenterShowAchievements();

	[DllImport("__Internal")]
	private static extern void _GameCenterUnlockAchievement(string achievementId);

	[DllImport("__Internal")]
	private static extern void _GameCenterIncrementAchievement(string achievementId, int value);

	public void Initialize() {
		_GameCenterInitialize();
	}

	public void SignIn() {
		_GameCenterSignIn();
	}

	public void SignOut() {
		_GameCenterSignOut();
	}

	public void ShowLeaderboard(string leaderboardId) {
		_GameCenterShowLeaderboard(leaderboardId);
	}

	public void ShowAllLeaderboards() {
		_GameCenterShowAllLeaderboards();
	}

	public void SubmitScore(string leaderboardId, int score) {
		_GameCenterSubmitScore(leaderboardId, score);
	}

	public void ShowAchievements() {
		_GameCenterShowAchievements();
	}

	public void UnlockAchievement(string achievementId) {
		_GameCenterUnlockAchievement(achievementId);
	}

	public void IncrementAchievement(string achievementId, int value) {
		_GameCenterIncrementAchievement(achievementId, value);
	}
}
