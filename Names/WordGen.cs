/*
 * Draws words from LangWord rows grouped by their group id, and composes names from the
 * Word_mix.txt patterns by mixing those words with AliasGen parts and NameGen names. Every public
 * entry point calls Init on first use, and source must be set before that. Init also initializes
 * AliasGen, because GetCombinedName reads AliasGen.list.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class WordGen
{

	public static Dictionary<string, List<LangWord.Row>> groups = new();

	public static LangWord source;

	public static bool initialized;

	public static bool isJP => Lang.isJP;

	public static void Init()
	{
		// groups is rebuilt, so a second Init does not duplicate its rows.
		source.Init();
		initialized = true;
		groups.Clear();
		foreach (var row in source.rows)
			groups.GetOrCreate(row.group).Add(row);
		listMix.Clear();
		foreach (var s in IO.LoadTextArray(new FileInfo(Lang.alias.path).Directory.FullName + "/Word_mix.txt"))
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
		AliasGen.Init();
	}

	public static int GetID(string idGroup)
	{
		if (!initialized)
			Init();
		return groups[idGroup].RandomItem().id;
	}

	public static string Get(string idGroup)
	{
		if (!initialized)
			Init();
		// The indexer throws for an unknown group id. A row's name may hold comma-separated
		// alternatives, and one non-empty alternative is chosen, with each step retrying up to
		// 1000 times.
		var rows = groups[idGroup];
		string text = null;
		for (var i = 0; i < 1000; i++)
		{
			text = rows.RandomItem().GetText("name");
			if (!text.IsEmpty())
				break;
		}
		if (text == null)
			return "null";
		var array = text.Split(',');
		for (var i = 0; i < 1000; i++)
		{
			text = array.RandomItem();
			if (!text.IsEmpty())
				break;
		}
		return text;
	}

	public static List<string> GetList(string idGroup)
	{
		if (!initialized)
			Init();
		var list = new List<string>();
		foreach (var row in groups[idGroup])
		{
			var text = row.GetText("name");
			if (text.IsEmpty())
				continue;
			// Empty pieces between commas are kept.
			var array = text.Split(',');
			foreach (var item in array)
				list.Add(item);
		}
		return list;
	}

	public static string GetCombinedName(string alias, string idGroup = "faction", bool room = false)
	{
		if (!initialized)
			Init();
		AliasGen.lastItem = AliasGen.list[0];
		// When room is set, the group id itself is the base word instead of a word drawn from that
		// group.
		var text = (room ? idGroup : Get(idGroup)).ToTitleCase();
		var doMerge = false;
		foreach (var mix in listMix)
		{
			if (Rand.rnd(mix.chance) != 0)
				continue;
			var str = "";
			foreach (var token in mix.texts)
			{
				if (token.StartsWith('$'))
				{
					var idGroup2 = token.Replace("$", "");
					str += Get(idGroup2);
				}
				else
				{
					switch (token)
					{
						// The #merge token skips the merge check for itself, so the next token is
						// appended first and then the whole string is merged with the base word.
						// For example, "#merge+N" gives Merge(noun, base).
						case "#merge":
							doMerge = true;
							continue;
						case "D":
							str += text;
							break;
						case "N":
							str += AliasGen.NounPart;
							break;
						case "N2":
							str += AliasGen.NounAltPart;
							break;
						case "A":
							str += AliasGen.AdjectivePart;
							break;
						case "A2":
							str += AliasGen.AdjectiveAltPart;
							break;
						case "NAME":
							str += NameGen.getRandomName();
							break;
						case "ALIAS":
							str += alias;
							break;
						default:
							str += token;
							break;
					}
				}
				if (!doMerge)
					continue;

				doMerge = false;
				str = Merge(str, text);
			}
			return str.ToTitleCase(true);
		}
		// No pattern was chosen, so the title-cased base word is returned.
		return text;
	}

	internal static string RandomGenitiveParticle()
	{
		if (Rand.rnd(3) == 0)
			return "";
		return "の";
	}

	public static string Merge(string a, string b)
	{
		// A space in either part or an apostrophe in the first keeps the parts apart. Otherwise
		// they join without a space unless rnd(4) is 0 or the combined length reaches 14. For
		// example, Stone and Wolf give StoneWolf (9 letters).
		if (a.Contains(" ") || a.Contains("'") || b.Contains(" "))
			return a + " " + b;
		if (Rand.rnd(4) == 0 || (a + b).Length >= 14)
			return a + " " + b;
		return a + b;
	}

	public static string Of(string a, string b)
	{
		if (Rand.rnd(4) != 0)
			return "_of".lang(b.ToTitleCase(), a);
		return Rand.rnd(4) == 0 ? "_for".lang(b.ToTitleCase(), a) : "_'s".lang(b.ToTitleCase(), a);
	}

	public static List<Mix> listMix = new();

	public static string ADV => Get("adv");

	public static string PARENT => Get("parent");

	public static string GOD => Get("god");

	public class Mix
	{
		public int chance;

		public string[] texts;
	}
}
