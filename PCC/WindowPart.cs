/*
 * Edits one part's settings in a small panel. Awake hides the panel and fills both colour
 * dropdowns from colors in the same order, so a dropdown index is also an index into colors. The
 * dropdown handlers write the chosen enum into the part's setting. SetPart shows the panel only
 * for a non-null part and loads its ids, weight, tag, walk texture preview and colour choices.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WindowPart : MonoBehaviour
{
	[Serializable]
	public class ColorData
	{
		public PCC.Part.Colors _enum;

		public string text;
	}

	public List<WindowPart.ColorData> colors;

	public Text textName;

	public PCC.Part part;

	public Image imagePart;

	public InputField inputWeight;

	public InputField inputTag;

	public Dropdown ddColor1;

	public Dropdown ddColor2;

	public TestActor actor;

	private void Awake()
	{
		this.gameObject.SetActive(false);
		this.ddColor1.options.Clear();
		this.ddColor2.options.Clear();
		foreach (WindowPart.ColorData colorData in this.colors)
		{
			this.ddColor1.options.Add(new Dropdown.OptionData(colorData.text));
			this.ddColor2.options.Add(new Dropdown.OptionData(colorData.text));
		}
		this.ddColor1.onValueChanged.AddListener(delegate(int a)
		{
			if (this.part == null)
			{
				return;
			}
			this.part.setting.colors1 = this.colors[a]._enum;
		});
		this.ddColor2.onValueChanged.AddListener(delegate(int a)
		{
			if (this.part == null)
			{
				return;
			}
			this.part.setting.colors2 = this.colors[a]._enum;
		});
	}

	public void SetPart(PCC.Part _part = null)
	{
		this.part = _part;
		this.gameObject.SetActive(this.part != null);
		if (this.part == null)
		{
			return;
		}
		this.textName.text = string.Concat(new string[]
		{
			this.part.bodySet.id,
			"/",
			this.part.partsSet.id,
			"/",
			this.part.id
		});
		this.inputWeight.text = this.part.setting.weight.ToString();
		this.inputTag.text = (this.part.setting.tag ?? "");
		ModItem<Texture2D> modItem = this.part.modTextures.TryGetValue("walk", null);
		Texture2D tex = (modItem != null) ? modItem.GetObject(null) : null;
		Sprite sprite = null;
		if (tex)
		{
			// Texture rects are measured from the bottom, so y = height - 80 takes the top-left 80
			// by 80 cell; a texture 320 high gives y 240.
			sprite = Sprite.Create(tex, new Rect(0f, tex.height - 80, 80f, 80f), new Vector2(0.5f, 0.5f));
		}
		this.imagePart.sprite = sprite;
		// Find returns null when no entry matches, which makes IndexOf -1.
		this.ddColor1.value = this.colors.IndexOf(this.colors.Find((WindowPart.ColorData a) => a._enum == this.part.setting.colors1));
		this.ddColor2.value = this.colors.IndexOf(this.colors.Find((WindowPart.ColorData a) => a._enum == this.part.setting.colors2));
		this.ddColor1.RefreshShownValue();
		this.ddColor2.RefreshShownValue();
	}

	public void OnChangeWeight(string a)
	{
		if (this.part == null)
		{
			return;
		}
		try
		{
			// Text that does not parse as an integer is caught and leaves the weight unchanged.
			this.part.setting.weight = int.Parse(a);
		}
		catch
		{
		}
	}

	public void OnChangeTag(string a)
	{
		if (this.part == null)
		{
			return;
		}
		this.part.setting.tag = a;
		// Split keeps spaces and empty pieces: "a, b" gives "a" and " b".
		this.part.setting.tags = a.Split(',', StringSplitOptions.None);
	}
}
