/*
 * At 170 frames loading still covers the race, and at 190 only the game is left with a mode set;
 * at the main menu one back press asks to exit and a second requests the quit.
 */
using UnityEngine;
using Xunit;

public class StartTests {
	[Fact]
	public void LoadingRunsIntoTheRaceAndTheMainMenuBackKeyAsksThenQuits() {
		using (var play = new Play()) {
			play.Run("frames 170");
			Assert.Equal(new[] {"Loading", "Game"}, play.Scene.OpenWindows());
			play.Run("frames 20");
			Assert.Equal(new[] {"Game"}, play.Scene.OpenWindows());
			Assert.NotNull(Vallarix.Instance.GameController.Mode);

			play.Run("open MainMenu", "escape", "frames 2");
			Assert.Equal(new[] {"MainMenu", "InformationScreen"}, play.Scene.OpenWindows());
			Assert.Equal(Loc.Application_Are_you_sure_to_exit_the_game_, play.Text("InformationContent"));
			Assert.False(Engine.QuitRequested);
			play.Run("escape", "frames 2");
			Assert.True(Engine.QuitRequested);
		}
	}
}
