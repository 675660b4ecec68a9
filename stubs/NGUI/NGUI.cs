// Stand-in for the NGUI widget kit: widgets keep their size, colour, sprite and text; nothing is
// drawn. Every sprite of the (blank placeholder) atlas has the same size.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public int width = 100;
	public int height = 100;
	public Color color = Color.white;

	public void SetDirty() {
	}
}

public class UISprite : UIWidget {
	public const int PlaceholderWidth = 104;
	public const int PlaceholderHeight = 216;

	public string spriteName;

	/// <summary>
	/// Sets the widget to the size of its sprite.
	/// </summary>
	public void MakePixelPerfect() {
		width = PlaceholderWidth;
		height = PlaceholderHeight;
	}
}

/// <summary>
/// Sized by its text, as a label that resizes freely; with ResizeHeight it keeps its width and
/// wraps the text into lines.
/// </summary>
public class UILabel : UIWidget {
	public enum Overflow {
		ResizeFreely,
		ResizeHeight
	}

	public Overflow overflowMethod = Overflow.ResizeFreely;
	public int fontSize = 20;
	private string _text = "";

	public string text {
		get { return _text; }
		set {
			_text = value ?? "";
			var glyphWidth = fontSize / 2;
			var lines = 0;
			var longest = 0;
			foreach (var line in _text.Split('\n')) {
				if (line.Length > longest) longest = line.Length;
				lines += overflowMethod == Overflow.ResizeHeight ? 1 + line.Length * glyphWidth / (width > 0 ? width : 1) : 1;
			}
			if (overflowMethod == Overflow.ResizeFreely) width = longest * glyphWidth;
			height = lines * fontSize;
		}
	}
}

public class UIPopupList : UIWidget {
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	private string _value;

	/// <summary>
	/// A new choice calls the onChange delegates, with current pointing at this list.
	/// </summary>
	public string value {
		get { return _value; }
		set {
			if (_value == value) return;
			_value = value;
			current = this;
			foreach (var eventDelegate in onChange.ToArray()) eventDelegate.Execute();
			current = null;
		}
	}
}

public class EventDelegate {
	public delegate void Callback();

	private readonly Callback _callback;

	public EventDelegate(Callback callback) {
		_callback = callback;
	}

	public void Execute() {
		_callback();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) {
		var eventDelegate = new EventDelegate(callback);
		list.Add(eventDelegate);
		return eventDelegate;
	}
}

/// <summary>
/// NGUI's own localisation: the languages it knows and the one chosen.
/// </summary>
public static class Localization {
	public static string[] knownLanguages;
	public static string language;
}
