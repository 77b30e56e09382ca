using System;
using UnityEngine;

public class SpriteProvider
{
	public Action<Sprite> onSetSprite;

	public SpriteVariation vCurrent;

	public int currentDir;

	public int currentFrame;

	public PCC pcc;

	public float angle;

	public Action<float> setAngle = delegate(float a)
	{
	};

	private bool reverse;

	private int dirIdx;

	private SpriteVariationManager manager
	{
		get
		{
			return SpriteVariationManager.current;
		}
	}

	public void SetPCC(PCC _pcc)
	{
		this.pcc = _pcc;
		this.OnSetPCC();
	}

	/// <summary>
	/// Shows the manager's walk variation of that body.
	/// </summary>
	public void SetCustomBody(string _idBody)
	{
		this.pcc = null;
		this.vCurrent = this.manager.GetVariation(_idBody, "walk");
		this.OnSetPCC();
	}

	public void OnSetPCC()
	{
		if (this.pcc != null)
		{
			this.pcc.Build(false);
			this.vCurrent = this.pcc.variation;
		}
		this.reverse = false;
		this.SetDir();
		this.SetSpriteIdle();
	}

	public void Rebuild(PCCState state = PCCState.Normal)
	{
		this.pcc.Build(true);
	}

	/// <summary>
	/// Angle plus 22.5 is wrapped and divided into 45-degree sectors; 30 degrees gives (52.5)/45 =
	/// sector 1. Clamped, as in SetDir, to the variation's last direction.
	/// </summary>
	public int GetDirIdx()
	{
		return Math.Min((int)(this.angle + 22.5f).ClampAngle() / 45, this.vCurrent.dirs.Length - 1);
	}

	/// <summary>
	/// Turns in 15-degree steps until the shown direction changes, at most 30 steps, which is 450
	/// degrees, then shows that direction.
	/// </summary>
	public void NextDir(float step = 15f)
	{
		int dir = this.vCurrent.dirs[this.GetDirIdx()];
		for (int i = 0; i < 30; i++)
		{
			this.angle += step;
			if (this.vCurrent.dirs[this.GetDirIdx()] != dir)
			{
				break;
			}
		}
		this.setAngle(this.angle);
		this.SetDir();
		this.SetSpriteIdle();
	}

	public void PrevDir()
	{
		this.NextDir(-15f);
	}

	public void SetDir()
	{
		int degrees = (int)(this.angle + 22.5f).ClampAngle();
		this.dirIdx = degrees / 45;
		// Clamped because a variation may have fewer than eight directions.
		if (this.dirIdx >= this.vCurrent.dirs.Length)
		{
			this.dirIdx = this.vCurrent.dirs.Length - 1;
		}
		this.currentDir = this.vCurrent.dirs[this.dirIdx];
	}

	public bool IsFlip()
	{
		// Only flipping variations mirror, in sector 0 and sectors 4 and up.
		return this.vCurrent.flip && (this.dirIdx <= 0 || this.dirIdx >= 4);
	}

	public void SetSpriteIdle()
	{
		this.onSetSprite(this.vCurrent.idle[this.currentDir, 0]);
		// Moves the walk frame to 2 unless it is already 2 or more, then to 0.
		this.currentFrame = ((this.currentFrame < 2) ? 2 : 0);
	}

	public void SetSpriteMain()
	{
		this.onSetSprite(this.vCurrent.main[this.currentDir, this.vCurrent.frames[this.currentFrame].index]);
	}

	public Sprite GetSpriteIdle()
	{
		return this.vCurrent.idle[this.vCurrent.dirs[Math.Min(4, this.vCurrent.dirs.Length - 1)], 0];
	}

	public void Animate(string id)
	{
		if (this.vCurrent.idAnime == id && this.vCurrent.cancelMotion)
		{
			return;
		}
	}

	public bool NextFrame()
	{
		this.currentFrame++;
		// The walk cycle has four frames, 0 to 3.
		if (this.currentFrame >= 4)
		{
			this.currentFrame = 0;
		}
		this.SetSpriteMain();
		return false;
	}

	public void Stop()
	{
	}
}
