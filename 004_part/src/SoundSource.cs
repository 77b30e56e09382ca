using System;
using UnityEngine;
using DG.Tweening;
using Tween;

namespace Sound
{
	/// <summary>
	/// A pooled object that plays one SoundData; free for reuse once its source stops.
	/// </summary>
	public class SoundSource : MonoBehaviour
	{
		[NonSerialized] public SoundData data;
		public AudioSource source;
		public DG.Tweening.Tween tweenFade;

		public void Stop()
		{
			TweenUtil.KillTween(ref tweenFade);
			DOTween.Kill(source);
			source.Stop();
		}
	}
}
