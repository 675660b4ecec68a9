/*
 * Walks the menu screens through Play commands: the garage's browsing, buying and upgrades, the
 * options and their saving, tilt calibration, resetting the game data, the back key and the
 * information dialog. Begin runs 190 frames, enough for loading to hand over to the race. A
 * restart with Start proves what was written to the data folder. NguiScriptTests checks two UI
 * scripts on a bare engine reset with no scene built.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ScreensTests {
	/// <summary>
	/// The game once the loading bar has run out into the race.
	/// </summary>
	private static Play Begin() {
		var play = new Play();
		play.Run("frames 190");
		return play;
	}

	[Fact]
	public void TheGarageBrowsesWithButtonsAndSwipesAndShowsEachCar() {
		using (var play = Begin()) {
			var garage = Vallarix.Instance.GarageController;
			play.Run("open Garage", "frames 30");
			Assert.Equal("Compact", play.Text("CarName"));
			Assert.True(play.IsActive("Play"));
			// On the first car there is nothing to go back to, so PreviousCar is not clickable.
			Assert.Null(play.Scene.Clickable("PreviousCar"));
			Assert.Equal(75, garage.SliderSpeed.width);
			play.Run("click NextCar", "frames 30");
			Assert.Equal("Hatchback", play.Text("CarName"));
			Assert.False(play.IsActive("Play"));
			Assert.True(play.IsActive("BuyToUnlock"));
			Assert.Equal(string.Format(Loc.Garage_Buy_, 1000), play.Text("BuyCarPrice"));
			Assert.InRange(garage.SliderSpeed.width, 98, 100);
			Assert.Null(play.Scene.Clickable("UpgradeSpeed"));
			play.Run("click Color2");
			// Picking a colour for an unowned car must not throw a lookup error into the log.
			Assert.DoesNotContain("KeyNotFoundException", play.Log);
			// Each left swipe moves to the next car, so four take the Hatchback to the Supercar,
			// which can be neither bought nor passed.
			play.Run("swipe left", "swipe left", "swipe left", "swipe left", "frames 30");
			Assert.Equal("Supercar", play.Text("CarName"));
			Assert.True(play.IsActive("ComingSoon"));
			Assert.Null(play.Scene.Clickable("BuyCar"));
			Assert.Null(play.Scene.Clickable("NextCar"));
			play.Run("swipe right", "click PreviousCar");
			Assert.Equal(3, garage.CarInTheMiddle);
			Assert.Equal(0, Vallarix.Instance.UserData.SelectedCar);
		}
	}

	[Fact]
	public void BuyingACarAsksAndPaysOnlyOnYesWithEnoughMoney() {
		using (var play = Begin()) {
			var user = Vallarix.Instance.UserData;
			play.Run("open Garage", "click NextCar", "click BuyCar");
			Assert.True(play.IsActive("Yes") && play.IsActive("No") && !play.IsActive("Ok"));
			play.Run("click No", "swipe left");
			Assert.Equal("Sedan", play.Text("CarName"));
			play.Run("swipe right", "click BuyCar", "click Yes");
			// With no money, Yes gives the not-enough-money notice and the car stays unowned.
			Assert.Equal(Loc.Information_Not_Enought_Money, play.Text("InformationContent"));
			Assert.False(user.Cars.ContainsKey(1));
			user.Money = 1500;
			play.Run("click Ok", "click BuyCar", "click Yes");
			// 1500 minus the 1000 price leaves 500, and the bought car is selected with stats 40,
			// 35, 40 and colour 0.
			Assert.Equal(500, user.Money);
			Assert.Equal(1, user.SelectedCar);
			Assert.True(play.IsActive("Play"));
			var car = user.Cars[1];
			Assert.Equal(new[] {40, 35, 40, 0}, new[] {car.Speed, car.Braking, car.Handling, car.SelectedColorIndex});
			// The first back press answers the buy question with No, so the garage stays open and
			// the money is untouched; the second press leaves for the main menu.
			play.Run("click NextCar", "click BuyCar", "escape", "frames 1");
			Assert.Equal(new[] {"Garage"}, play.Scene.OpenWindows());
			Assert.Equal(500, user.Money);
			play.Run("escape", "frames 1");
			Assert.Equal(new[] {"MainMenu"}, play.Scene.OpenWindows());
		}
	}

	[Fact]
	public void ColoursAndUpgradesChangeTheOwnedCarAndAreSavedWhenTheGarageCloses() {
		using (var play = Begin()) {
			var user = Vallarix.Instance.UserData;
			user.Money = 10000;
			user.Cars[0].Speed = 90;
			play.Run("open Garage", "click Color2");
			Assert.Equal("car_1_2", Vallarix.Instance.GarageController.CarSprites[0].spriteName);
			// 90 x 100 x 0.25, then 95 x 100 x 0.25; at 100 the button is off.
			play.Run("click UpgradeSpeed", "click UpgradeSpeed");
			Assert.Equal(10000 - 2250 - 2375, user.Money);
			Assert.Equal(100, user.Cars[0].Speed);
			Assert.Null(play.Scene.Clickable("UpgradeSpeed"));
			user.Money = 700;
			play.Run("click UpgradeBraking");
			// 700 is short of the braking upgrade, so the notice shows and braking stays at 30.
			Assert.Equal(Loc.Information_Not_Enought_Money, play.Text("InformationContent"));
			Assert.Equal(30, user.Cars[0].Braking);
			// Going to the main menu closes the garage and saves, and the restart reads the money,
			// speed and colour back.
			play.Run("click Ok", "open MainMenu");
			play.Start();
			user = Vallarix.Instance.UserData;
			Assert.Equal(new[] {700, 100, 2}, new[] {user.Money, user.Cars[0].Speed, user.Cars[0].SelectedColorIndex});
		}
	}

	[Fact]
	public void OptionsToggleTheirSettingsWhichAreSavedOnCloseAndReadAtTheNextStart() {
		using (var play = Begin()) {
			play.Run("open Options");
			Assert.False(play.IsActive("Calibrate"));
			play.Run("click Sound", "click Music", "click Acceleration", "click Steering");
			Assert.Equal(new[] {Loc.Options_Off, Loc.Options_Off, Loc.Options_Manual, Loc.Options_Tilt},
				new[] {play.Text("SoundValue"), play.Text("MusicValue"), play.Text("AccelerationValue"), play.Text("SteeringValue")});
			Assert.True(play.IsActive("Calibrate"));
			// Closing Options saves the four toggles, and the restart reads them all back as off.
			play.Run("open MainMenu");
			play.Start();
			var game = Vallarix.Instance;
			Assert.False(game.IsSoundOn || game.IsMusicOn || game.IsAutoAcceleration || game.IsTouchSteering);
		}
	}

	[Fact]
	public void CalibrationStoresTheAverageTiltOnlyWhenAccepted() {
		using (var play = Begin()) {
			Vallarix.Instance.IsTouchSteering = false;
			// No cancels, and the back key on the question acts as No too, so 200 frames later
			// only Options is open and the calibration is still 0.
			play.Run("open Options", "tilt 0.3", "click Calibrate", "click No", "click Calibrate", "escape", "frames 200");
			Assert.Equal(new[] {"Options"}, play.Scene.OpenWindows());
			Assert.False(play.IsActive("CalibrationWindow"));
			Assert.Equal(0, Vallarix.Instance.SteeringCalibration);
			play.Run("click Calibrate", "click Yes", "frames 90");
			var bar = play.Scene.Find<UISprite>("CalibrationBar");
			// Ninety frames fill about half of the 200-wide bar, and Done appears only once the
			// bar is full.
			Assert.InRange(bar.width, 95, 105);
			Assert.False(play.IsActive("Done"));
			play.Run("tilt 0.1", "frames 130");
			Assert.Equal(200, bar.width);
			// Roughly half the samples were taken at 0.3 and half at 0.1, so the stored average is
			// near 0.2.
			Assert.InRange(Vallarix.Instance.SteeringCalibration, 0.15f, 0.25f);
			play.Run("click Done", "escape", "frames 1");
			Assert.Equal(new[] {"MainMenu"}, play.Scene.OpenWindows());
		}
	}

	[Fact]
	public void ResetGameDataAnsweredNoChangesNothingLaterAndYesStartsANewPlayer() {
		using (var play = Begin()) {
			var user = Vallarix.Instance.UserData;
			user.Money = 1000;
			play.Run("open Options", "click ResetGameData", "click No", "open Garage", "click NextCar", "click BuyCar", "click Yes");
			// Answering No keeps the same user-data object, so the later purchase lands in it.
			Assert.Same(user, Vallarix.Instance.UserData);
			Assert.True(user.Cars.ContainsKey(1));
			play.Run("open Options", "click ResetGameData", "click Yes");
			// Yes deletes the saved file and replaces the user data with a new player who owns
			// only car 0 and has no money.
			Assert.False(File.Exists(Path.Combine(play.DataPath, "userdata.json")));
			user = Vallarix.Instance.UserData;
			Assert.Equal(new[] {0}, user.Cars.Keys);
			Assert.Equal(0, user.Money);
		}
	}

	[Fact]
	public void TheBackKeyLeadsToTheMainMenuWhereItAsksToQuit() {
		using (var play = Begin()) {
			foreach (var window in new[] {"LevelSelection", "Garage", "Store", "Options"}) {
				play.Run("open " + window, "escape", "frames 1");
				Assert.Equal(new[] {"MainMenu"}, play.Scene.OpenWindows());
			}
			// At the main menu the back key asks to quit; after No, pressing it again reopens the
			// question, and Yes then requests the quit.
			play.Run("escape", "frames 1", "click No", "escape", "frames 1");
			Assert.True(play.IsActive("Yes"));
			Assert.False(Engine.QuitRequested);
			play.Run("click Yes");
			Assert.True(Engine.QuitRequested);
		}
	}

	[Fact]
	public void TheDialogFitsItsTextAndTheBackKeyAnswersNoOrOk() {
		using (var play = new Play()) {
			var answers = new System.Collections.Generic.List<string>();
			System.Action no = () => answers.Add("No");
			InformationScreenController.OnLeftButtonClicked += no;
			InformationScreenController.OnRightButtonClicked += () => answers.Add("Yes");
			InformationScreenController.OnMiddleButtonClicked += () => answers.Add("Ok");
			InformationScreenController.Initialize("Question", "1\n2\n3", true);
			Assert.Equal(new[] {true, true, false}, new[] {play.IsActive("Yes"), play.IsActive("No"), play.IsActive("Ok")});
			// One line of text gives a box 72 high, and three lines give 112, which is 40 more for
			// two extra lines.
			Assert.Equal(112, play.Scene.Find<UISprite>("InformationBox").height);
			Assert.Equal(12, play.Scene.Find("InformationButtons").transform.localPosition.y);
			// The back key fires the left (No) handler on a question and the middle (Ok) one on a
			// notice, then hides the dialog.
			play.Run("escape", "frames 1");
			InformationScreenController.OnLeftButtonClicked -= no;
			InformationScreenController.Initialize("Notice", "1", false);
			Assert.Equal(new[] {false, false, true}, new[] {play.IsActive("Yes"), play.IsActive("No"), play.IsActive("Ok")});
			Assert.Equal(72, play.Scene.Find<UISprite>("InformationBox").height);
			play.Run("escape", "frames 1");
			Assert.Equal(new[] {"No", "Ok"}, answers);
			Assert.False(play.IsActive("InformationScreen"));
		}
	}
}

public class NguiScriptTests {
	[Fact]
	public void LanguageSelectionListsTheKnownLanguagesAndAChoiceSetsTheLanguage() {
		Engine.Reset(typeof(Vallarix).Assembly, typeof(Engine).Assembly);
		Localization.knownLanguages = new[] {"English", "Turkish"};
		Localization.language = "English";
		var list = new GameObject("Languages").AddComponent<LanguageSelection>().GetComponent<UIPopupList>();
		list.items.Add("Set in the editor");
		Engine.RunFrame(Scene.FrameLength);
		// After one frame, the item set in the editor is replaced by the known languages and the
		// current language is selected.
		Assert.Equal(Localization.knownLanguages, list.items);
		Assert.Equal("English", list.value);
		list.value = "Turkish";
		Assert.Equal("Turkish", Localization.language);
	}

	[Fact]
	public void UIViewportFitsItsCameraBetweenTheTwoMarkers() {
		Engine.Reset(typeof(Vallarix).Assembly, typeof(Engine).Assembly);
		// The example of its comment: a 1000 x 500 screen, markers at pixels (100, 400) and (300, 100).
		Screen.width = 1000;
		Screen.height = 500;
		// Centred at (500, 250) with a half-height of 250 on a 1000 × 500 screen, this camera
		// shows one world unit per pixel, so the markers' positions are their pixel positions.
		var source = new GameObject("Main Camera").AddComponent<Camera>();
		source.orthographicSize = 250;
		source.transform.localPosition = new Vector3(500, 250, 0);
		var viewport = new GameObject("Viewport").AddComponent<UIViewport>();
		viewport.topLeft = new GameObject("TopLeft").transform;
		viewport.topLeft.localPosition = new Vector3(100, 400, 0);
		viewport.bottomRight = new GameObject("BottomRight").transform;
		viewport.bottomRight.localPosition = new Vector3(300, 100, 0);
		Engine.RunFrame(Scene.FrameLength);
		var camera = viewport.camera;
		var values = new[] {camera.rect.x, camera.rect.y, camera.rect.width, camera.rect.height, camera.orthographicSize};
		// x is 100/1000, y is 100/500, width is (300 − 100)/1000 and height is (400 − 100)/500;
		// rounding to four places absorbs float error.
		Assert.Equal(new[] {0.1, 0.2, 0.2, 0.6, 0.6}, System.Array.ConvertAll(values, value => System.Math.Round(value, 4)));
	}
}
