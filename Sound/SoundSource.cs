using System;
using UnityEngine;
using DG.Tweening;
using Tween;

namespace Sound
{
	/// <summary>
	/// An object that plays one SoundData; once its source has stopped it is destroyed, not reused.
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
