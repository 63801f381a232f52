// A small working replacement for DOTween, with only the members the fades call: a colour tween on the
// engine's clock. The ease is taken but not applied: the colour moves linearly.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public enum Ease { OutExpo }

	public class Tweener
	{
		private Action complete;
		public Tweener SetEase (Ease ease) => this;

		public Tweener OnComplete (Action callback)
		{
			complete = callback;
			return this;
		}

		internal IEnumerator Move (Graphic target, Color to, float seconds)
		{
			Color from = target.color;
			for (float start = Time.time, x = 0; x < 1; x = (Time.time - start) / seconds) {
				target.color = Color.Lerp (from, to, x);
				yield return null;
			}
			target.color = to;
			complete?.Invoke ();
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOColor (this Graphic target, Color to, float seconds)
		{
			Tweener t = new ();
			Engine.Run (target, t.Move (target, to, seconds));
			return t;
		}
	}
}
