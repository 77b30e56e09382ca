/*
 * Plays its SoundData through the sound manager on enable and keeps the returned source, so that
 * disabling the object stops it.
 */
using System;
using UnityEngine;
using Core;
using Sound;
using Core.Util;

public class SoundBehaviour : MonoBehaviour
{
	public SoundData data;

	[NonSerialized] public SoundSource source;

	private SoundManager sm { get { return SoundManager.current; } }

	public void Play(string id) { sm.Play(id); }
	public void SE_ClickGeneral() { SE.ClickGeneral(); }

	private void OnEnable()
	{
		if(data)
			source = sm.Play(data);
	}

	private void OnDisable()
	{
		if(source)
			source.Stop();
	}
}
