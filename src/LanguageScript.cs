using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The game's texts by number, in the language chosen with LanguageSelection (NGUI Localization).
/// Read once from Resources/Language.txt: tab-separated, a header "id", then one column a
/// language named as Localization names it; the first language stands in for a missing one.
/// </summary>
public static class LanguageScript {

	static string[] languages;
	static Dictionary<int, string[]> texts;

	public static string get_string (int id) {
		if (texts == null)
			load();
		string[] row;
		if (!texts.TryGetValue(id, out row))
			return string.Empty;
		int col = Array.IndexOf(languages, Localization.language);
		if (col < 0 || col >= row.Length || row[col] == "")
			col = 0;
		return row[col];
	}

	static void load () {
		string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Language.txt"));
		string[] head = lines[0].Split('\t');
		languages = new string[head.Length - 1];
		Array.Copy(head, 1, languages, 0, languages.Length);
		texts = new Dictionary<int, string[]>();
		for (int i = 1; i < lines.Length; i++) {
			string[] cells = lines[i].Split('\t');
			int id;
			if (cells.Length < 2 || !int.TryParse(cells[0], out id))
				continue;
			string[] row = new string[cells.Length - 1];
			Array.Copy(cells, 1, row, 0, row.Length);
			texts[id] = row;
		}
	}
}
