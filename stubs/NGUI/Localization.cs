// Stands in for the NGUI interface kit's Localization, written from what the game calls: languages and
// texts from Resources/Localization.csv (first row KEY then one column a language), the chosen
// language kept in PlayerPrefs "Language".
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class Localization
{
	static string[] languages;
	static Dictionary<string, string[]> texts;
	static string current;

	static void Load()
	{
		if (texts != null) return;
		texts = new Dictionary<string, string[]>();
		string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.csv");
		if (!File.Exists(path)) return;
		string[] lines = File.ReadAllLines(path);
		if (lines.Length == 0) return;
		string[] head = Split(lines[0]);
		languages = new string[head.Length - 1];
		Array.Copy(head, 1, languages, 0, languages.Length);
		for (int i = 1; i < lines.Length; i++)
		{
			string[] cells = Split(lines[i]);
			if (cells[0].Length > 0) texts[cells[0]] = cells;
		}
	}

	static string[] Split(string line)
	{
		List<string> cells = new List<string>();
		StringBuilder sb = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (quoted)
			{
				if (c != '"') sb.Append(c);
				else if (i + 1 < line.Length && line[i + 1] == '"') { sb.Append('"'); i++; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { cells.Add(sb.ToString().Replace("\\n", "\n")); sb.Clear(); }
			else sb.Append(c);
		}
		cells.Add(sb.ToString().Replace("\\n", "\n"));
		return cells.ToArray();
	}

	public static string[] knownLanguages { get { Load(); return languages; } }

	/// <summary>The saved language if known, else the first column. Setting a known language saves it
	/// and sends OnLocalize to every active object.</summary>
	public static string language
	{
		get
		{
			if (current == null)
			{
				Load();
				string saved = PlayerPrefs.GetString("Language", "");
				current = languages == null || languages.Length == 0 ? saved : Array.IndexOf(languages, saved) >= 0 ? saved : languages[0];
			}
			return current;
		}
		set
		{
			Load();
			if (value == language || (languages != null && Array.IndexOf(languages, value) < 0)) return;
			current = value;
			PlayerPrefs.SetString("Language", value);
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
				if (t) t.SendMessage("OnLocalize", null, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>The key's text in the current language; the key itself when there is none.</summary>
	public static string Get(string key)
	{
		Load();
		int column = languages == null ? -1 : Array.IndexOf(languages, language) + 1;
		return key != null && texts.TryGetValue(key, out string[] cells) && column > 0 && column < cells.Length ? cells[column] : key;
	}
}
