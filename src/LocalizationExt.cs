using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using dalbelix.data.model;

/// <summary>
/// Texts of the game data, which names them by number (ServerLocalizedString.Id and the like),
/// looked up as LocalizationExt.Get(key) or key.Get().
/// They come from the data file Resources/LocalizationExt: a JSON object of languages, each an
/// object of id to text, e.g. {"English":{"101":"Farm"},"Russian":{...}}. A text is read in
/// language, or, while that is unset, in the language Localization uses; missing there, in the
/// first language that has it; missing everywhere, the key itself is returned.
/// </summary>
public static class LocalizationExt
{
	public static string language;

	static Dictionary<string, Dictionary<string, string>> texts;

	public static string Get(this string key)
	{
		load();
		Dictionary<string, string> languageTexts;
		string text;
		if (key == null)
			return null;
		if (texts.TryGetValue(language ?? Localization.language, out languageTexts) && languageTexts.TryGetValue(key, out text))
			return text;
		foreach (var other in texts.Values)
		{
			if (other.TryGetValue(key, out text))
				return text;
		}
		return key;
	}

	/// <summary>
	/// The text of a server string: the template its Id names, with the substitutions put in
	/// place of {0}, {1}, ... in their order. Without substitutions the template is returned as
	/// it is, braces and all.
	/// </summary>
	public static string Get(this ServerLocalizedString serverString)
	{
		string template = Get(serverString.Id.ToString());
		if (serverString.SubstLength == 0)
			return template;
		var args = new object[serverString.SubstLength];
		for (int i = 0; i < args.Length; i++)
			args[i] = serverString.Subst(i);
		return string.Format(template, args);
	}

	static void load()
	{
		if (texts != null)
			return;
		TextAsset asset = Resources.Load<TextAsset>("LocalizationExt");
		texts = asset == null ? null : JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(asset.text);
		if (texts == null)
			texts = new Dictionary<string, Dictionary<string, string>>();
	}
}
