/*
 * Checks the race run by the singleton's GameController, mixing Play commands with direct control
 * of the traffic. Place asks the current mode to put an AI car at a point and returns it as the
 * last active car. ClearRoad sends every active car back to the pool.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests {
	/// <summary>
	/// Read anew on each use, because every Start resets statics and replaces the instance.
	/// </summary>
	private static GameController Race {
		get { return Vallarix.Instance.GameController; }
	}

	private static AiCarItem Place(float x, float y) {
		Race.Mode.PlaceCar(new Vector2(x, y));
		return Race.ActiveAiCarItems.Last();
	}

	private static void ClearRoad() {
		// The list is copied first because recycling removes the car from the list being walked.
		foreach (var car in Race.ActiveAiCarItems.ToArray()) Race.RecycleCar(car);
	}

	private static int Coins(Play play, string label) {
		return int.Parse(play.Text(label).Substring(1));
	}

	[Fact]
	public void TrafficComesFromThePoolAboveTheScreenAndGoesBackBelowIt() {
		using (var play = new Play()) {
			play.Run("frames 200");
			Assert.Equal(GameModeType.Straight, Race.GameModeType);
			Assert.Equal(4, Race.ActiveAiCarItems.Count);
			Assert.Equal(8, Race.AiCarPool.Count);
			// After 200 frames, four cars are on the road and eight wait in the pool, twelve in
			// all, and each active car sits above y 360.
			Assert.All(Race.ActiveAiCarItems, car => Assert.True(car.gameObject.activeSelf && car.transform.localPosition.y > 360));
			play.Run("frames 600");
			Assert.Equal("180 km/h", play.Text("GameSpeed"));
			Assert.True(Race.Score > 0 && Race.Distance > 0);
			Assert.All(Race.RoadItems, tile => Assert.InRange(tile.transform.localPosition.y, -720, 1440));

			var below = Race.ActiveAiCarItems[0];
			// Moving a car below the screen makes the next frame deactivate it and return it to
			// the pool, keeping the total at twelve.
			below.transform.localPosition = new Vector2(180, -500);
			play.Run("frames 1");
			Assert.Contains(below, Race.AiCarPool);
			Assert.False(below.gameObject.activeSelf);
			Assert.Equal(12, Race.ActiveAiCarItems.Count + Race.AiCarPool.Count);
		}
	}

	[Fact]
	public void TouchOrTiltSteersAndHeldAccelerationNeedsAFinger() {
		using (var play = new Play()) {
			play.Run("frames 200");
			var player = Race.PlayerCar.transform;
			var x = player.localPosition.x;
			play.Run("touch 100 300", "frames 10");
			Assert.True(player.localPosition.x < x);
			x = player.localPosition.x;
			play.Run("touch 1200 300", "frames 10");
			Assert.True(player.localPosition.x > x);

			// This switches to tilt steering and manual acceleration and starts a new straight
			// race; with calibration 0.2, a tilt of 0.2 then gives no steering.
			play.Run("release", "open Options", "click Steering", "click Acceleration", "open LevelSelection", "click StraightRoad");
			Vallarix.Instance.SteeringCalibration = 0.2f;
			x = player.localPosition.x;
			play.Run("tilt 0.2", "frames 30");
			Assert.Equal(x, player.localPosition.x);
			Assert.Equal(0, GameController.PixelsPerSecond);
			// A finger held down accelerates the car to about 20 px/s in 30 frames while a tilt of
			// 0.5 steers right; after release the speed falls but is still above zero 10 frames
			// later.
			play.Run("tilt 0.5", "touch 640 360", "frames 30");
			Assert.True(player.localPosition.x > x);
			Assert.InRange(GameController.PixelsPerSecond, 19, 21);
			play.Run("release", "frames 10");
			Assert.InRange(GameController.PixelsPerSecond, 1, 19);
		}
	}

	[Fact]
	public void BackKeyFreezesTheRaceUnderPauseMenuAndResumeGoesOn() {
		using (var play = new Play()) {
			play.Run("frames 300", "escape", "frames 1");
			Assert.Equal(new[] {"Game", "PauseMenu"}, play.Scene.OpenWindows());
			var time = Race.TimePassed;
			var car = Race.ActiveAiCarItems[0].transform;
			var y = car.localPosition.y;
			var road = Race.RoadItems[0].transform.localPosition.y;
			// Sixty paused frames must leave the timer, the traffic and the road where they were.
			play.Run("frames 60");
			Assert.Equal(time, Race.TimePassed);
			Assert.Equal(y, car.localPosition.y);
			Assert.Equal(road, Race.RoadItems[0].transform.localPosition.y);

			play.Run("click Resume", "frames 1");
			Assert.Equal(new[] {"Game"}, play.Scene.OpenWindows());
			Assert.True(Race.TimePassed > time);
			Assert.NotEqual(y, car.localPosition.y);
		}
	}

	[Fact]
	public void CrashStopsTheTrafficAndTheResultsPayAndAreReadAtTheNextStart() {
		using (var play = new Play()) {
			play.Run("frames 600");
			Vallarix.Instance.UserData.IsDoubleMoney = true;
			// An AI car placed on the player's own position collides on the next frame.
			Place(Race.PlayerCar.transform.localPosition.x, Race.PlayerCar.transform.localPosition.y);
			play.Run("frames 1");
			Assert.True(GameController.IsGameOver);
			Assert.Equal(new[] {"Game", "GameOverMenu"}, play.Scene.OpenWindows());
			var positions = Race.ActiveAiCarItems.Select(car => car.transform.localPosition).ToArray();
			play.Run("frames 300");
			Assert.Equal(positions, Race.ActiveAiCarItems.Select(car => car.transform.localPosition));
			var coins = Coins(play, "MoneySum");
			// With double money on, the total is twice the sum of the three parts shown.
			Assert.Equal(2 * (Coins(play, "ScoreMoney") + Coins(play, "TimeMoney") + Coins(play, "DistanceMoney")), coins);
			Assert.True(coins > 0 && play.IsActive("NewHighscore"));
			var score = (int)Race.Score;

			play.Start();
			play.Run("frames 200", "open LevelSelection");
			Assert.Equal(string.Format("${0:n0}", coins), play.Text("LevelSelectionMoney"));
			// One race has been played, so nine more are needed to reach the ten that unlock the
			// challenging road.
			Assert.Equal(string.Format(Loc.LevelSelection_Unlock_, 9), play.Text("ChallengingRoadLocked"));
			Assert.Equal(score, Vallarix.Instance.UserData.Highscores["Straight"]);
		}
	}

	[Fact]
	public void ChallengingRoadIsLockedUntilTenRacesThenRunsAndKeepsItsOwnHighScore() {
		using (var play = new Play()) {
			play.Run("frames 200");
			Vallarix.Instance.UserData.GameCount = 7;
			play.Run("open LevelSelection", "click ChallengingRoad");
			// Seven races leave three to go, and clicking the locked road keeps the selection
			// screen open.
			Assert.Equal(string.Format(Loc.LevelSelection_Unlock_, 3), play.Text("ChallengingRoadLocked"));
			Assert.Equal(new[] {"LevelSelection"}, play.Scene.OpenWindows());

			Vallarix.Instance.UserData.GameCount = 10;
			play.Run("open MainMenu", "open LevelSelection");
			Assert.False(play.IsActive("ChallengingRoadLocked"));
			play.Run("click ChallengingRoad", "frames 1");
			Assert.Equal(new[] {"Game"}, play.Scene.OpenWindows());
			Assert.Same(GameMode_Challenging.Instance, Race.Mode);
			Assert.Equal("road_challenging", Race.RoadItems[0].GetComponent<UISprite>().spriteName);

			play.Run("frames 300");
			Assert.Equal(6, Race.ActiveAiCarItems.Count);
			Place(Race.PlayerCar.transform.localPosition.x, Race.PlayerCar.transform.localPosition.y);
			play.Run("frames 1");
			Assert.True(Race.Score > 0);
			// High scores are kept per road and stored as the score truncated to an int.
			Assert.Equal((int)Race.Score, Vallarix.Instance.UserData.Highscores["Challenging"]);
			Assert.Equal(0, Vallarix.Instance.UserData.Highscores["Straight"]);
		}
	}

	[Fact]
	public void HighScoreIsKeptWhenNotBeaten() {
		using (var play = new Play()) {
			play.Run("frames 600");
			Vallarix.Instance.UserData.Highscores["Straight"] = 100000;
			Place(Race.PlayerCar.transform.localPosition.x, Race.PlayerCar.transform.localPosition.y);
			// A lower score leaves the saved 100000 in place and the new-high-score mark hidden.
			play.Run("frames 300");
			Assert.True(Race.Score > 0);
			Assert.Equal(100000, Vallarix.Instance.UserData.Highscores["Straight"]);
			Assert.False(play.IsActive("NewHighscore"));
		}
	}

	[Fact]
	public void AnAiCarBrakesOnlyWhenItsRayHitsACarCloseAhead() {
		using (var play = new Play()) {
			play.Run("frames 200");
			ClearRoad();
			var close = Place(-180, 0);
			Place(-180, 150);
			var far = Place(180, 0);
			Place(180, 250);
			// close has a car 150 ahead in its lane and far has one 250 ahead. Only close brakes:
			// one frame cuts its speed by 5% but not below 50, so 100 becomes 95 and 52 becomes
			// 50.
			int closeSpeed = close.Speed, farSpeed = far.Speed;
			play.Run("frames 1");
			Assert.Equal((int)Mathf.Max(closeSpeed * 0.95f, 50), close.Speed);
			Assert.Equal(farSpeed, far.Speed);
		}
	}

	[Fact]
	public void CarsArePlacedOnlyWhereTheirLaneIsFree() {
		using (var play = new Play()) {
			play.Run("frames 200");
			ClearRoad();
			foreach (var x in GameController.Lanes) {
				Place(x, 570);
				Place(x, 870);
			}
			// Two cars per lane, at 570 and 870, block every lane, so ten calls asking for four
			// cars add none.
			for (var i = 0; i < 10; i++) Race.Mode.PlaceCars(4);
			Assert.Equal(8, Race.ActiveAiCarItems.Count);

			// Index 1 is lane 0's car at 870. With it gone, lane 0 still holds its car at 570, yet
			// a new car lands there above 720. The loop retries until the count is back to 8,
			// allowing for calls that add nothing.
			Race.RecycleCar(Race.ActiveAiCarItems[1]);
			for (var i = 0; i < 100 && Race.ActiveAiCarItems.Count == 7; i++) Race.Mode.PlaceCars(1);
			var placed = Race.ActiveAiCarItems.Last().transform.localPosition;
			Assert.Equal(GameController.Lanes[0], placed.x);
			Assert.True(placed.y > 720);
		}
	}
}
