/*
 * Drives a fresh Play session per test and checks the ad and game-services layer through the
 * captured console log and the static flags and counters behind the Ad and Service aliases. It
 * covers calls made before set-up, the saved ads-removed flag, interstitial pacing over many
 * seeds, plugin messages and leaderboard sign-in.
 */
using System;
using com.unity3d.player;
using Xunit;
using Ad = com.vallarix.admob.VallarixAdmob;
using Service = com.vallarix.gamecenter.VallarixGameCenter;

public class AdsTests {
	[Fact]
	public void AdsStartWithTheSavedFlagAndCallsBeforeSetUpOnlyLogAnError() {
		using (var play = new Play()) {
			// No frame has run yet, so the ad layer is not initialized and the pause menu's banner
			// request only logs this error.
			play.Run("open PauseMenu");
			Assert.Contains("Error: VallarixAdmob: Admob is not initialized yet!", play.Log);
			Assert.DoesNotContain("(stand-in)", play.Log);
			play.Run("frames 1");
			Assert.Contains("banner started for banner-unit", play.Log);

			Vallarix.Instance.UserData.IsAdsRemoved = true;
			Vallarix.Instance.SaveUserData();
			// Start resets statics and rebuilds the scene over the same data folder, so the flag
			// comes back from the saved file.
			play.Start();
			// The log keeps growing across restarts, so only the text after this offset is
			// checked.
			var start = play.Log.Length;
			play.Run("frames 1", "open PauseMenu", "click Resume", "open GameOverMenu");
			VallarixAdmob.ShowInterstitial();
			Assert.DoesNotContain("VallarixAdmob", play.Log.Substring(start));
		}
	}

	[Theory]
	[InlineData("open PauseMenu", "click Resume")]
	[InlineData("open GameOverMenu", "open Game")]
	public void PauseAndResultsShowABannerAtTopOrBottomAndHideItOnClosing(string open, string close) {
		using (var play = new Play()) {
			// 200 frames take the game past loading into the race; opening and closing once first
			// proves that closing hides the banner.
			play.Run("frames 200", open, close);
			Assert.False(Ad.IsBannerShown);
			play.Run(open);
			Assert.True(Ad.IsBannerShown);
			Assert.Equal(1, Ad.BannerHorizontal);
			Assert.Contains(Ad.BannerVertical, new[] {0, 2});
		}
	}

	[Fact]
	public void ResultsScreenInterstitialsFollowThePacing() {
		using (var play = new Play()) {
			var chances = new int[2];
			var shown = new int[2];
			for (var seed = 1; seed <= 30; seed++) {
				play.Start(seed);
				play.Run("frames 1");
				var count = 0;
				for (var run = 0; run < 40; run++) {
					var before = Ad.InterstitialsShown;
					play.Run("open GameOverMenu", "open Game");
					var isShown = Ad.InterstitialsShown > before;
					count++;
					// The 6th results screen always shows one; the 1st, 2nd and 7th to 11th never
					// do; the 3rd to 5th and the 12th onward count as chances. Setting count to 6
					// after a show makes the next screen the 7th, so each show is followed by five
					// screens without one.
					if (count == 6) Assert.True(isShown);
					else if (count < 3 || count > 6 && count < 12) Assert.False(isShown);
					else {
						chances[count < 6 ? 0 : 1]++;
						if (isShown) shown[count < 6 ? 0 : 1]++;
					}
					if (isShown) count = 6;
				}
			}
			Assert.InRange((float) shown[0] / chances[0], 0.15f, 0.35f);
			Assert.InRange((float) shown[1] / chances[1], 0.1f, 0.2f);
		}
	}

	[Fact]
	public void PluginMessagesReachTheInterstitialEvents() {
		using (var play = new Play()) {
			var received = 0;
			// Starting at -1, a value other than NetworkError, lets the last check prove that the
			// handler ran.
			var error = (VallarixAdmobErrorCode) (-1);
			VallarixAdmob.OnInterstitialDidReceiveAd += () => received++;
			VallarixAdmob.OnInterstitialAdLoadFailed += code => error = code;
			play.Run("frames 2");
			Assert.Equal(1, received);
			// A message addressed by object and method name, with the code as text, is delivered
			// on the next frame and parsed into the enum.
			UnityPlayer.UnitySendMessage("VallarixAdmob", "OnAdLoadFailed", "2");
			play.Run("frames 1");
			Assert.Equal(VallarixAdmobErrorCode.NetworkError, error);
		}
	}

	[Fact]
	public void LeaderboardSignsInThenSubmitsBothHighScoresAndShowsThem() {
		using (var play = new Play()) {
			play.Run("frames 1", "open MainMenu");
			Vallarix.Instance.UserData.Highscores["Straight"] = 120;
			Vallarix.Instance.UserData.Highscores["Challenging"] = 80;
			Service.FailSignIn = true;
			play.Run("click Leaderboard");
			Assert.True(play.IsActive("LoadingScreen"));
			// With sign-in failing, one frame clears the loading screen and nothing is submitted.
			play.Run("frames 1");
			Assert.False(play.IsActive("LoadingScreen"));
			Assert.Empty(Service.Scores);

			Service.FailSignIn = false;
			play.Run("click Leaderboard", "frames 1");
			Assert.False(play.IsActive("LoadingScreen"));
			Assert.Equal(120, Service.Scores["LEADERBOARD_ID_STRAIGHT"]);
			Assert.Equal(80, Service.Scores["LEADERBOARD_ID_CHALLENGING"]);
			Assert.Contains("showing all leaderboards (2)", play.Log);

			Vallarix.Instance.UserData.Highscores["Straight"] = 150;
			// Once signed in, the click submits at once without waiting for a frame.
			play.Run("click Leaderboard");
			Assert.Equal(150, Service.Scores["LEADERBOARD_ID_STRAIGHT"]);
		}
	}

	[Fact]
	public void GameServicesCallsReachTheServiceOnlyAfterInitialize() {
		using (var play = new Play()) {
			Action calls = () => {
				VallarixGameCenter.SignIn();
				VallarixGameCenter.SignOut();
				VallarixGameCenter.ShowLeaderboard("L");
				VallarixGameCenter.ShowAchievements();
				VallarixGameCenter.UnlockAchievement("A");
				VallarixGameCenter.IncrementAchievement("A", 2);
			};
			calls();
			Assert.DoesNotContain("VallarixGameCenter", play.Log);
			VallarixGameCenter.Initialize();
			var start = play.Log.Length;
			calls();
			foreach (var line in new[] {"signed in", "signed out", "showing leaderboard L", "showing achievements", "achievement A unlocked", "achievement A incremented by 2"})
				Assert.Contains("VallarixGameCenter (stand-in): " + line, play.Log.Substring(start));
		}
	}
}
