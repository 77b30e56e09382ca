/*
 * Loads a language's tables with Lang.Init before any generator reads them, then prints three
 * random names, three aliases and three combined names, one combined name built with "tower", the
 * faction word list, the three WordGen constants and "sword" joined with GOD through Of.
 */
using System;

namespace Example
{
	public static partial class Scenes
	{
		// names [EN|JP]: names, aliases, combined names and words drawn from the language's tables.
		public static void Names(string lang)
		{
			Lang.Init(lang);
			for (int i = 0; i < 3; i++)
			{
				Console.WriteLine("name: " + NameGen.getRandomName());
			}
			for (int i = 0; i < 3; i++)
			{
				Console.WriteLine("alias: " + AliasGen.GetRandomAlias());
			}
			for (int i = 0; i < 3; i++)
			{
				Console.WriteLine("combined: " + WordGen.GetCombinedName(AliasGen.GetRandomAlias()));
			}
			Console.WriteLine("room: " + WordGen.GetCombinedName(AliasGen.GetRandomAlias(), "tower", true));
			Console.WriteLine("faction: " + string.Join(", ", WordGen.GetList("faction")));
			Console.WriteLine("adv: " + WordGen.ADV + ", parent: " + WordGen.PARENT + ", god: " + WordGen.GOD);
			Console.WriteLine("of: " + WordGen.Of("sword", WordGen.GOD));
		}
	}
}
