/*
 * Turns one typed line into one action. Execute splits it on spaces, picks a case by the first
 * word, checks the word count and parses the arguments. It then drives the simulated input, the
 * engine's pause, a window switch, or SendMessage("OnClick") on what Clickable finds. A malformed
 * command prints its usage and changes nothing. Game time moves only through Frames, which runs
 * fixed frames of FrameLength; Swipe holds touch 0 across four of them.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The typed commands: frames of 1/60 s, and what a player does (clicks, back key, touches, tilt,
/// sending the game to the background), plus what a menu button wired in the scene does (open).
/// </summary>
public partial class Scene {
	public const float FrameLength = 1f / 60;

	public const string Help = "commands: frames N, click NAME, open WINDOW, escape, swipe left|right, touch X Y, release, tilt X, pause on|off, show, quit";

	public void Execute(string line) {
		var words = line.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		int count;
		float x, y;
		VallarixWindows window;
		switch (words[0]) {
			case "frames":
				if (words.Length == 2 && int.TryParse(words[1], out count)) Frames(count);
				else Console.WriteLine("usage: frames N");
				break;
			case "click":
				var target = words.Length == 2 ? Clickable(words[1]) : null;
				if (target == null) Console.WriteLine("nothing clickable named {0}", words.Length == 2 ? words[1] : "");
				else target.SendMessage("OnClick");
				break;
			case "open":
				// Enum.TryParse also accepts digits such as 42, so IsDefined is what rejects
				// numbers that name no window.
				if (words.Length == 2 && Enum.TryParse(words[1], out window) && Enum.IsDefined(typeof(VallarixWindows), window)) Vallarix.Instance.OpenWindow(window);
				else Console.WriteLine("windows: {0}", string.Join(", ", Enum.GetNames(typeof(VallarixWindows))));
				break;
			case "escape":
				Input.PressKey(KeyCode.Escape);
				break;
			case "swipe":
				if (words.Length == 2 && (words[1] == "left" || words[1] == "right")) Swipe(words[1] == "left" ? -1 : 1);
				else Console.WriteLine("usage: swipe left|right");
				break;
			case "touch":
				if (words.Length == 3 && Number(words[1], out x) && Number(words[2], out y)) Input.SetTouch(0, new Vector2(x, y));
				else Console.WriteLine("usage: touch X Y");
				break;
			case "release":
				Input.ReleaseTouch(0);
				break;
			case "tilt":
				if (words.Length == 2 && Number(words[1], out x)) Input.acceleration = new Vector3(x, 0, 0);
				else Console.WriteLine("usage: tilt X");
				break;
			case "pause":
				if (words.Length == 2 && (words[1] == "on" || words[1] == "off")) Engine.ApplicationPause(words[1] == "on");
				else Console.WriteLine("usage: pause on|off");
				break;
			case "show":
				Console.WriteLine(Show());
				break;
			default:
				Console.WriteLine("unknown command: {0}; {1}", words[0], Help);
				break;
		}
	}

	public void Frames(int count) {
		// Stops early once the game asks to quit, so a large count after a quit runs no further
		// frames.
		for (var i = 0; i < count && !Engine.QuitRequested; i++) Engine.RunFrame(FrameLength);
	}

	/// <summary>
	/// A finger down in the middle of the screen, three moves of 60 px a frame, then up.
	/// </summary>
	private void Swipe(int direction) {
		var start = new Vector2(Screen.width / 2, Screen.height / 2);
		for (var i = 0; i < 4; i++) {
			// The offsets are 0, 60, 120 and 180 px; a left swipe (direction -1) moves from the
			// centre to 180 px left of it.
			Input.SetTouch(0, start + Vector2.right * (60 * i * direction));
			Frames(1);
		}
		Input.ReleaseTouch(0);
		// One frame after the release, so the game sees the finger lift.
		Frames(1);
	}

	private static bool Number(string text, out float value) {
		// Invariant culture, so 0.5 parses the same whatever the machine's locale.
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}
}
