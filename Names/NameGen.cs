/*
 * Makes a random personal name by joining a random "a" value and a random "b" value from the names
 * sheet, both drawn from index 1.
 */
using System;
using System.Collections.Generic;

public class NameGen
{
	public static List<Dictionary<string, string>> list;

	public static void Init()
	{
		if (list != null)
			return;
		var excelData = Lang.names;
		excelData.BuildList();
		list = excelData.sheets["_default"].list;
	}

	public static string getRandomName()
	{
		if (list == null)
			Init();
		string text;
		// In Japanese, results containing "ーッ" are redrawn. In other languages, the first letter
		// is capitalized when nameStyle is nonzero.
		do text = Name1() + Name2(); while (Lang.isJP && text.IndexOf("ーッ") != -1);
		if (Lang.isJP)
			return text;
		if (Lang.setting.nameStyle != 0)
			text = text[0].ToString().ToUpper() + text[1..];
		return text;
	}

	private static string Name1()
	{
		string text;
		do text = list[Rand.Range(1, list.Count)]["a"]; while (text == "");
		return text;
	}

	private static string Name2()
	{
		return list[Rand.Range(1, list.Count)]["b"];
	}
}
