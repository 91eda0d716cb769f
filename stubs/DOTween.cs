// Stand-in for DOTween: eased moves and scales, stepped each frame by a MonoBehaviour of its own.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening
{
	/// <summary>
	/// Only two of DOTween's eases exist here; a tween without SetEase runs OutQuad, which is also
	/// DOTween's default.
	/// </summary>
	public enum Ease { OutQuad, OutBack }

	public class Tween
	{
		readonly Func<Vector3> get;
		readonly Action<Vector3> set;
		readonly Vector3 end;
		readonly float duration;
		Vector3 start;
		float delay, elapsed = -1f;
		Ease ease;

		internal Tween(Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
		{
			this.get = get;
			this.set = set;
			this.end = end;
			this.duration = duration;
			TweenRunner.Add(this);
		}

		public Tween SetDelay(float delay) { this.delay = delay; return this; }
		public Tween SetEase(Ease ease) { this.ease = ease; return this; }

		// False once the end value is reached.
		internal bool Step(float dt)
		{
			if ((delay -= dt) > 0f) return true;
			if (elapsed < 0f) { start = get(); elapsed = 0f; }
			elapsed -= delay;
			delay = 0f;
			float t = duration > 0f ? Math.Min(elapsed / duration, 1f) : 1f;
			float u = t - 1f, s = 1.70158f;
			set(start + (end - start) * (ease == Ease.OutBack ? 1f + (s + 1f) * u * u * u + s * u * u : t * (2f - t)));
			return t < 1f;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
			=> new Tween(() => target.localPosition, v => target.localPosition = v, endValue, duration);

		public static Tween DOScale(this Transform target, float endValue, float duration)
			=> new Tween(() => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration);
	}
}

namespace DG.Tweening.Core
{
	public class TweenRunner : MonoBehaviour
	{
		static TweenRunner instance;
		readonly List<Tween> tweens = new List<Tween>();

		internal static void Add(Tween tween)
		{
			if (instance == null || !Engine.Scene.Contains(instance.gameObject))
				instance = new GameObject("[DOTween]").AddComponent<TweenRunner>();
			instance.tweens.Add(tween);
		}

		void Update() => tweens.RemoveAll(t => !t.Step(Time.deltaTime));
	}
}
