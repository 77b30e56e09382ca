/*
 * Runs a dungeon generator outside its scene. A profile chosen by name is placed in a TestDunGen
 * component together with a texture converter, a preview image and a text. After one frame the
 * preview's texture is read, optionally after a seed has been pushed through the slider handler,
 * and then saved as an enlarged png. The seed text and the map size are printed.
 */
using System;
using System.IO;
using Dungen;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		// A generator profile with the sizes its asset would hold.
		public static MapGenerator DungenProfile(string name)
		{
			MapGenerator profile;
			// Only these four names are accepted; any other throws ArgumentException.
			switch (name)
			{
				case "RoundRooms":
					profile = ScriptableObject.CreateInstance<Generator_RoundRooms>();
					profile.size = new Vector2Int(40, 40);
					break;
				case "SimpleRoom":
					profile = ScriptableObject.CreateInstance<Generator_SimpleRoom>();
					profile.size = new Vector2Int(25, 25);
					break;
				case "StickBiome":
					profile = ScriptableObject.CreateInstance<Generator_StickBiome>();
					profile.size = new Vector2Int(30, 30);
					break;
				case "StickDungeon":
					profile = ScriptableObject.CreateInstance<Generator_StickDungeon>();
					profile.size = new Vector2Int(30, 30);
					break;
				default:
					throw new ArgumentException("no profile " + name);
			}
			// Every profile gets the same randomSize of 8 by 8 on top of its own size.
			profile.randomSize = new Vector2Int(8, 8);
			return profile;
		}

		// The TestDunGen scene: the component, its profile, a texture converter, the preview
		// image and the seed text.
		public static TestDunGen DungenScene(string profileName)
		{
			TestDunGen test = new GameObject("TestDunGen").AddComponent<TestDunGen>();
			test.profile = Scenes.DungenProfile(profileName);
			test.converter = ScriptableObject.CreateInstance<Converter_Texture>();
			// The component and the profile hold the same converter object.
			test.profile.converter = test.converter;
			test.imagePreview = new GameObject("Preview").AddComponent<RawImage>();
			test.text = new GameObject("Text").AddComponent<Text>();
			return test;
		}

		public static void Dungen(string profileName, string seed)
		{
			TestDunGen test = Scenes.DungenScene(profileName);
			Engine.RunFrames(1);
			if (seed != null)
			{
				// The seed is parsed with the current culture and goes through the same handler
				// the slider would call; text that is not a number throws here.
				test.OnSliderChange(float.Parse(seed));
			}
			Texture2D tex = (Texture2D)test.imagePreview.texture;
			Scenes.SavePng(tex, "dungen.png", 8);
			Console.WriteLine("seed: " + test.text.text);
			Console.WriteLine("map: " + tex.width + " x " + tex.height + " (dungen.png)");
		}

		// Writes the texture as the screen would show it, each pixel scale times as large.
		public static void SavePng(Texture2D tex, string path, int scale)
		{
			Color32[] source = tex.GetPixels32();
			Texture2D big = new Texture2D(tex.width * scale, tex.height * scale);
			Color32[] pixels = new Color32[big.width * big.height];
			for (int i = 0; i < pixels.Length; i++)
			{
				// The pixel's row in the big image is i / big.width and its column is i %
				// big.width, and dividing each by scale finds the source pixel. With scale 8 and a
				// 40-pixel-wide map, big.width is 320, so i = 330 is row 1, column 10, which reads
				// source row 0, column 1, that is index 1.
				pixels[i] = source[i / big.width / scale * tex.width + i % big.width / scale];
			}
			big.SetPixels32(pixels);
			File.WriteAllBytes(path, big.EncodeToPNG());
		}
	}
}
