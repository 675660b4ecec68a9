/// <summary>
/// The game modes; the names are also the keys of the high scores.
/// </summary>
public enum GameModeType {
	Straight,
	Challenging
}
