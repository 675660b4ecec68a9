/// <summary>
/// The windows Vallarix.OpenWindow switches between.
/// </summary>
public enum VallarixWindows {
	MainMenu,
	LevelSelection,
	Game,
	PauseMenu,
	GameOverMenu,
	Garage,
	Store,
	Options
}
