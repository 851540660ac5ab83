// Stand-in for LeanTween: value, alpha and scaleX tweens with ease, update and complete callbacks,
// moved each frame by the engine stand-in.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This stub offers only linear and easeInOutSine, whereas LeanTween itself provides many more ease
/// types.
/// </summary>
public enum LeanTweenType { linear, easeInOutSine }

public class LTDescr
{
	internal GameObject target;
	internal float from, to, time, passed;
	internal LeanTweenType ease;
	internal Action<float> update;
	internal Action complete;
	public float delay;

	public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
	public LTDescr setOnUpdate(Action<float> onUpdate) { update = onUpdate; return this; }
	public LTDescr setOnComplete(Action onComplete) { complete = onComplete; return this; }

	internal float Value(float t)
	{
		if (ease == LeanTweenType.easeInOutSine) t = (float)(-(Math.Cos(Math.PI * t) - 1) / 2);
		return from + (to - from) * t;
	}
}

public static class LeanTween
{
	static List<LTDescr> tweens = new List<LTDescr>();

	static LTDescr Add(GameObject go, float from, float to, float time, Action<float> update)
	{
		// In this stub, tweens advance through an engine frame hook added on the first tween,
		// rather than through LeanTween's own update object.
		if (!Engine.frameHooks.Contains(Update)) Engine.frameHooks.Add(Update);
		LTDescr d = new LTDescr { target = go, from = from, to = to, time = time, update = update };
		tweens.Add(d);
		return d;
	}

	public static LTDescr value(GameObject go, float from, float to, float time) { return Add(go, from, to, time, null); }

	public static LTDescr scaleX(GameObject go, float to, float time)
	{
		return Add(go, go.transform.localScale.x, to, time, null).setOnUpdate(v => go.transform.localScale = new Vector3(v, go.transform.localScale.y, go.transform.localScale.z));
	}

	public static LTDescr alpha(GameObject go, float to, float time)
	{
		UIRect rect = go.GetComponent<UIRect>();
		return Add(go, rect.alpha, to, time, null).setOnUpdate(v => rect.alpha = v);
	}

	static void Update()
	{
		foreach (LTDescr d in tweens.ToArray()) {
			if (d.target.destroyed) { tweens.Remove(d); continue; }
			d.passed += Time.deltaTime;
			if (d.passed < d.delay) continue;
			float t = d.time > 0 ? Mathf.Clamp01((d.passed - d.delay) / d.time) : 1f;
			if (d.update != null) d.update(d.Value(t));
			if (t >= 1f) {
				tweens.Remove(d);
				if (d.complete != null) d.complete();
			}
		}
	}
}
