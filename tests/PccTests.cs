/*
 * Tests the character compositor. PCCData holds one string array per slot: body set id, part id
 * and colour as RRGGBBAA hex. PCC tints the parts, layers them into one sheet and cuts that sheet
 * into a 4×4 sprite grid. Other tests cover uniforms, animation sources, SpriteProvider and the
 * preview image. Each test clears the engine, points the export path at a fresh temporary folder,
 * builds and initialises the managers, and keeps PCCManager.current for use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PccTests : IDisposable
{
	readonly PCCManager pccm;

	public PccTests()
	{
		Engine.Clear();
		// Ends with a slash because file names are appended straight onto it, as in exportPath +
		// "fav1".
		PCCManager.exportPath = Path.Combine(Path.GetTempPath(), "pcc-" + Guid.NewGuid().ToString("N")) + "/";
		Scenes.PccManagers();
		Scenes.InitPccManagers();
		pccm = PCCManager.current;
	}

	public void Dispose()
	{
		if (Directory.Exists(PCCManager.exportPath))
			Directory.Delete(PCCManager.exportPath, true);
	}

	static PCCData Data(params string[] sets)
	{
		PCCData data = PCCData.Create("female");
		foreach (string set in sets)
			data.SetPart(set, "female", "1", "FF0000FF");
		return data;
	}

	// The composed pixel at (x, y) of the frame cut for direction 0, frame 0.
	static Color32 Pixel(PCC pcc, int x, int y)
	{
		Sprite s = pcc.variation.main[0, 0];
		// The sprite's rect.y counts up from the texture bottom, while y here counts down from the
		// frame top. For a 48-high frame at rect.y 0, y = 0 reads texture row 47, and the flat
		// index is row × texture width + rect.x + x.
		return s.texture.GetPixels32()[((int)s.rect.y + (int)s.rect.height - 1 - y) * s.texture.width + (int)s.rect.x + x];
	}

	[Fact]
	public void ACharactersDataIsEditedAndSurvivesExportAndImport()
	{
		PCCData data = PCCData.Create("female");
		// A new character holds only the body slot, set to female body 1.
		Assert.Equal(new[] { "female", "1" }, data.map["body"].Take(2));
		data.Randomize(null, pccm.genFull);
		Assert.Contains("hair", data.map.Keys);
		data.SetColor("hair", new Color(1, 0, 0));
		Assert.Equal("FF0000FF", data.map["hair"][2]);
		data.SetFigure(Figure.Child);
		data.Export("me");
		PCCData copy = PCCData.Import("me");
		Assert.Equal(data.map.Keys, copy.map.Keys);
		Assert.Equal("FF0000FF", copy.map["hair"][2]);
		// The child figure and the colours are not restored, because the serialised JSON holds
		// nothing but "map", as the last assertion shows.
		Assert.Equal(Figure.Adult, copy.figure);
		Assert.Empty(copy.colors);
		Assert.Equal(new[] { "map" }, JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.SerializeObject(data)).Keys);
	}

	[Fact]
	public void PartsAreTintedAndLayeredIntoOneSheetThenCut()
	{
		PCCData data = Data("face", "hair");
		data.SetColor("body", "0000FFFF");
		data.SetColor("hair", "00FF00FF");
		PCC pcc = PCC.Get(data);
		pcc.Build(false);
		Assert.Same(data, pcc.data);
		// The three parts sit at three points: the body at (15,35) takes blue, the face at (16,12)
		// keeps red, and the hair at (16,3) shows green over the layers beneath. The top-left
		// corner stays fully transparent.
		Assert.Equal(new Color32(0, 0, 255, 255), Pixel(pcc, 15, 35));
		Assert.Equal(new Color32(255, 0, 0, 255), Pixel(pcc, 16, 12));
		Assert.Equal(new Color32(0, 255, 0, 255), Pixel(pcc, 16, 3));
		Assert.Equal(0, Pixel(pcc, 0, 47).a);
		Assert.Equal((4, 4), (pcc.variation.main.GetLength(0), pcc.variation.main.GetLength(1)));
	}

	[Fact]
	public void BuildRunsOnlyWhenDirtyOrForced()
	{
		PCC pcc = PCC.Get(Data());
		pcc.Build(false);
		// A build clears isDirty.
		Assert.False(pcc.data.isDirty);
		Sprite sprite = pcc.variation.main[0, 0];
		Color32 grey = Pixel(pcc, 15, 35);
		// Writing into the map directly does not mark the data dirty, so Build(false) skips and
		// the pixel stays grey. Build(true) forces the change through.
		pcc.data.map["body"][2] = "00FF00FF";
		pcc.Build(false);
		Assert.Equal(grey, Pixel(pcc, 15, 35));
		pcc.Build(true);
		Assert.Equal(new Color32(0, 255, 0, 255), Pixel(pcc, 15, 35));
		// SetColor does mark the data dirty, so a plain build repaints. The sprite object stays
		// the same one.
		pcc.data.SetColor("body", "0000FFFF");
		pcc.Build(false);
		Assert.Equal(new Color32(0, 0, 255, 255), Pixel(pcc, 15, 35));
		Assert.Same(sprite, pcc.variation.main[0, 0]);
	}

	[Fact]
	public void ColoursFollowTheSlotThenTheRememberedOne()
	{
		PCCData data = PCCData.Create("female");
		data.SetColor("hair", "FF0000FF");
		// Colouring a slot that is not in the map adds nothing. GetColor then reports mid grey.
		Assert.False(data.map.ContainsKey("hair"));
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), data.GetColor("hair"));
		data.SetPart("hair", "female", "1", "00FF00FF");
		data.SetPart("hair", "female", "2");
		// SetPart without a colour keeps the slot's current colour. After RemovePart, GetColor
		// returns the remembered green, and re-adding the part picks it up again.
		Assert.Equal("00FF00FF", data.map["hair"][2]);
		data.RemovePart("hair");
		Assert.Equal(new Color(0, 1, 0, 1), data.GetColor("hair"));
		data.SetPart("hair", "female", "1");
		Assert.Equal("00FF00FF", data.map["hair"][2]);
		data.SetPart(pccm.GetBodySet("female").map["hair"].map["2"]);
		Assert.Equal("00FF00FF", data.map["hair"][2]);
		// A character without hair reports white. A colorMod of 0.5 halves the green when
		// GetHairColor is passed true.
		Assert.Equal(Color.white, PCCData.Create("female").GetHairColor());
		pccm.colorMod = 0.5f;
		Assert.Equal(new Color(0, 0.5f, 0, 1), data.GetHairColor(true));
	}

	[Fact]
	public void ResetKeepsTheFiveBodyParts()
	{
		PCCData data = Data("face", "eye", "hair", "subhair", "cloth", "pants", "boots");
		data.Reset();
		// Of the seven slots filled, Reset keeps only body, eye, face, hair and subhair.
		Assert.Equal(new[] { "body", "eye", "face", "hair", "subhair" }, data.map.Keys.OrderBy(k => k));
	}

	[Fact]
	public void RandomizeHonoursNullChanceAndFallsBackToTheFirstBody()
	{
		PCCGenProfile gen = ScriptableObject.CreateInstance<PCCGenProfile>();
		// A nullChance of 100 drops hair. A body tag that yields no pick falls back to male body
		// 1, and cloth is drawn from the male set.
		gen.parts.Add(new PCCGenProfile.Part { name = "hair", nullChance = 100 });
		gen.parts.Add(new PCCGenProfile.Part { name = "body", tag = "none" });
		gen.parts.Add(new PCCGenProfile.Part { name = "cloth" });
		PCCData data = Data("hair");
		data.Randomize("male", gen);
		Assert.False(data.map.ContainsKey("hair"));
		Assert.Equal(new[] { "male", "1" }, data.map["body"].Take(2));
		Assert.Equal("male", data.map["cloth"][0]);
	}

	[Fact]
	public void SwitchGenderGoesBothWaysAndChangePartBothWays()
	{
		PCCData data = Data("hair");
		data.SwitchGender();
		Assert.Equal("male", data.map["hair"][0]);
		Assert.Equal("male", data.GetPart("body").bodySet.id);
		data.SwitchGender();
		Assert.Equal("female", data.map["body"][0]);
		data.SwitchGender(false);
		// Calling SwitchGender with no argument moves every slot to the other set. Passing false
		// switches only the body, leaving hair female.
		Assert.Equal(("male", "female"), (data.map["body"][0], data.map["hair"][0]));

		PCCData male = PCCData.Create("male");
		male.SetPart("cloth", "male", "2");
		male.ChangePart("cloth", -1);
		Assert.Equal(new[] { "male", "1" }, male.map["cloth"].Take(2));
		male.ChangePart("cloth", -1);
		// ChangePart by −1 steps cloth from 2 to 1, then wraps from 1 to 3, the last male cloth.
		Assert.Equal(new[] { "male", "3" }, male.map["cloth"].Take(2));
	}

	[Fact]
	public void UniformsAreCopiedAppliedRemovedAndExported()
	{
		PCCUniformManager uniforms = pccm.uniforms;
		PCCData guard = Data("cloth", "boots", "hair");
		uniforms.SaveUniform(guard, "guard", true);
		guard.SetColor("cloth", "00FF00FF");
		PCCData saved = uniforms.GetUniform("guard", true);
		// The saved uniform keeps only boots and cloth, not hair. Recolouring the source character
		// afterwards does not reach the saved copy.
		Assert.Equal(new[] { "boots", "cloth" }, saved.map.Keys.OrderBy(k => k));
		Assert.Equal("FF0000FF", saved.map["cloth"][2]);

		PCCData data = Data("pants");
		uniforms.Apply(data, "guard", false, false);
		Assert.True(data.map.ContainsKey("pants"));
		uniforms.Apply(data, "guard", false, true);
		// With the last flag false, pants survive. With it true, only body and the uniform's slots
		// remain, and later edits do not touch the stored uniform.
		Assert.Equal(new[] { "body", "boots", "cloth" }, data.map.Keys.OrderBy(k => k));
		data.SetColor("cloth", "0000FFFF");
		Assert.Equal("FF0000FF", saved.map["cloth"][2]);

		// After export and delete, Import brings the uniform back. RemoveUniform then strips
		// everything but the body.
		uniforms.Export();
		uniforms.DeleteUniform("guard", true);
		Assert.Null(uniforms.GetUniform("guard", true));
		uniforms.Import();
		Assert.NotNull(uniforms.GetUniform("guard", true));
		uniforms.RemoveUniform(data);
		Assert.Equal(new[] { "body" }, data.map.Keys);
	}

	[Fact]
	public void SourcesParseWithDefaultsAndRepeatTheLastFrameTime()
	{
		SpriteVariationSource walk = SpriteVariationManager.current.mapSource["walk"];
		walk.Parse();
		// A source that gives no values falls back to a pivot of (0.5, 0), a size of (1, 1), four
		// frames per direction and the D4 format.
		Assert.Equal((0.5f, 0f, 1f, 1f), (walk.pivot.x, walk.pivot.y, walk.size.x, walk.size.y));
		Assert.Equal(4, walk.framesPerDir);
		Assert.Same(SpriteVariationManager.current.formats.D4, walk.format);
		SpriteVariationSource sit = SpriteVariationManager.current.mapSource["sit"];
		sit.Parse();
		Assert.Equal(new[] { 1, 2, 1 }, sit.frames.Select(f => f.index));
		// The third sit frame has no time of its own, so it repeats the last given time, 0.2.
		Assert.Equal(new[] { 0.4f, 0.2f, 0.2f }, sit.frames.Select(f => f.time));
		Assert.Equal(SpriteVariation.LoopType.stop, sit.loopType);
		Assert.True(sit.cancelMotion && sit.forceAngle && sit.exitOnMove);
	}

	[Fact]
	public void ACustomBodyIsCutIntoAGridAndItsDerivedAnimationSharesTheSprites()
	{
		SpriteVariation sit = SpriteVariationManager.current.GetVariation("ghost", "sit");
		SpriteVariation walk = SpriteVariationManager.current.GetVariation("ghost", "walk");
		Assert.Equal("Custom", walk.cat);
		Sprite s = walk.main[1, 2];
		// Frames are 32×48 on a 192-high sheet, and main is indexed [direction, frame]. Direction
		// 1 is the second row, so y = 192 − 2 × 48 = 96. Frame 2 is the third column, so x = 2 ×
		// 32 = 64.
		Assert.Equal((64f, 192f - 96f, 32f, 48f), (s.rect.x, s.rect.y, s.rect.width, s.rect.height));
		Assert.Same(walk.main[3, 1], walk.idle[3, 0]);
		// The idle frames reuse main's sprites, and sit shares walk's main grid outright. An anime
		// with no source, such as "fly", gives null.
		Assert.Same(walk.main, sit.main);
		Assert.Equal("sit", sit.idAnime);
		Assert.Null(SpriteVariationManager.current.GetVariation("ghost", "fly"));
	}

	[Fact]
	public void TheProviderClampsItsDirectionAndFlips()
	{
		SpriteProvider provider = new SpriteProvider();
		List<Sprite> shown = new List<Sprite>();
		provider.onSetSprite = shown.Add;
		provider.SetPCC(PCC.Get(Data()));
		Assert.Same(provider.pcc.variation.idle[0, 0], shown.Last());
		// At the default angle, the provider shows idle[0,0] flipped. An angle of 100 selects
		// direction 2 unflipped.
		Assert.True(provider.IsFlip());
		provider.angle = 100;
		provider.SetDir();
		Assert.Equal((2, false), (provider.currentDir, provider.IsFlip()));
		provider.NextFrame();
		// Each frame shows main[direction, index of the current frame entry], not main at
		// currentFrame itself.
		Assert.Same(provider.vCurrent.main[2, provider.vCurrent.frames[provider.currentFrame].index], shown.Last());

		provider.vCurrent.dirs = new[] { 0, 1, 2 };
		provider.angle = 300;
		provider.SetDir();
		// With dirs limited to 0, 1 and 2, an angle of 300 clamps to direction 2. NextDir then
		// moves the angle to 345 and the direction to 0.
		Assert.Equal(2, provider.currentDir);
		provider.NextDir();
		Assert.Equal((345f, 0), (provider.angle, provider.currentDir));
		Assert.Same(provider.vCurrent.idle[2, 0], provider.GetSpriteIdle());
		provider.SetCustomBody("ghost");
		Assert.False(provider.IsFlip());
		Assert.Equal("ghost", provider.vCurrent.idBody);
	}

	[Fact]
	public void ThePreviewShowsTurnsRandomizesAndSwitches()
	{
		GameObject go = new GameObject("Preview");
		SpriteVariationImage preview = go.AddComponent<SpriteVariationImage>();
		preview.image = go.AddComponent<Image>();
		preview.SetPCC(PCC.Get(Data()));
		SpriteVariation variation = preview.pcc.variation;
		// The preview starts on idle[3,0] and mirrors itself by a −1 x scale after one frame.
		// NextDir turns it to 210 degrees and idle[2,0].
		Assert.Same(variation.idle[3, 0], preview.image.sprite);
		Engine.RunFrames(1);
		Assert.Equal(-1, go.transform.localScale.x);
		preview.NextDir();
		Assert.Equal(210, preview.angle);
		Assert.Same(variation.idle[2, 0], preview.image.sprite);
		preview.SwitchGender();
		Assert.Equal("male", preview.pcc.data.map["body"][0]);
		preview.Randomize();
		PCC rebuilt = PCC.Get(new PCCData());
		rebuilt.data.Set(preview.pcc.data);
		rebuilt.Build(false);
		// A fresh PCC built from a copy of the randomised data must give the same pixels the
		// preview shows, so Randomize rebuilds the preview without leaving it dirty.
		Assert.Equal(rebuilt.variation.tex.GetPixels32(), preview.image.sprite.texture.GetPixels32());
		Assert.Equal("male", preview.pcc.data.map["body"][0]);
		Assert.True(preview.pcc.data.map.ContainsKey("face"));
		Assert.False(preview.pcc.data.isDirty);
		preview.SetCustomBody("ghost");
		Assert.Same(SpriteVariationManager.current.map["ghost_walk"].idle[2, 0], preview.image.sprite);
	}

	[Fact]
	public void FixTransparencyCopiesANeighboursColourKeepingAlphaZero()
	{
		Texture2D tex = new Texture2D(3, 1);
		tex.SetPixels32(new[] { new Color32(0, 0, 0, 0), new Color32(10, 20, 30, 255), new Color32(0, 0, 0, 0) });
		tex.FixTransparency();
		// Each fully transparent pixel takes a neighbour's RGB, here (10, 20, 30), but keeps alpha
		// 0.
		Assert.Equal(new[] { new Color32(10, 20, 30, 0), new Color32(10, 20, 30, 255), new Color32(10, 20, 30, 0) }, tex.GetPixels32());
	}
}
