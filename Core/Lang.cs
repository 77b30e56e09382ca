/*
 * Loads a language from its folder under the package: the nameStyle setting from lang.ini, the
 * General.xlsx texts keyed by id, and the alias, name and word tables, which are only given their
 * paths here.
 */
using Core;
using System.Collections.Generic;
using System.IO;

// The current language: its tables and texts, read from Package/Lang/<lang>/.
public static class Lang
{
	public class Setting
	{
		public int nameStyle;
	}

	public static string langCode;

	public static bool isJP;

	public static Setting setting;

	public static ExcelData alias;

	public static ExcelData names;

	public static Dictionary<string, string> texts = new Dictionary<string, string>();

	public static void Init(string lang)
	{
		string dir = CorePath.packageCore + "Lang/" + lang + "/";
		Lang.langCode = lang;
		Lang.isJP = (lang == "JP");
		Lang.setting = new Setting();
		// lang.ini holds "key=value" lines.
		foreach (string line in IO.LoadTextArray(dir + "lang.ini"))
		{
			string[] kv = line.Split('=');
			if (kv[0].Trim() == "nameStyle")
			{
				// Only the nameStyle key is read, and a value that is not a number gives 0 through
				// ToInt.
				Lang.setting.nameStyle = kv[1].ToInt();
			}
		}
		Lang.alias = new ExcelData(dir + "Alias.xlsx");
		Lang.names = new ExcelData(dir + "Names.xlsx");
		Lang.texts.Clear();
		foreach (Dictionary<string, string> row in new ExcelData(dir + "General.xlsx").BuildList())
		{
			// Each row needs id and text columns, and a repeated id keeps the later row's text.
			Lang.texts[row["id"]] = row["text"];
		}
		WordGen.source = new LangWord(dir + "Word.xlsx");
		WordGen.initialized = false;
		AliasGen.list = null;
		NameGen.list = null;
	}

	public static string Get(string id)
	{
		// An id with no text comes back as itself.
		return Lang.texts.TryGetValue(id, out string text) ? text : id;
	}
}
