// Stand-in for the LeanTween tween library, which no registry serves: a small working replacement.
// Tweens a RectTransform's anchoredPosition3D, z angle or localScale, with delay, easing and
// onComplete; they advance in the engine's frames, driven by a behaviour on a hidden object.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutQuad }

public class LTDescr
{
	internal Func<Vector3> get;
	internal Action<Vector3> set;
	internal Vector3 from, to;
	internal float time, delay, passed;
	internal bool started;
	internal LeanTweenType ease;
	internal Action onComplete;

	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
}

public class LeanTween : MonoBehaviour
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static LeanTween driver;

	public static LTDescr move(RectTransform rect, Vector3 to, float time) =>
		Add(() => rect.anchoredPosition3D, v => rect.anchoredPosition3D = v, to, time);

	/// <summary>Tweens the z angle; the angle travels in x of the tweened vector.</summary>
	public static LTDescr rotate(RectTransform rect, float to, float time) =>
		Add(() => new Vector3(rect.localEulerAngles.z, 0, 0),
			v => rect.localEulerAngles = new Vector3(rect.localEulerAngles.x, rect.localEulerAngles.y, v.x), new Vector3(to, 0, 0), time);

	public static LTDescr scale(RectTransform rect, Vector3 to, float time) => scale(rect.gameObject, to, time);

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time) =>
		Add(() => gameObject.transform.localScale, v => gameObject.transform.localScale = v, to, time);

	static LTDescr Add(Func<Vector3> get, Action<Vector3> set, Vector3 to, float time)
	{
		if (driver == null || !Engine.objects.Contains(driver.gameObject))
		{
			// The driver went with the old scene's objects, and so did their tweens.
			tweens.Clear();
			driver = new GameObject("LeanTween") { hideFlags = HideFlags.HideInHierarchy }.AddComponent<LeanTween>();
		}
		var tween = new LTDescr { get = get, set = set, to = to, time = time };
		tweens.Add(tween);
		return tween;
	}

	void Update()
	{
		foreach (var t in tweens.ToArray())
		{
			t.passed += Time.deltaTime;
			if (t.passed < t.delay) continue;
			if (!t.started)
			{
				t.started = true;
				t.from = t.get();
			}
			float p = t.time > 0 ? Math.Min(1, (t.passed - t.delay) / t.time) : 1;
			float e = t.ease == LeanTweenType.easeOutQuad ? 1 - (1 - p) * (1 - p) : p;
			if (p < 1)
			{
				t.set(new Vector3(t.from.x + (t.to.x - t.from.x) * e, t.from.y + (t.to.y - t.from.y) * e, t.from.z + (t.to.z - t.from.z) * e));
				continue;
			}
			t.set(t.to);
			tweens.Remove(t);
			t.onComplete?.Invoke();
		}
	}
}
