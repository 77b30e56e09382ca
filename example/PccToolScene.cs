/*
 * Builds the PCC tool scene from bare widgets and drives it by control names, as a user would.
 * PccToolScene creates the managers, the editor UI with one part row and one favourite row, the
 * actor and the part window, and hooks each button and toggle to its handler. Controls gathers
 * every Selectable under a name, and Press looks an action up there, changes that control and runs
 * two frames. PccTool runs five frames, applies each action in turn, prints the rows, the window,
 * the direction and the time, then saves the actor's sprite over the background colour.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>
		/// With no parent the object stays at the scene root; otherwise it is placed under the
		/// parent's transform.
		/// </summary>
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
			// The added Image becomes the button's image, so the colour set on the next line is
			// what the button shows.
			button.image = button.gameObject.AddComponent<Image>();
			button.image.color = color;
			return button;
		}

		// The PCC tool scene: the tool, its editor with the part-row and favourite-row molds, its
		// buttons and toggles, the actor and the part window, wired as the scene's listeners are.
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
			// The speed slider runs from its default minimum up to 3 and starts at 1.
			ui.sliderDelta.maxValue = 3;
			ui.sliderDelta.value = 1;
			ui.toggleRandomColor = Scenes.Widget<Toggle>("ToggleRandomColor", ui);
			ui.toggleRandomColor.isOn = true;
			// Each name here is also the key Controls files the button under, so the action
			// "Export" reaches ui.Export.
			foreach ((string name, UnityAction call) in new (string, UnityAction)[]
			{
				("RemoveAll", ui.RemoveAll), ("RandomizeData", ui.RandomizeData), ("Reset", ui.OnClickReset),
				("RandomColor", ui.RandomColor), ("SwitchGender", ui.SwitchGender), ("NextDir", ui.NextDir),
				("PrevDir", ui.PrevDir), ("Export", ui.Export), ("Import", ui.Import)
			})
			{
				Scenes.Widget<Button>(name, ui).onClick.AddListener(call);
			}
			// Toggle listeners receive the new isOn value.
			Scenes.Widget<Toggle>("IncludeAll", ui).onValueChanged.AddListener(ui.ToggleIncludeAll);
			Scenes.Widget<Toggle>("Child", ui).onValueChanged.AddListener(ui.ToggleChild);
			ui.layoutCustomBody = Scenes.Widget<LayoutGroup>("CustomBodies", ui);
			ui.layoutColorButton = Scenes.Widget<LayoutGroup>("ColorButtons", ui);
			// These colour buttons are given no listener here.
			Scenes.ButtonWithImage("Grey", ui.layoutColorButton, new Color(0.25f, 0.25f, 0.3f));
			Scenes.ButtonWithImage("Green", ui.layoutColorButton, new Color(0.3f, 0.6f, 0.3f));
			Scenes.ButtonWithImage("White", ui.layoutColorButton, new Color(1f, 1f, 1f));

			ui.layoutParts = Scenes.Widget<LayoutGroup>("Parts", ui);
			// Controls inside this row are named "label/control", where the label is the text the
			// Label shows, for example "hair/Slider", "hair/Color" or "hair/Setting".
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
			window.transform.SetParent(ui.transform);
			WindowPart windowPart = window.AddComponent<WindowPart>();
			windowPart.actor = actor;
			windowPart.textName = Scenes.Widget<Text>("Name", windowPart);
			windowPart.imagePart = Scenes.Widget<Image>("Part", windowPart);
			windowPart.inputWeight = Scenes.Widget<InputField>("Weight", windowPart);
			windowPart.inputTag = Scenes.Widget<InputField>("Tag", windowPart);
			windowPart.inputWeight.onEndEdit.AddListener(windowPart.OnChangeWeight);
			windowPart.inputTag.onEndEdit.AddListener(windowPart.OnChangeTag);
			windowPart.ddColor1 = Scenes.Widget<Dropdown>("Colors1", windowPart);
			windowPart.ddColor2 = Scenes.Widget<Dropdown>("Colors2", windowPart);
			windowPart.colors = new List<WindowPart.ColorData>();
			// One ColorData is added for each value of Colors, and its text is the value's name.
			foreach (PCC.Part.Colors c in Enum.GetValues<PCC.Part.Colors>())
			{
				windowPart.colors.Add(new WindowPart.ColorData { _enum = c, text = c.ToString() });
			}
			window.SetActive(true);
			ui.windowPart = windowPart;

			PCCTool tool = Scenes.Widget<PCCTool>("PCCTool");
			// ui is assigned only after AddComponent has already run PCCTool's Awake.
			tool.ui = ui;
			return tool;
		}

		// The shown controls by the names the start takes: a row's under its label, the others
		// under their object's name.
		public static Dictionary<string, Selectable> Controls(UIPCC ui)
		{
			Dictionary<string, Selectable> controls = new Dictionary<string, Selectable>();
			// Rows are filed first, under their label, so that the pass below can skip any control
			// that already belongs to a row.
			foreach (UIItemPCC row in ui.GetComponentsInChildren<UIItemPCC>())
			{
				foreach (Selectable control in row.GetComponentsInChildren<Selectable>())
				{
					controls[row.text.text + "/" + control.name] = control;
				}
			}
			foreach (Selectable control in ui.GetComponentsInChildren<Selectable>())
			{
				// ContainsValue scans the whole map; for two remaining controls with the same
				// object name, the later one wins.
				if (!controls.ContainsValue(control))
				{
					controls[control.name] = control;
				}
			}
			return controls;
		}

		// Reaches one control as the user would: "Name" clicks a button or flips a toggle, "Name=value"
		// sets a slider or dropdown or ends an edit of an input field; "focus" returns to the window.
		public static void Press(UIPCC ui, string action)
		{
			// Splitting only at the first '=' keeps any later '=' in the value, so "Tag=a=b" sets
			// the text "a=b".
			string[] pair = action.Split('=', 2);
			Dictionary<string, Selectable> controls = Scenes.Controls(ui);
			Selectable control = controls.GetValueOrDefault(pair[0]);
			// "focus" is handled before any control lookup takes effect, even if a control has
			// that name.
			if (action == "focus")
			{
				Engine.SendApplicationFocus(true);
			}
			else if (control != null && !control.interactable)
			{
				Console.WriteLine(pair[0] + " is disabled");
			}
			else if (control is Button button && pair.Length == 1)
			{
				button.onClick.Invoke();
			}
			else if (control is Toggle toggle && pair.Length == 1)
			{
				// Setting isOn fires onValueChanged when the value changes, so the listener hooked
				// up above runs.
				toggle.isOn = !toggle.isOn;
			}
			else if (control is Slider slider && pair.Length == 2)
			{
				// Parsed with the invariant culture, so "1.5" is read with a dot everywhere. The
				// value setter fires onValueChanged, as dragging the slider would.
				slider.value = float.Parse(pair[1], CultureInfo.InvariantCulture);
			}
			else if (control is Dropdown dropdown && pair.Length == 2)
			{
				dropdown.value = int.Parse(pair[1]);
			}
			else if (control is InputField input && pair.Length == 2)
			{
				input.text = pair[1];
				// Setting text does not fire onEndEdit, so it is invoked by hand with the same
				// string.
				input.onEndEdit.Invoke(pair[1]);
			}
			else
			{
				// Unknown names land here, and so do wrong forms, such as a button given a value
				// or a slider given none.
				Console.WriteLine($"no control takes '{action}'; there are: {string.Join(", ", controls.Keys)}");
			}
			// Two frames after every action let the UI catch up before the next action reads the
			// controls again.
			Engine.RunFrames(2);
		}

		public static void PrintRows(UIPCC ui)
		{
			foreach (UIItemPCC row in ui.layoutParts.GetComponentsInChildren<UIItemPCC>())
			{
				Console.WriteLine($"{row.text.text}: slider {row.slider.value} of {row.slider.maxValue}, part '{row.text2.text}'");
			}
			foreach (UIItemPCC row in ui.layoutFavs.GetComponentsInChildren<UIItemPCC>())
			{
				Console.WriteLine($"{row.text.text}: Apply {(row.buttonApplyFav.interactable ? "enabled" : "disabled")}");
			}
			WindowPart window = ui.windowPart;
			// The part window is printed only while it is open, using the setting of the part it
			// shows.
			if (window.gameObject.activeSelf)
			{
				PCC.Part.Setting setting = window.part.setting;
				Console.WriteLine($"window {window.textName.text}: weight {setting.weight}, tags [{string.Join(",", setting.tags)}], colours {setting.colors1} and {setting.colors2}");
			}
			Console.WriteLine($"direction: {ui.actor.provider.currentDir}, angle {ui.actor.angle}");
			Console.WriteLine("time: " + ui.textTime.text);
		}

		public static void PccTool(string[] actions)
		{
			PCCTool tool = Scenes.PccToolScene();
			Engine.RunFrames(5);
			foreach (string action in actions)
			{
				Scenes.Press(tool.ui, action);
			}
			Scenes.PrintRows(tool.ui);
			// The actor is saved unflipped, over the UI's background colour.
			Scenes.SaveSprite(tool.ui.actor.image.sprite, false, tool.ui.bg.color, "pcc.png");
		}
	}
}
