// Stand-in for the Java side of the game-services plug-in (com.vallarix.gamecenter.VallarixGameCenter):
// signs in at once, keeps submitted scores and logs what it is asked. Answers the scene object
// "VallarixGameCenter".
using System.Collections.Generic;
using com.unity3d.player;
using UnityEngine;

namespace com.vallarix.gamecenter {
	public class VallarixGameCenter {
		/// <summary>
		/// Set by a test: signing in answers SignInFailed.
		/// </summary>
		public static bool FailSignIn = false;

		// The player's scores, best per leaderboard, kept across instances like the service's own.
		private static Dictionary<string, int> _scores = new Dictionary<string, int>();

		public static IReadOnlyDictionary<string, int> Scores { get { return _scores; } }

		/// <summary>
		/// Creating the plug-in signs in, as the service does when the game starts it.
		/// </summary>
		public VallarixGameCenter() {
			SignIn();
		}

		public void SignIn() {
			if (FailSignIn) {
				Log("sign-in failed");
				UnityPlayer.UnitySendMessage("VallarixGameCenter", "SignInFailed", "");
				return;
			}
			Log("signed in");
			UnityPlayer.UnitySendMessage("VallarixGameCenter", "SignInSucceeded", "");
		}

		public void SignOut() {
			Log("signed out");
		}

		/// <summary>
		/// A leaderboard keeps the player's best score, as the service does.
		/// </summary>
		public void SubmitScore(string leaderboardId, int score) {
			int best;
			if (!_scores.TryGetValue(leaderboardId, out best) || score > best)
				_scores[leaderboardId] = score;
			Log(string.Format("score {0} submitted to {1} (best {2})", score, leaderboardId, _scores[leaderboardId]));
		}

		public void ShowAllLeaderboards() {
			Log(string.Format("showing all leaderboards ({0})", _scores.Count));
			foreach (KeyValuePair<string, int> score in _scores)
				Log(string.Format("leaderboard {0}: {1}", score.Key, score.Value));
		}

		public void ShowLeaderboard(string leaderboardId) {
			int score;
			if (_scores.TryGetValue(leaderboardId, out score))
				Log(string.Format("showing leaderboard {0}: {1}", leaderboardId, score));
			else
				Log(string.Format("showing leaderboard {0}: no score", leaderboardId));
		}

		public void ShowAchievements() {
			Log("showing achievements");
		}

		public void UnlockAchievement(string achievementId) {
			Log(string.Format("achievement {0} unlocked", achievementId));
		}

		public void IncrementAchievement(string achievementId, int value) {
			Log(string.Format("achievement {0} incremented by {1}", achievementId, value));
		}

		private static void Log(string text) {
			Debug.Log("VallarixGameCenter (stand-in): " + text);
		}
	}
}
