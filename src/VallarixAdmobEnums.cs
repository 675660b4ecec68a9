/// <summary>
/// The numbers are those the native side reads.
/// </summary>
public enum VallarixAdmobHorizontalPosition {
	Left,
	Middle,
	Right
}

public enum VallarixAdmobVerticalPosition {
	Top,
	Middle,
	Bottom
}

public enum VallarixAdmobAdSize {
	Banner,
	MediumRectangle,
	FullBanner,
	Leaderboard,
	SmartBanner
}

/// <summary>
/// The ad network's load failure codes.
/// </summary>
public enum VallarixAdmobErrorCode {
	InternalError,
	InvalidRequest,
	NetworkError,
	NoFill
}
