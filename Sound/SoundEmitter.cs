/*
 * Starts its SoundData when the object is enabled, either after a tweened delay or at once when
 * playOnAwake is set. It can play at the object's position, and it stops the source on disable
 * when stopOnDestroy is set.
 */
using System;
using UnityEngine;
using Core;
using Sound;
using Core.Util;
using Tween;

public class SoundEmitter : MonoBehaviour
{
	public SoundData data;
	[NonSerialized] public SoundSource source;

	public bool stopOnDestroy;

	public bool playOnAwake = true;
	public bool spatial;

	public float delay;

	public SoundManager sm { get { return SoundManager.current; } }

	void OnEnable()
	{
		// With a delay, the sound plays whatever playOnAwake is set to.
		if(delay > 0)
			TweenUtil.Tween(delay, null, () =>
			{
				if(gameObject != null && transform != null)
					Play();
			});
		else if(playOnAwake)
			Play();
	}

	void OnDisable()
	{
		if(stopOnDestroy && source)
			source.Stop();
	}

	void Play()
	{
		if(spatial)
		{
			var pos = transform.position;
			// The position is flattened onto z = 0 before it is passed to the sound manager.
			pos.z = 0;
			source = sm.Play(data, pos);
		}
		else
			source = sm.Play(data);
	}
}
