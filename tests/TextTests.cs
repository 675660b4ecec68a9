/*
 * Checks that the Options language button cycles through languages and that the choice persists
 * after Play.Start. Also checks that Loc.Get formats its arguments into a key.
 */
using Xunit;

public class TextTests {
	[Fact]
	public void TheLanguageButtonCyclesTheLanguagesAndTheChoiceIsSavedForTheNextStart() {
		using (var play = new Play()) {
			play.Run("frames 200", "open Options");
			Assert.Equal("English", play.Text("LanguageValue"));
			Assert.Equal("On", play.Text("SoundValue"));
			string[] names = {"Türkçe", "Русский", "English"};
			string[] flags = {"flag_tr", "flag_ru", "flag_en"};
			string[] sound = {"Açık", "Вкл.", "On"};
			// Starting from English, each click steps through Türkçe, Русский, then English. The
			// flag sprite and the translated Sound value change with it.
			for (var i = 0; i < 3; i++) {
				play.Run("click Language");
				Assert.Equal(names[i], play.Text("LanguageValue"));
				Assert.Equal(flags[i], play.Scene.Find<UISprite>("LanguageFlag").spriteName);
				Assert.Equal(sound[i], play.Text("SoundValue"));
			}
			// A fourth click wraps back to Türkçe, so Türkçe is expected after Start.
			play.Run("click Language", "open MainMenu");

			play.Start();
			Assert.Equal(Languages.tr, Vallarix.Instance.CurrentLanguage);
			play.Run("open Options");
			Assert.Equal("Türkçe", play.Text("LanguageValue"));
		}
	}

	[Fact]
	public void GetFormatsTheArgumentsIntoTheKeyAndAnUnknownKeyComesBackAsItself() {
		using (new Play()) {
			Assert.Equal("Русский", Loc.Get("Language_{0}", Languages.ru));
			Vallarix.Instance.CurrentLanguage = Languages.ru;
			Assert.Equal("Вкл.", Loc.Get("Options_{0}", "On"));
			// A formatted key with no translation is expected back unchanged.
			Assert.Equal("Options_Maybe", Loc.Get("Options_{0}", "Maybe"));
		}
	}
}
