// Stand-in for the tween library (DG.Tweening), which no registry here serves: tweens move a
// value to its end over their duration, frame by frame as the engine driver runs them, and call
// OnComplete at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public delegate void TweenCallback<T>(T value);

	public class Tween
	{
		internal object target;

		internal float duration, elapsed;

		internal Action<float> apply;

		internal TweenCallback onComplete;

		internal bool killed;

		public void Kill()
		{
			this.killed = true;
		}
	}

	public class Tweener : Tween
	{
	}

	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}

	public static class DOTween
	{
		private static List<Tween> tweens = new List<Tween>();

		internal static Tweener To(object target, float from, float to, float duration, Action<float> setter)
		{
			Tweener t = new Tweener { target = target, duration = duration, apply = p => setter(from + (to - from) * p) };
			DOTween.tweens.Add(t);
			return t;
		}

		// A null target kills every tween.
		public static void Kill(object target)
		{
			foreach (Tween t in DOTween.tweens)
			{
				if (target == null || t.target == target)
				{
					t.Kill();
				}
			}
		}

		// A tween killed during the frame, even from another's OnComplete, does not run.
		internal static void Update(float deltaTime)
		{
			foreach (Tween t in DOTween.tweens.ToArray())
			{
				if (t.killed)
				{
					continue;
				}
				t.elapsed += deltaTime;
				float p = t.duration <= 0f ? 1f : Math.Min(1f, t.elapsed / t.duration);
				t.apply(p);
				if (p >= 1f)
				{
					t.killed = true;
					t.onComplete?.Invoke();
				}
			}
			DOTween.tweens.RemoveAll(t => t.killed);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOFade(this AudioSource target, float endValue, float duration) => DOTween.To(target, target.volume, endValue, duration, v => target.volume = v);

		public static Tweener DOPitch(this AudioSource target, float endValue, float duration) => DOTween.To(target, target.pitch, endValue, duration, v => target.pitch = v);
	}

	public static class DOVirtual
	{
		public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate) => DOTween.To(null, from, to, duration, v => onVirtualUpdate(v));
	}
}
