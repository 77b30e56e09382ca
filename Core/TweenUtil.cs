/*
 * DOTween helpers: stopping a tween and clearing the caller's reference, and a timed per-frame
 * callback.
 */
using System;
using DG.Tweening;

namespace Tween
{
	public static class TweenUtil
	{
		public static void KillTween(ref DG.Tweening.Tween tween)
		{
			if (tween != null)
			{
				tween.Kill();
				tween = null;
			}
		}

		// Calls action each frame until time has passed, then onComplete.
		public static DG.Tweening.Tween Tween(float time, Action action, Action onComplete)
		{
			// The value tweened from 0 to 1 is ignored and only drives the per-frame calls.
			return DOVirtual.Float(0f, 1f, time, delegate(float v)
			{
				if (action != null)
				{
					action();
				}
			}).OnComplete(delegate
			{
				if (onComplete != null)
				{
					onComplete();
				}
			});
		}
	}
}
