/// <summary>
/// The axis the gesture manager reads swipes on; Horizontal is the default.
/// </summary>
public enum Directions {
	Horizontal,
	Vertical
}
