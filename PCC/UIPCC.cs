/*
 * Drives the character editor window around a TestActor. Init picks the generation profile from
 * the mode, with both uniform modes using genUniform. It then loads favourites, builds the list
 * molds, and wires the background colour buttons and the speed slider before starting the actor
 * and building one row per profile part. Each edit changes the actor's PCCData, then actor.Reset
 * rebuilds the character, and several edits also call RefreshParts to rebuild the rows. Favourites
 * are files named fav plus the slot index under exportPath.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SFB;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPCC : MonoBehaviour
{
	public enum Mode
	{
		Full,
		Body,
		Extra,
		UniformM,
		UniformF
	}

	public string idFile = "newpcc";

	public UIPCC.Mode mode;

	public Image bg;

	public LayoutGroup layoutParts;

	public LayoutGroup layoutCustomBody;

	public LayoutGroup layoutColorButton;

	public LayoutGroup layoutFavs;

	public TestActor actor;

	public Toggle toggleRandomColor;

	public Text textTime;

	public SpriteVariationImage image;

	public WindowPart windowPart;

	public Slider sliderDelta;

	public int numFav;

	[NonSerialized]
	public Fav[] favs = new Fav[5];

	public Dropdown ddGen;

	public PCCGenProfile currentGen;

	public Vector3 scale;

	public Action<PCC, string, PCC.Part, TestActor> onShowPalette;

	[NonSerialized]
	public bool includeAll;

	[NonSerialized]
	public string exportPath;

	private UIItemPCC moldDD;

	private UIItemPCC moldFav;

	public bool UniformMode
	{
		get
		{
			return this.mode == UIPCC.Mode.UniformF || this.mode == UIPCC.Mode.UniformM;
		}
	}

	public PCC pcc
	{
		get
		{
			return this.actor.pcc;
		}
	}

	public PCCManager pccm
	{
		get
		{
			return PCCManager.current;
		}
	}

	public void Init(PCCData _pccData, UIPCC.Mode m)
	{
		this.mode = m;
		if (this.mode == UIPCC.Mode.Body)
		{
			this.currentGen = this.pccm.genBody;
		}
		else if (this.mode == UIPCC.Mode.Extra)
		{
			this.currentGen = this.pccm.genExtra;
		}
		else if (this.mode == UIPCC.Mode.Full)
		{
			this.currentGen = this.pccm.genFull;
		}
		else
		{
			this.currentGen = this.pccm.genUniform;
		}
		this.LoadFavs();
		this.moldDD = this.layoutParts.CreateMold<UIItemPCC>(null);
		this.moldFav = this.layoutFavs.CreateMold<UIItemPCC>(null);
		foreach (Button b in this.layoutColorButton.GetComponentsInChildren<Button>())
		{
			// Each button's own colour is captured, so its click sets the background to that
			// colour.
			Color c = b.image.color;
			b.onClick.AddListener(delegate()
			{
				this.bg.color = c;
			});
		}
		this.RefreshCustomBodyList();
		this.RefreshFavs();
		this.sliderDelta.onValueChanged.AddListener(delegate(float a)
		{
			this.actor.speedMod = a;
		});
		this.actor.speedMod = this.sliderDelta.value;
		// The actor must be started before RefreshParts, since AddPart reads the actor's PCC.
		this.actor.Init(_pccData);
		this.actor.Reset();
		this.RefreshParts();
	}

	public void RemoveAll()
	{
		// The body set is read before clearing, so the fresh body part comes from the same set.
		PCC.BodySet bodySet = this.pcc.GetBodySet();
		this.pcc.data.map.Clear();
		this.pcc.data.SetFirstPart("body", bodySet.id);
		this.actor.Reset();
		this.RefreshParts();
	}

	public void RandomizeData()
	{
		// Clearing colours with the toggle on makes SetPart pick new random colours.
		if (this.toggleRandomColor.isOn)
		{
			foreach (string[] array in this.pcc.data.map.Values)
			{
				array[2] = null;
			}
		}
		// Randomizes within the current body set using the mode's profile.
		this.pcc.data.Randomize(this.pcc.GetBodySet().id, this.currentGen, true);
		this.actor.Reset();
		this.RefreshParts();
	}

	public void Reset(PCCData data)
	{
		this.pcc.data.Set(data);
		this.actor.Reset();
		this.RefreshParts();
	}

	private void OnApplicationFocus(bool hasFocus)
	{
		if (hasFocus && this.actor && this.actor.pcc != null && this.actor.pcc.data != null)
		{
			// On regaining focus, the mod texture caches of all parts are cleared and the actor is
			// rebuilt.
			foreach (PCC.Part part in this.pccm.allParts.Values)
			{
				foreach (ModItem<Texture2D> modItem in part.modTextures.Values)
				{
					modItem.ClearCache();
				}
			}
			this.actor.Reset();
		}
	}

	public void RefreshCustomBodyList()
	{
		this.layoutCustomBody.DestroyChildren(false, true);
	}

	public void RefreshParts()
	{
		this.layoutParts.DestroyChildren(false, true);
		foreach (PCCGenProfile.Part part in this.currentGen.parts)
		{
			this.AddPart(part.name);
		}
	}

	public void AddPart(string idPartsSet)
	{
		UIItemPCC uiitemPCC = Util.Instantiate<UIItemPCC>(this.moldDD, this.layoutParts);
		uiitemPCC.text.text = ("pcc_" + idPartsSet).lang();
		List<PCC.Part> availableParts = PCC.GetAvailableParts(this.pcc.GetBodySet(), idPartsSet, null);
		PCC.Part part = this.pcc.data.GetPart(idPartsSet);
		// Slider positions map to this list; for every set but body, slot 0 is null, meaning no
		// part, and position starts at 1 to match.
		List<PCC.Part> list = new List<PCC.Part>();
		if (idPartsSet != "body")
		{
			list.Add(null);
		}
		uiitemPCC.slider.maxValue = 999f;
		uiitemPCC.buttonColor.onClick.AddListener(delegate()
		{
			PCC.Part part2 = this.pcc.data.GetPart(idPartsSet);
			if (part2 != null)
			{
				this.pcc.data.SetColor(idPartsSet, part2.GetRandomColor());
				this.actor.Reset();
			}
		});
		uiitemPCC.buttonSetting.onClick.AddListener(delegate()
		{
			PCC.Part part2 = this.pcc.data.GetPart(idPartsSet);
			this.onShowPalette(this.pcc, idPartsSet, part2, this.actor);
		});
		// Numeric ids sort in number order; an id that does not parse counts as 10000, so it sorts
		// last.
		availableParts.Sort(delegate(PCC.Part a, PCC.Part b)
		{
			int idA;
			int idB;
			if (!int.TryParse(a.id, out idA))
			{
				idA = 10000;
			}
			if (!int.TryParse(b.id, out idB))
			{
				idB = 10000;
			}
			return idA - idB;
		});
		// With parts "1", "2" and "a", the list becomes null, 1, 2, a, the slider runs from 0 to
		// 3, and a current part "2" puts the slider at 2.
		int position = (idPartsSet != "body") ? 1 : 0;
		foreach (PCC.Part part2 in availableParts)
		{
			if (part2 == part)
			{
				uiitemPCC.slider.value = position;
				uiitemPCC.text2.text = part2.id;
			}
			list.Add(part2);
			uiitemPCC.part = part2;
			position++;
		}
		if (uiitemPCC.slider)
		{
			UISlider slider = uiitemPCC.slider;
			slider.minValue = 0f;
			slider.maxValue = list.Count - 1;
			// The listener is added after the loop, so setting the starting value above does not
			// change the data.
			slider.onValueChanged.AddListener(delegate(float a)
			{
				PCC.Part part2 = list.Clamp((int)a);
				if (part2 == null)
				{
					this.pcc.data.RemovePart(idPartsSet);
				}
				else
				{
					this.pcc.data.SetPart(part2);
				}
				// A removed part clears the id label.
				uiitemPCC.text2.text = ((part2 != null) ? part2.id : "");
				this.actor.Reset();
			});
		}
	}

	public void OnClickReset()
	{
		this.pcc.data.Reset();
		this.actor.Reset();
		this.RefreshParts();
	}

	public void NextDir()
	{
		this.actor.provider.NextDir(15f);
	}

	public void PrevDir()
	{
		this.actor.provider.PrevDir();
	}

	public void SwitchGender()
	{
		// With "include all" on, only the body moves; the other parts keep their body set.
		this.actor.pcc.data.SwitchGender(!this.includeAll);
		this.actor.Reset();
		this.RefreshParts();
	}

	public void ToggleIncludeAll(bool a)
	{
		this.includeAll = a;
	}

	public void ToggleChild(bool a)
	{
		// Only the figure changes and the actor rebuilds; the part rows are left as they are.
		this.pcc.data.SetFigure(a ? Figure.Child : Figure.Adult);
		this.actor.Reset();
	}

	/// <summary>
	/// Recolours only profile parts present in the map; an entry whose part does not resolve gets a
	/// null colour.
	/// </summary>
	public void RandomColor()
	{
		foreach (PCCGenProfile.Part part in this.currentGen.parts)
		{
			string name = part.name;
			if (this.pcc.data.map.ContainsKey(name))
			{
				PCC.Part part2 = this.pcc.data.GetPart(name);
				this.pcc.data.SetColor(name, (part2 != null) ? part2.GetRandomColor() : null);
			}
		}
		this.actor.Reset();
	}

	public void RefreshFavs()
	{
		this.layoutFavs.DestroyChildren(false, true);
		for (int i = 0; i < this.numFav; i++)
		{
			// Copied per slot so each button's closure keeps its own index.
			int _i = i;
			UIItemPCC uiitemPCC = Util.Instantiate<UIItemPCC>(this.moldFav, this.layoutFavs);
			uiitemPCC.text.text = ("fav".lang() + (_i + 1).ToString());
			// Empty slots cannot be applied but can still be saved into.
			if (this.favs[_i].data == null)
			{
				uiitemPCC.buttonApplyFav.interactable = false;
			}
			uiitemPCC.buttonApplyFav.onClick.AddListener(delegate()
			{
				this.ApplyFav(_i);
			});
			uiitemPCC.buttonSaveFav.onClick.AddListener(delegate()
			{
				this.SaveFav(_i);
			});
		}
	}

	public void ApplyFav(int id)
	{
		Fav fav = this.favs[id];
		if (fav.data == null)
		{
			return;
		}
		this.actor.data.Set(IO.Duplicate<PCCData>(fav.data));
		this.actor.Reset();
		this.RefreshParts();
	}

	public void SaveFav(int id)
	{
		this.favs[id].data = IO.Duplicate<PCCData>(this.actor.pcc.data);
		// The file name matches what LoadFavs reads for this slot.
		IO.SaveFile(this.exportPath + "fav" + id.ToString(), this.favs[id], false, null);
		this.RefreshFavs();
	}

	public void LoadFavs()
	{
		for (int i = 0; i < this.numFav; i++)
		{
			// When LoadFile returns null, the slot gets an empty Fav.
			this.favs[i] = (IO.LoadFile<Fav>(this.exportPath + "fav" + i.ToString(), false, null) ?? new Fav());
		}
	}

	public void Export()
	{
		// Both file dialogs run inside a callback queued through BaseCore's WaitForEndOfFrame.
		BaseCore.Instance.WaitForEndOfFrame(delegate
		{
			string text = StandaloneFileBrowser.SaveFilePanel("Save pcc data", this.exportPath, "new pcc", "txt");
			if (!string.IsNullOrEmpty(text))
			{
				IO.SaveFile(text, this.actor.pcc.data, false, null);
			}
		});
	}

	public void Import()
	{
		BaseCore.Instance.WaitForEndOfFrame(delegate
		{
			string[] array = StandaloneFileBrowser.OpenFilePanel("Load pcc data", this.exportPath, "txt", false);
			// An empty selection leaves the data as it is.
			if (array.Length == 0)
			{
				return;
			}
			this.actor.pcc.data.Set(IO.LoadFile<PCCData>(array[0], false, null));
			this.actor.Reset();
			this.RefreshParts();
		});
	}
}
