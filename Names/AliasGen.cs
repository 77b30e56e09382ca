/*
 * Builds random title-cased aliases from the rows of the alias sheet and the patterns in
 * Alias_mix.txt. Init loads both once. MixAlias then walks the patterns and fills each adjective
 * or noun token from the part getters. The getters share lastItem, so that consecutive parts come
 * from different rows and "k" values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

public class AliasGen
{
	public static List<Dictionary<string, string>> list;

	/// <summary>
	/// Row the previous part came from. It stays null until Init runs, and every getter
	/// dereferences it, so Init must run first.
	/// </summary>
	public static Dictionary<string, string> lastItem;

	private static int rnd(int a) => Rand.Range(0, a);

	public static string AdjectivePart
	{
		get
		{
			// Draws start at index 1, so row 0 is never returned. After 10000 rejected or empty
			// draws, the placeholder "(A)" is returned instead.
			for (var i = 0; i < 10000; i++)
			{
				var item = list[Rand.Range(1, list.Count)];
				if (item == lastItem || item["k"] == lastItem["k"])
					continue;
				var key = "a" + Rand.Range(1, 9);
				if (item[key] != "")
				{
					lastItem = item;
					return item[key];
				}
			}
			return "(A)";
		}
	}

	public static string NounPart
	{
		get
		{
			for (var i = 0; i < 10000; i++)
			{
				var item = list[Rand.Range(1, list.Count)];
				var k = item["k"];
				if (item == lastItem || k == lastItem["k"])
					continue;
				// One of n1 and n2 is tried at random, and the other is tried before a new row is
				// drawn.
				var first = Rand.Range(0, 2) == 0 ? "n1" : "n2";
				var second = first == "n1" ? "n2" : "n1";
				if (item[first] != "")
				{
					lastItem = item;
					return item[first];
				}
				if (item[second] != "")
				{
					lastItem = item;
					return item[second];
				}
			}
			return "(N)";
		}
	}

	public static string NounAltPart
	{
		get
		{
			for (var i = 0; i < 10000; i++)
			{
				var item = list[Rand.Range(1, list.Count)];
				var k = item["k"];
				if (item == lastItem || k == lastItem["k"])
					continue;
				var first = Rand.Range(0, 2) == 0 ? "n3" : "n4";
				var second = first == "n3" ? "n4" : "n3";
				if (item[first] != "")
				{
					lastItem = item;
					return item[first];
				}
				if (item[second] != "")
				{
					lastItem = item;
					return item[second];
				}
			}
			return "(N2)";
		}
	}

	public static string AdjectiveAltPart
	{
		get
		{
			for (var i = 0; i < 10000; i++)
			{
				var item = list[Rand.Range(1, list.Count)];
				if (item == lastItem || item["k"] == lastItem["k"])
					continue;
				var first = Rand.Range(0, 2) == 0 ? "a9" : "a10";
				var second = first == "a9" ? "a10" : "a9";
				if (item[first] != "")
				{
					lastItem = item;
					return item[first];
				}
				if (item[second] != "")
				{
					lastItem = item;
					return item[second];
				}
			}
			return "(A2)";
		}
	}

	public static void Init()
	{
		if (list != null)
			return;
		var excelData = Lang.alias;
		list = excelData.BuildList();
		lastItem = list[0];
		listMix.Clear();
		// Each line is "chance,tokens". For example, "5,A+ +N" gives chance 5 and the tokens A, a
		// space and N. Lines without a comma are skipped.
		foreach (var s in IO.LoadTextArray(new FileInfo(Lang.alias.path).Directory.FullName + "/Alias_mix.txt"))
		{
			var ss = s.Split(',');
			if (ss.Length < 2)
				continue;
			listMix.Add(new Mix
			{
				chance = ss[0].ToInt(),
				texts = ss[1].Split('+')
			});
		}
	}

	public static string GetRandomAlias()
	{
		if (list == null)
			Init();
		lastItem = list[0];
		return Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(MixAlias());
	}

	public static List<Mix> listMix = new();

	public class Mix
	{
		public int chance;

		public string[] texts;
	}

	private static string MixAlias()
	{
		foreach (var mix in listMix)
		{
			// Patterns are tried in file order, and one is used only when rnd(chance) returns 0.
			// The first pattern used wins; if none is used, a single noun is returned.
			if (rnd(mix.chance) != 0)
				continue;
			var text = "";
			foreach (var token in mix.texts)
			{
				switch (token)
				{
					case "N":
						text += NounPart;
						continue;
					case "N2":
						text += NounAltPart;
						continue;
					case "A":
						text += AdjectivePart;
						continue;
					case "A2":
						text += AdjectiveAltPart;
						continue;
				}

				text += token;
			}

			return text;
		}

		return NounPart;
	}

	private static string MixEN()
	{
		if (rnd(8) == 0)
			return "The " + NounPart;
		if (rnd(20) == 0)
			return NounPart;
		return rnd(8) == 0 ? NounPart + " of " + NounPart : AdjectivePart + " " + NounPart;
	}
}
