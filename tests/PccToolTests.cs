/*
 * Tests the character editor UIPCC and the actor that previews the result. Each test clears the
 * engine, points the export path at a fresh temporary folder, builds the editor scene and runs one
 * frame before pressing anything. Press goes through Scenes.Press by action name, and Shown
 * snapshots each row so the UI can be compared before and after a reload.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The editor's controls are pressed by name, through the scene's wiring, as the pcc start does.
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

	void Press(params string[] actions)
	{
		foreach (string action in actions)
			Scenes.Press(ui, action);
	}

	UIItemPCC Row(Component layout, int i) => layout.GetComponentsInChildren<UIItemPCC>()[i];

	/// <summary>
	/// Some rows have no second text, slider or apply button, so those fields are read null-safely.
	/// </summary>
	string[] Shown() => ui.GetComponentsInChildren<UIItemPCC>().Select(r => $"{r.text.text} {r.text2?.text} {r.slider?.value} {r.buttonApplyFav?.interactable}").ToArray();

	[Fact]
	public void TheEditorOpensWithARowPerProfilePart()
	{
		// There is one row per genFull part, labelled with the localised "pcc_" + name, and the
		// first row reads "Body". Only the body slot is filled and the part window starts hidden.
		Assert.Equal(PCCManager.current.genFull.parts.Select(p => ("pcc_" + p.name).lang()), ui.layoutParts.GetComponentsInChildren<UIItemPCC>().Select(r => r.text.text));
		Assert.Equal("Body", Row(ui.layoutParts, 0).text.text);
		Assert.Equal(new[] { "body" }, Data.map.Keys);
		Assert.False(ui.windowPart.gameObject.activeSelf);
		Assert.Equal(PCCManager.exportPath, ui.exportPath);
	}

	[Fact]
	public void APartRowPicksAPartOrNoneColoursItAndOpensItsWindow()
	{
		UIItemPCC body = Row(ui.layoutParts, 0), hair = Row(ui.layoutParts, 3);
		// The body slider spans 0 to 0 and the hair slider reaches 2. Setting hair to 2 changes
		// the actor's sheet, and setting it to 0 removes the slot and blanks its label.
		Assert.Equal((0f, 0f), (body.slider.minValue, body.slider.maxValue));
		Assert.Equal(2f, hair.slider.maxValue);
		Color32[] bare = ui.actor.pcc.variation.tex.GetPixels32();
		Press("Hair/Slider=2");
		Assert.Equal(("2", "2"), (Data.map["hair"][1], hair.text2.text));
		Assert.NotEqual(bare, ui.actor.pcc.variation.tex.GetPixels32());
		string color = Data.map["hair"][2];
		// Colour picks are random, so Color is pressed up to 20 times until the colour differs.
		for (int i = 0; i < 20 && Data.map["hair"][2] == color; i++)
			Press("Hair/Color");
		Assert.NotEqual(color, Data.map["hair"][2]);
		Press("Hair/Slider=0");
		Assert.False(Data.map.ContainsKey("hair"));
		Assert.Equal("", hair.text2.text);

		Press("Body/Setting");
		WindowPart window = ui.windowPart;
		Assert.True(window.gameObject.activeSelf);
		Assert.Equal("female/body/1", window.textName.text);
		Assert.Equal("100", window.inputWeight.text);
		// "heavy" is not a number, so the weight stays 7. "tall,,old" splits into three tags,
		// keeping the empty one, and Colors2 set to 2 gives Hair.
		Press("Weight=7", "Weight=heavy", "Tag=tall,,old", "Colors2=2");
		PCC.Part part = window.part;
		Assert.Equal((7, 3, PCC.Part.Colors.Hair), (part.setting.weight, part.setting.tags.Length, part.setting.colors2));
		Press("Hair/Setting");
		// Pressing another row's Setting while the window is open closes it.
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
		// Slider 4 shows "robe", after the numbered parts, and slider 1 shows "0", first among
		// them.
		Press("Clothes/Slider=4");
		Assert.Equal("robe", row.text2.text);
		Press("Clothes/Slider=1");
		Assert.Equal("0", row.text2.text);
	}

	[Fact]
	public void TheEditorsButtonsRandomizeResetRecolourAndSwitch()
	{
		Press("RandomizeData");
		Assert.True(Data.map.ContainsKey("cloth"));
		string[] colors = Data.map.Values.Select(v => v[2]).ToArray();
		Press("ToggleRandomColor", "RandomizeData");
		// After ToggleRandomColor, a second randomise keeps the first two slots' colours.
		Assert.Equal(colors.Take(2), Data.map.Values.Select(v => v[2]).Take(2));
		Press("RandomColor", "Reset");
		Assert.DoesNotContain("cloth", Data.map.Keys);
		Press("SwitchGender");
		Assert.All(Data.map.Values, v => Assert.Equal("male", v[0]));
		// Once IncludeAll has been pressed, SwitchGender puts the body back to female while every
		// other slot stays male.
		Press("IncludeAll", "SwitchGender");
		Assert.Equal("female", Data.map["body"][0]);
		Assert.All(Data.map.Where(p => p.Key != "body"), p => Assert.Equal("male", p.Value[0]));
		Press("Child");
		Assert.Equal(Figure.Child, Data.figure);
		Press("SwitchGender", "RemoveAll");
		// RemoveAll leaves a single slot: male body 1.
		Assert.Equal(new[] { "male", "1" }, Assert.Single(Data.map).Value.Take(2));
	}

	[Fact]
	public void FavouritesAreSavedAppliedAndReloaded()
	{
		Assert.Equal("Fav 2", Row(ui.layoutFavs, 1).text.text);
		Assert.False(Row(ui.layoutFavs, 1).buttonApplyFav.interactable);
		Data.SetPart("hair", "female", "2", "00FF00FF");
		Press("Fav 2/Save");
		// Saving into the second row writes file "fav1", named by index 1, and enables its apply
		// button.
		Assert.True(File.Exists(PCCManager.exportPath + "fav1"));
		Data.RemovePart("hair");
		Assert.True(Row(ui.layoutFavs, 1).buttonApplyFav.interactable);
		Press("Fav 2/Apply");
		Assert.Equal("2", Data.map["hair"][1]);

		string[] once = Shown();
		ui.favs = new Fav[5];
		// Replacing favs and re-running Init reloads the saved favourites from disk. The rows must
		// read exactly as before, and the first slot stays empty.
		ui.Init(PCCData.Create("male"), UIPCC.Mode.Full);
		Assert.Equal(once, Shown());
		Assert.Equal("00FF00FF", ui.favs[1].data.map["hair"][2]);
		Assert.Null(ui.favs[0].data);
	}

	[Fact]
	public void TheCharacterIsExportedAndImportedThroughTheDialog()
	{
		Data.SetPart("hair", "female", "1", "0000FFFF");
		// Each dialog reads one line from the console. Export takes "me", which the last line
		// shows is saved as me.txt. The next two imports get an empty line and a file that does
		// not exist, and change nothing.
		Console.SetIn(new StringReader(PCCManager.exportPath + "me\n\n" + PCCManager.exportPath + "none.txt\n" + PCCManager.exportPath + "me.txt\n"));
		Press("Export");
		Data.RemovePart("hair");
		Press("Import", "Import");
		Assert.False(Data.map.ContainsKey("hair"));
		Press("Import");
		Assert.Equal("0000FFFF", Data.map["hair"][2]);
		// Console input is reset, so later reads meet the end of input rather than leftover lines.
		Console.SetIn(new StringReader(""));
	}

	[Fact]
	public void TheActorWalksTurnsScalesAndShowsEditedTextures()
	{
		TestActor actor = ui.actor;
		Sprite first = actor.image.sprite;
		Press("Speed=2");
		// Ten frames at speed 2 must move the walk on to a different sprite.
		Engine.RunFrames(10);
		Assert.Equal(2, actor.speedMod);
		Assert.NotSame(first, actor.image.sprite);
		int dir = actor.provider.currentDir;
		Press("NextDir");
		Assert.NotEqual(dir, actor.provider.currentDir);
		Press("PrevDir");
		Assert.Equal(dir, actor.provider.currentDir);
		Press("Scale=1");
		// Scale 1 sizes the body at 128×192. Green sets the background to (0.3, 0.6, 0.3), and the
		// time label ends in " ms".
		Assert.Equal((128f, 192f), (actor.body.sizeDelta.x, actor.body.sizeDelta.y));
		Press("Green");
		Assert.Equal(new Color(0.3f, 0.6f, 0.3f), ui.bg.color);
		Assert.EndsWith(" ms", ui.textTime.text);

		ModItem<Texture2D> item = Data.GetPart("body").modTextures["walk"];
		Texture2D before = item.GetObject();
		// The focus action must replace the body's walk texture object with a newly loaded one.
		Press("focus");
		Assert.NotSame(before, item.GetObject());
	}
}
