/*
 * Tests the name, alias and word generators, which read the tables loaded by Lang.Init. Each test
 * reloads English and seeds UnityEngine.Random with 7, so the draws repeat from run to run.
 * Several tests replace a generator's listMix with one Mix of chance 1, which makes the output
 * follow that template.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class NameTests
{
	public NameTests()
	{
		Lang.Init("EN");
		UnityEngine.Random.InitState(7);
	}

	[Fact]
	public void NamesAliasesAndWordsComeFromTheTables()
	{
		string name = NameGen.getRandomName();
		// The first row of NameGen.list is passed over. The name, in lower case, must begin with
		// some other row's "a" entry.
		Assert.Contains(NameGen.list.Skip(1), row => name.ToLower().StartsWith(row["a"]));
		Assert.NotEmpty(AliasGen.GetRandomAlias());
		Assert.Contains(WordGen.Get("faction"), new[] { "guild", "order", "clan" });
		Assert.Equal(new[] { "mother", "father", "elder" }, WordGen.GetList("parent"));
		Assert.Contains(WordGen.GetID("god"), new[] { 8, 9 });
		Assert.Contains(WordGen.ADV, new[] { "silent", "iron" });
		Assert.Contains(WordGen.GOD, new[] { "Veyra", "Othan" });
		Assert.NotEmpty(WordGen.PARENT);
	}

	[Fact]
	public void CombinedNameUsesTheBaseWordOrTheRoom()
	{
		WordGen.Init();
		// With ALIAS, " of the " and D as the only template, D takes the passed room word "tower"
		// when the last argument is true. Without it, D is drawn from the faction group. Every
		// word comes out capitalised.
		WordGen.listMix = new List<WordGen.Mix> { new WordGen.Mix { chance = 1, texts = new[] { "ALIAS", " of the ", "D" } } };
		Assert.Equal("Red Fox Of The Tower", WordGen.GetCombinedName("red fox", "tower", true));
		Assert.Matches("^Red Fox Of The (Guild|Order|Clan)$", WordGen.GetCombinedName("red fox"));
	}

	[Fact]
	public void OfJoinsTwoWordsByTheLanguageTexts()
	{
		Assert.Matches("^(sword of Fire|sword for Fire|Fire's sword)$", WordGen.Of("sword", "fire"));
	}

	[Fact]
	public void MergeKeepsSpacesWhereAPartHasThem()
	{
		Assert.Equal("old guild hall", WordGen.Merge("old", "guild hall"));
		Assert.Equal("a's b", WordGen.Merge("a's", "b"));
		// A space is kept when the second part has one, when the first ends in "'s", and after a
		// 13-letter first part. Within 40 tries, "iron" and "wolf" must fuse at least once.
		Assert.Equal("fourteenchars ab", WordGen.Merge("fourteenchars", "ab"));
		Assert.Contains(Enumerable.Range(0, 40).Select(_ => WordGen.Merge("iron", "wolf")), s => s == "ironwolf");
	}

	[Fact]
	public void HashMergeFusesThePartWithTheBaseWord()
	{
		WordGen.Init();
		WordGen.listMix = new List<WordGen.Mix> { new WordGen.Mix { chance = 1, texts = new[] { "iron", "#merge", "wolf" } } };
		// "#merge" fuses iron and wolf into one word. Within 40 draws each, the result must be
		// joined to "Keep" both with and without a space.
		Assert.Contains(Enumerable.Range(0, 40).Select(_ => WordGen.GetCombinedName(null, "keep", true)), s => s == "IronwolfKeep");
		Assert.Contains(Enumerable.Range(0, 40).Select(_ => WordGen.GetCombinedName(null, "keep", true)), s => s == "Ironwolf Keep");
	}

	[Fact]
	public void JapaneseNamesRerollTheLongVowelBeforeASmallTsu()
	{
		Lang.Init("JP");
		List<string> names = Enumerable.Range(0, 300).Select(_ => NameGen.getRandomName()).ToList();
		// None of 300 Japanese names may hold a long vowel mark right before a small tsu, yet
		// names starting "カー" must still occur.
		Assert.DoesNotContain(names, n => n.Contains("ーッ"));
		Assert.Contains(names, n => n.StartsWith("カー"));
	}

	[Fact]
	public void NameStyleCapitalisesTheFirstLetter()
	{
		Assert.True(char.IsUpper(NameGen.getRandomName()[0]));
		// A nameStyle of 0 leaves the first letter lower case, where the default capitalises it.
		Lang.setting.nameStyle = 0;
		Assert.True(char.IsLower(NameGen.getRandomName()[0]));
	}

	[Fact]
	public void AnAliasPartNeverSharesTheKOfThePartBefore()
	{
		AliasGen.Init();
		Dictionary<string, string> gilded = AliasGen.list.First(row => row["a1"] == "gilded");
		for (int i = 0; i < 200; i++)
		{
			// lastItem is set back to the gilded row on each pass, because AdjectivePart moves it
			// to the row just picked, which the next line inspects.
			AliasGen.lastItem = gilded;
			string part = AliasGen.AdjectivePart;
			Assert.NotEqual("3", AliasGen.lastItem["k"]);
			Assert.NotEqual("brave", part);
		}
	}

	[Fact]
	public void MixChanceOneAlwaysMatchesAndKeepsLiterals()
	{
		AliasGen.Init();
		AliasGen.listMix = new List<AliasGen.Mix> { new AliasGen.Mix { chance = 1, texts = new[] { "the ", "N", "-born" } } };
		for (int i = 0; i < 20; i++)
		{
			// Literal pieces stay and N becomes a word. The whole alias is capitalised word by
			// word, as in "The Xxx-Born".
			Assert.Matches("^The [A-Z][a-z]+-Born$", AliasGen.GetRandomAlias());
		}
	}

	[Fact]
	public void ASecondInitDoesNotDuplicateGroups()
	{
		WordGen.Init();
		WordGen.Init();
		// Calling Init twice must leave the faction group with three entries, not six.
		Assert.Equal(3, WordGen.groups["faction"].Count);
	}
}
