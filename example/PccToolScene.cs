using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		public static T Widget<T>(string name, Component parent = null) where T : Component
		{
			GameObject go = new GameObject(name);
			if (parent != null)
			{
				go.transform.SetParent(parent.transform);
			}
			return go.AddComponent<T>();
		}

		static Button ButtonWithImage(string name, Component parent, Color color)
		{
			Button button = Scenes.Widget<Button>(name, parent);
			button.image = button.gameObject.AddComponent<Image>();
			button.image.color = color;
			return button;
		}

		// The PCC tool scene: the tool, its editor with the part-row and favourite-row molds, the
		// actor and the part window.
		public static PCCTool PccToolScene()
		{
			Scenes.PccManagers();
			UIPCC ui = Scenes.Widget<UIPCC>("UIPCC");
			ui.numFav = 5;
			ui.scale = new Vector3(1, 1, 1);
			ui.bg = Scenes.Widget<Image>("Background", ui);
			ui.bg.color = new Color(0.25f, 0.25f, 0.3f);
			ui.textTime = Scenes.Widget<Text>("Time", ui);
			ui.sliderDelta = Scenes.Widget<Slider>("Speed", ui);
			ui.sliderDelta.maxValue = 3;
			ui.sliderDelta.value = 1;
			ui.toggleRandomColor = Scenes.Widget<Toggle>("RandomColor", ui);
			ui.toggleRandomColor.isOn = true;
			ui.layoutCustomBody = Scenes.Widget<LayoutGroup>("CustomBodies", ui);
			ui.layoutColorButton = Scenes.Widget<LayoutGroup>("ColorButtons", ui);
			Scenes.ButtonWithImage("Grey", ui.layoutColorButton, new Color(0.25f, 0.25f, 0.3f));
			Scenes.ButtonWithImage("Green", ui.layoutColorButton, new Color(0.3f, 0.6f, 0.3f));
			Scenes.ButtonWithImage("White", ui.layoutColorButton, new Color(1f, 1f, 1f));

			ui.layoutParts = Scenes.Widget<LayoutGroup>("Parts", ui);
			UIItemPCC row = Scenes.Widget<UIItemPCC>("PartRow", ui.layoutParts);
			row.text = Scenes.Widget<Text>("Label", row);
			row.text2 = Scenes.Widget<Text>("Part", row);
			row.slider = Scenes.Widget<UISlider>("Slider", row);
			row.buttonColor = Scenes.Widget<Button>("Color", row);
			row.buttonSetting = Scenes.Widget<Button>("Setting", row);
			ui.layoutFavs = Scenes.Widget<LayoutGroup>("Favs", ui);
			UIItemPCC fav = Scenes.Widget<UIItemPCC>("FavRow", ui.layoutFavs);
			fav.text = Scenes.Widget<Text>("Label", fav);
			fav.buttonSaveFav = Scenes.Widget<Button>("Save", fav);
			fav.buttonApplyFav = Scenes.Widget<Button>("Apply", fav);

			LayoutGroup stage = Scenes.Widget<LayoutGroup>("Stage", ui);
			TestActor actor = Scenes.Widget<TestActor>("Actor", stage);
			actor.ui = ui;
			actor.parentLayout = stage;
			actor.image = Scenes.Widget<Image>("Image", actor);
			actor.body = actor.image.transform as RectTransform;
			actor.sliderScale = Scenes.Widget<Slider>("Scale", ui);
			actor.baseSize = new Vector2(64, 96);
			actor.walkSpeed = 4;
			ui.actor = actor;

			GameObject window = new GameObject("WindowPart");
			window.SetActive(false);
			WindowPart windowPart = window.AddComponent<WindowPart>();
			windowPart.actor = actor;
			windowPart.textName = Scenes.Widget<Text>("Name", windowPart);
			windowPart.imagePart = Scenes.Widget<Image>("Part", windowPart);
			windowPart.inputWeight = Scenes.Widget<InputField>("Weight", windowPart);
			windowPart.inputTag = Scenes.Widget<InputField>("Tag", windowPart);
			windowPart.ddColor1 = Scenes.Widget<Dropdown>("Colors1", windowPart);
			windowPart.ddColor2 = Scenes.Widget<Dropdown>("Colors2", windowPart);
			windowPart.colors = new List<WindowPart.ColorData>();
			foreach (PCC.Part.Colors c in Enum.GetValues<PCC.Part.Colors>())
			{
				windowPart.colors.Add(new WindowPart.ColorData { _enum = c, text = c.ToString() });
			}
			window.SetActive(true);
			ui.windowPart = windowPart;

			PCCTool tool = Scenes.Widget<PCCTool>("PCCTool");
			tool.ui = ui;
			return tool;
		}

		public static void PrintRows(UIPCC ui)
		{
			foreach (Transform child in ui.layoutParts.transform)
			{
				UIItemPCC row = child.GetComponent<UIItemPCC>();
				Console.WriteLine($"{row.text.text}: slider {row.slider.value} of {row.slider.maxValue}, part '{row.text2.text}'");
			}
			Console.WriteLine("time: " + ui.textTime.text);
		}

		public static void PccTool()
		{
			PCCTool tool = Scenes.PccToolScene();
			Engine.RunFrames(5);
			tool.ui.RandomizeData();
			Engine.RunFrames(5);
			Scenes.PrintRows(tool.ui);
			Scenes.SaveSprite(tool.ui.actor.image.sprite, false, tool.ui.bg.color, "pcc.png");
		}
	}
}
