// Stand-in for the game engine's UI widgets (UnityEngine.UI): the fields and events the game's
// code uses; nothing is drawn and there is no layout engine.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;

		public Image image;
	}

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();
	}

	// onValueChanged fires when isOn changes.
	public class Toggle : Selectable
	{
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		private bool on;

		public bool isOn
		{
			get => this.on;
			set
			{
				if (value != this.on)
				{
					this.on = value;
					this.onValueChanged.Invoke(value);
				}
			}
		}
	}

	public class InputField : Selectable
	{
		public string text = "";

		public UnityEvent<string> onEndEdit = new UnityEvent<string>();
	}

	// The value stays between minValue and maxValue; onValueChanged fires when it changes.
	public class Slider : Selectable
	{
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();

		private float min, max = 1f, current;

		public float minValue
		{
			get => this.min;
			set { this.min = value; this.value = this.current; }
		}

		public float maxValue
		{
			get => this.max;
			set { this.max = value; this.value = this.current; }
		}

		public float value
		{
			get => this.current;
			set
			{
				float v = value < this.min ? this.min : (value > this.max ? this.max : value);
				if (v != this.current)
				{
					this.current = v;
					this.onValueChanged.Invoke(v);
				}
			}
		}
	}

	// The value stays an index of options; onValueChanged fires when it changes.
	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text;

			public OptionData(string text)
			{
				this.text = text;
			}
		}

		public List<OptionData> options = new List<OptionData>();

		public UnityEvent<int> onValueChanged = new UnityEvent<int>();

		private int current;

		public int value
		{
			get => this.current;
			set
			{
				int v = value >= this.options.Count ? this.options.Count - 1 : value;
				v = v < 0 ? 0 : v;
				if (v != this.current)
				{
					this.current = v;
					this.onValueChanged.Invoke(v);
				}
			}
		}

		public void RefreshShownValue()
		{
		}
	}

	public class LayoutGroup : MonoBehaviour
	{
	}
}
