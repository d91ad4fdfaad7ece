// Replacement for the NGUI kit (outside code that is not served): the global Localization, key to text.
// The texts come from the data file Resources/Localization (a CSV: a header row "KEY,English,Russian,...",
// then one row per key; a field holding commas, quotes or line breaks is quoted, "" is a quote). A key
// missing from the file, or with no text in any column, reads as the key itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Localization {
	static string[] mLanguages;
	static Dictionary<string, string[]> mDictionary;
	static string mLanguage;

	/// <summary>
	/// The language the texts are read in, one of the file's column names ("English", "Russian", ...).
	/// Before it is set it is the file's first language. A language the file has no column for may be
	/// set: texts then come from the first column.
	/// </summary>
	public static string language {
		get {
			load();
			if (string.IsNullOrEmpty(mLanguage)) {
				return mLanguages.Length > 0 ? mLanguages[0] : "English";
			}
			return mLanguage;
		}
		set {
			mLanguage = value;
		}
	}

	public static bool Exists(string key) {
		load();
		return key != null && mDictionary.ContainsKey(key);
	}

	/// <summary>The key's text in the current language, else in the first language, else the key.</summary>
	public static string Get(string key) {
		load();
		string[] texts;
		if (key == null || !mDictionary.TryGetValue(key, out texts)) {
			return key;
		}
		int column = Array.IndexOf(mLanguages, language);
		if (column >= 0 && column < texts.Length && !string.IsNullOrEmpty(texts[column])) {
			return texts[column];
		}
		foreach (string text in texts) {
			if (!string.IsNullOrEmpty(text)) {
				return text;
			}
		}
		return key;
	}

	public static string Format(string key, params object[] parameters) {
		return string.Format(Get(key), parameters);
	}

	/// <summary>The two-letter code of the current language ("en" for English, "ru" for Russian).</summary>
	public static string GetLocale() {
		string name = language;
		foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.NeutralCultures)) {
			if (culture.EnglishName == name) {
				return culture.TwoLetterISOLanguageName;
			}
		}
		return name.Length >= 2 ? name.Substring(0, 2).ToLowerInvariant() : name.ToLowerInvariant();
	}

	static void load() {
		if (mDictionary != null) {
			return;
		}
		mDictionary = new Dictionary<string, string[]>();
		mLanguages = new string[0];
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		if (asset == null) {
			return;
		}
		List<List<string>> rows = parseCsv(asset.text);
		if (rows.Count == 0) {
			return;
		}
		List<string> header = rows[0];
		mLanguages = header.GetRange(1, header.Count - 1).ToArray();
		for (int i = 1; i < rows.Count; i++) {
			List<string> row = rows[i];
			if (row.Count < 2 || string.IsNullOrEmpty(row[0])) {
				continue;
			}
			mDictionary[row[0]] = row.GetRange(1, row.Count - 1).ToArray();
		}
	}

	static List<List<string>> parseCsv(string text) {
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; i++) {
			char c = text[i];
			if (quoted) {
				if (c == '"' && i + 1 < text.Length && text[i + 1] == '"') {
					field.Append('"');
					i++;
				} else if (c == '"') {
					quoted = false;
				} else {
					field.Append(c);
				}
			} else if (c == '"') {
				quoted = true;
			} else if (c == ',') {
				row.Add(field.ToString());
				field.Clear();
			} else if (c == '\n' || c == '\r') {
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') {
					i++;
				}
				row.Add(field.ToString());
				field.Clear();
				rows.Add(row);
				row = new List<string>();
			} else {
				field.Append(c);
			}
		}
		if (field.Length > 0 || row.Count > 0) {
			row.Add(field.ToString());
			rows.Add(row);
		}
		return rows;
	}
}
