using System;
using System.Collections.Generic;
using System.IO;

namespace meldefen.Localization
{
	/// <summary>
	/// The game's texts by id, read once from the string table shipped beside the code
	/// (Localization.txt: one "ID&lt;tab&gt;text" a line, # starts a comment, \n a new line).
	/// </summary>
	public static class LocalizationManager
	{
		const string TABLE = "meldefen/Localization/Localization.txt";

		static Dictionary<string, string> strings;

		/// <summary>The text for locID; "#" + locID when the table lacks it.</summary>
		public static string GetString(string locID)
		{
			if (string.IsNullOrEmpty(locID)) return string.Empty;
			if (strings == null) strings = Load();
			return strings.TryGetValue(locID.Trim(), out var text) ? text : "#" + locID;
		}

		static Dictionary<string, string> Load()
		{
			var table = new Dictionary<string, string>();
			var path = Path.Combine(AppContext.BaseDirectory, TABLE);
			foreach (var line in File.ReadLines(path))
			{
				if (line.Length == 0 || line[0] == '#') continue;
				var tab = line.IndexOf('\t');
				if (tab <= 0) continue;
				table[line.Substring(0, tab).Trim()] = line.Substring(tab + 1).Replace("\\n", "\n");
			}
			return table;
		}
	}
}
