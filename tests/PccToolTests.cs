using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PccToolTests : IDisposable
{
	readonly UIPCC ui;

	PCCData Data => ui.actor.pcc.data;

	public PccToolTests()
	{
		Engine.Clear();
		PCCManager.exportPath = Path.Combine(Path.GetTempPath(), "pcctool-" + Guid.NewGuid().ToString("N")) + "/";
		ui = Scenes.PccToolScene().ui;
		Engine.RunFrames(1);
	}

	public void Dispose()
	{
		if (Directory.Exists(PCCManager.exportPath))
			Directory.Delete(PCCManager.exportPath, true);
	}

	UIItemPCC Row(Component layout, int i) => layout.transform.Cast<Transform>().ElementAt(i).GetComponent<UIItemPCC>();

	[Fact]
	public void TheEditorOpensWithARowPerProfilePart()
	{
		Assert.Equal(PCCManager.current.genFull.parts.Select(p => "pcc_" + p.name).Select(id => id.lang()), ui.layoutParts.transform.Cast<Transform>().Select(t => t.GetComponent<UIItemPCC>().text.text));
		Assert.Equal("Body", Row(ui.layoutParts, 0).text.text);
		Assert.Equal(new[] { "body" }, Data.map.Keys);
		Assert.False(ui.windowPart.gameObject.activeSelf);
		Assert.Equal(PCCManager.exportPath, ui.exportPath);
	}

	[Fact]
	public void APartRowPicksAPartOrNoneColoursItAndOpensItsWindow()
	{
		UIItemPCC body = Row(ui.layoutParts, 0), hair = Row(ui.layoutParts, 3);
		Assert.Equal((0f, 0f), (body.slider.minValue, body.slider.maxValue));
		Assert.Equal(2f, hair.slider.maxValue);
		hair.slider.value = 2;
		Assert.Equal(("2", "2"), (Data.map["hair"][1], hair.text2.text));
		string color = Data.map["hair"][2];
		for (int i = 0; i < 20 && Data.map["hair"][2] == color; i++)
			hair.buttonColor.onClick.Invoke();
		Assert.NotEqual(color, Data.map["hair"][2]);
		hair.slider.value = 0;
		Assert.False(Data.map.ContainsKey("hair"));
		Assert.Equal("", hair.text2.text);

		body.buttonSetting.onClick.Invoke();
		WindowPart window = ui.windowPart;
		Assert.True(window.gameObject.activeSelf);
		Assert.Equal("female/body/1", window.textName.text);
		Assert.Equal("100", window.inputWeight.text);
		window.OnChangeWeight("7");
		window.OnChangeWeight("heavy");
		window.OnChangeTag("tall,,old");
		window.ddColor2.value = 2;
		PCC.Part part = window.part;
		Assert.Equal((7, 3, PCC.Part.Colors.Hair), (part.setting.weight, part.setting.tags.Length, part.setting.colors2));
		hair.buttonSetting.onClick.Invoke();
		Assert.False(window.gameObject.activeSelf);
	}

	[Fact]
	public void PartsWithoutANumberSortLast()
	{
		PCC.PartsSet cloth = PCCManager.current.GetBodySet("female").map["cloth"];
		cloth.map["robe"] = new PCC.Part { id = "robe", partsSet = cloth, bodySet = cloth.bodySet };
		cloth.map["0"] = new PCC.Part { id = "0", partsSet = cloth, bodySet = cloth.bodySet };
		ui.RefreshParts();
		UIItemPCC row = Row(ui.layoutParts, 5);
		row.slider.value = 4;
		Assert.Equal("robe", row.text2.text);
		row.slider.value = 1;
		Assert.Equal("0", row.text2.text);
	}

	[Fact]
	public void TheEditorsButtonsRandomizeResetRecolourAndSwitch()
	{
		ui.RandomizeData();
		Assert.True(Data.map.ContainsKey("cloth"));
		string[] colors = Data.map.Values.Select(v => v[2]).ToArray();
		ui.toggleRandomColor.isOn = false;
		ui.RandomizeData();
		Assert.Equal(colors.Take(2), Data.map.Values.Select(v => v[2]).Take(2));
		ui.RandomColor();
		ui.OnClickReset();
		Assert.DoesNotContain("cloth", Data.map.Keys);
		ui.SwitchGender();
		Assert.All(Data.map.Values, v => Assert.Equal("male", v[0]));
		ui.ToggleIncludeAll(true);
		ui.SwitchGender();
		Assert.Equal("female", Data.map["body"][0]);
		Assert.All(Data.map.Where(p => p.Key != "body"), p => Assert.Equal("male", p.Value[0]));
		ui.ToggleChild(true);
		Assert.Equal(Figure.Child, Data.figure);
		ui.RemoveAll();
		Assert.Equal(new[] { "body" }, Data.map.Keys);
	}

	[Fact]
	public void FavouritesAreSavedAppliedAndReloaded()
	{
		UIItemPCC slot = Row(ui.layoutFavs, 1);
		Assert.Equal("Favourite 2", slot.text.text);
		Assert.False(slot.buttonApplyFav.interactable);
		Data.SetPart("hair", "female", "2", "00FF00FF");
		slot.buttonSaveFav.onClick.Invoke();
		Assert.True(File.Exists(PCCManager.exportPath + "fav1"));
		Data.RemovePart("hair");
		slot = Row(ui.layoutFavs, 1);
		Assert.True(slot.buttonApplyFav.interactable);
		slot.buttonApplyFav.onClick.Invoke();
		Assert.Equal("2", Data.map["hair"][1]);

		ui.favs = new Fav[5];
		ui.Init(PCCData.Create("male"), UIPCC.Mode.Body);
		Assert.Equal("00FF00FF", ui.favs[1].data.map["hair"][2]);
		Assert.Null(ui.favs[0].data);
	}

	[Fact]
	public void TheCharacterIsExportedAndImportedThroughTheDialog()
	{
		string file = PCCManager.exportPath + "me.txt";
		Data.SetPart("hair", "female", "1", "0000FFFF");
		Console.SetIn(new StringReader(file + "\n"));
		ui.Export();
		Engine.RunFrames(1);
		Data.RemovePart("hair");
		Console.SetIn(new StringReader("\n"));
		ui.Import();
		Engine.RunFrames(1);
		Assert.False(Data.map.ContainsKey("hair"));
		Console.SetIn(new StringReader(file + "\n"));
		ui.Import();
		Engine.RunFrames(1);
		Assert.Equal("0000FFFF", Data.map["hair"][2]);
		Console.SetIn(new StringReader(""));
	}

	[Fact]
	public void TheActorWalksTurnsScalesAndShowsEditedTextures()
	{
		TestActor actor = ui.actor;
		Sprite first = actor.image.sprite;
		ui.sliderDelta.value = 2;
		Engine.RunFrames(10);
		Assert.Equal(2, actor.speedMod);
		Assert.NotSame(first, actor.image.sprite);
		int dir = actor.provider.currentDir;
		ui.NextDir();
		Engine.RunFrames(1);
		Assert.NotEqual(dir, actor.provider.currentDir);
		ui.PrevDir();
		Engine.RunFrames(1);
		Assert.Equal(dir, actor.provider.currentDir);
		actor.sliderScale.value = 1;
		Engine.RunFrames(1);
		Assert.Equal((128f, 192f), (actor.body.sizeDelta.x, actor.body.sizeDelta.y));
		ui.layoutColorButton.GetComponentsInChildren<Button>()[1].onClick.Invoke();
		Assert.Equal(new Color(0.3f, 0.6f, 0.3f), ui.bg.color);
		Assert.EndsWith(" ms", ui.textTime.text);

		ModItem<Texture2D> item = Data.GetPart("body").modTextures["walk"];
		Texture2D before = item.GetObject();
		Engine.SendApplicationFocus(true);
		Assert.NotSame(before, item.GetObject());
	}
}
