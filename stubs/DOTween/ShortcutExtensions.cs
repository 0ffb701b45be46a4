// Stand-in for the DOTween plug-in (DG.Tweening): DOShakeScale, DOMove and DOScale on a Transform,
// done over their duration by the player loop.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public class Tweener { }

	public static class ShortcutExtensions
	{
		static Tweener Run(Transform target, float duration, Action<float> apply)
		{
			float start = Time.time;
			PlayerLoop.OnEveryFrame(() =>
			{
				if (target == null) return true;
				float t = duration <= 0 ? 1 : Mathf.Clamp01((Time.time - start) / duration);
				apply(t);
				return t >= 1;
			});
			return new Tweener();
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 from = target.position;
			return Run(target, duration, t => target.position = Vector3.Lerp(from, endValue, t));
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 from = target.localScale;
			return Run(target, duration, t => target.localScale = Vector3.Lerp(from, endValue, t));
		}

		/// <summary>Shakes the scale by up to strength, fading out, and ends at the scale it began with.</summary>
		public static Tweener DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness)
		{
			Vector3 from = target.localScale;
			return Run(target, duration, t =>
			{
				float shake = t >= 1 ? 0 : strength * (1 - t) * (float)Math.Sin(t * vibrato * Math.PI * 2);
				target.localScale = from + Vector3.one * shake;
			});
		}
	}
}
