/*
 * Shows a live preview of a character in the editor UI. Init runs only once: it builds its own
 * PCCData and PCC, copies the given map in, and wires the SpriteProvider to set the image sprite
 * and the angle. Each frame, UpdateSprite advances the walk frame, redraws at the current angle
 * and resizes by the scale slider. Reset rebuilds the character and shows the time it took.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

public class TestActor : MonoBehaviour
{
	public SpriteProvider provider = new SpriteProvider();

	public Image image;

	public Slider sliderScale;

	public float angle;

	public PCC pcc;

	public PCCData data;

	public float speedMod;

	public Vector2 baseSize;

	public RectTransform body;

	public UIPCC ui;

	public LayoutGroup parentLayout;

	public Text text;

	private float lastScale;

	private float walkTimer;

	public float walkSpeed;

	public bool IsMoving = true;

	public float scale = 1f;

	public void Init(PCCData _data)
	{
		if (this.pcc != null)
		{
			return;
		}
		this.data = new PCCData();
		this.pcc = PCC.Get(this.data);
		this.data.Set(_data);
		this.provider.onSetSprite = delegate(Sprite a)
		{
			this.image.sprite = a;
		};
		this.provider.setAngle = delegate(float a)
		{
			this.angle = a;
		};
		this.provider.angle = this.angle;
		this.provider.SetPCC(this.pcc);
		this.UpdateSprite();
	}

	private void Update()
	{
		this.UpdateSprite();
	}

	public void UpdateSprite()
	{
		// With walkSpeed 2 and speedMod 1, the timer passes 1 about every half second, giving
		// about two frames per second; any excess is dropped when the timer resets to 0.
		this.walkTimer += Time.deltaTime * this.walkSpeed * this.speedMod;
		if (this.walkTimer > 1f)
		{
			this.walkTimer = 0f;
			this.provider.NextFrame();
		}
		this.provider.angle = this.angle;
		this.provider.SetDir();
		this.provider.SetSpriteMain();
		float factor = 1f + this.sliderScale.value;
		Vector2 size = this.baseSize * factor;
		this.body.sizeDelta = size;
		if (factor != this.lastScale)
		{
			this.lastScale = factor;
			(this.transform as RectTransform).sizeDelta = size;
			this.transform.localScale = this.ui.scale;
			this.parentLayout.RebuildLayout(false);
		}
	}

	public void Reset()
	{
		Stopwatch stopwatch = new Stopwatch();
		stopwatch.Start();
		this.provider.Rebuild(PCCState.Normal);
		stopwatch.Stop();
		this.ui.textTime.text = stopwatch.ElapsedMilliseconds.ToString() + " ms";
	}
}
