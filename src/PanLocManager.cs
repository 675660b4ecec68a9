using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The languages of the translation table, in the order of its columns.
/// </summary>
public enum Languages
{
	en,
	tr,
	ru
}

/// <summary>
/// Reads the translation table shipped with the game (Localization.txt: a header line, then a key
/// and one text for each language, tab-separated) and answers the text of a key in the current
/// language. A key the table lacks comes back as the key.
/// </summary>
public class PanLocManager
{
	private static PanLocManager _instance;
	private readonly Dictionary<string, string[]> _texts = new Dictionary<string, string[]>();

	public Languages Language;

	public static PanLocManager Instance
	{
		get
		{
			if (_instance == null)
				_instance = new PanLocManager();
			return _instance;
		}
	}

	private PanLocManager()
	{
		var lines = File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "Localization.txt"));
		for (var i = 1; i < lines.Length; i++)
		{
			var columns = lines[i].Split('\t');
			_texts[columns[0]] = columns;
		}
	}

	public string Get(string term)
	{
		string[] columns;
		if (!_texts.TryGetValue(term, out columns))
			return term;
		return columns[(int)Language + 1];
	}
}
