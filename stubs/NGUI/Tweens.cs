// Stand-in for NGUI's tweens: each moves its value from `from` to `to` over `duration` seconds,
// linearly, after `delay`, then disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	bool mStarted;
	bool mForward = true;
	float mStartTime;

	protected abstract void OnUpdate(float factor);

	void Update()
	{
		if (!mStarted) {
			mStarted = true;
			mStartTime = Time.time + delay;
		}
		if (Time.time < mStartTime) return;
		float factor = duration > 0 ? Mathf.Clamp01((Time.time - mStartTime) / duration) : 1f;
		OnUpdate(mForward ? factor : 1f - factor);
		if (factor >= 1f) enabled = false;
	}

	public void ResetToBeginning()
	{
		mStarted = false;
		OnUpdate(mForward ? 0f : 1f);
	}

	/// <summary>
	/// Play does not restart the clock: after a run has finished, Play(false) sets the value
	/// straight to from and stops, whereas NGUI's Play(false) runs the tween back over duration.
	/// </summary>
	public void Play(bool forward)
	{
		mForward = forward;
		enabled = true;
	}

	public void PlayForward() { Play(true); }

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
	{
		T comp = go.GetComponent<T>() ?? go.AddComponent<T>();
		comp.mStarted = false;
		comp.mForward = true;
		comp.duration = duration;
		comp.enabled = true;
		return comp;
	}

	protected T Finish<T>() where T : UITweener
	{
		if (duration <= 0f) {
			OnUpdate(1f);
			enabled = false;
		}
		return (T)this;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	UIRect Target { get { return GetComponent<UIRect>(); } }
	protected override void OnUpdate(float f) { Target.alpha = Mathf.Lerp(from, to, f); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.Target.alpha;
		comp.to = alpha;
		return comp.Finish<TweenAlpha>();
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	protected override void OnUpdate(float f) { GetComponent<UIWidget>().color = Color.Lerp(from, to, f); }

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = Begin<TweenColor>(go, duration);
		comp.from = go.GetComponent<UIWidget>().color;
		comp.to = color;
		return comp.Finish<TweenColor>();
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1, 1, 1), to = new Vector3(1, 1, 1);
	protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		return comp.Finish<TweenScale>();
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		return comp.Finish<TweenPosition>();
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f) { transform.localEulerAngles = Vector3.Lerp(from, to, f); }
}

public class TweenWidth : UITweener
{
	public int from = 100, to = 100;
	protected override void OnUpdate(float f) { GetComponent<UIWidget>().width = Mathf.RoundToInt(Mathf.Lerp(from, to, f)); }

	public static TweenWidth Begin(UIWidget widget, float duration, int width)
	{
		TweenWidth comp = Begin<TweenWidth>(widget.gameObject, duration);
		comp.from = widget.width;
		comp.to = width;
		return comp.Finish<TweenWidth>();
	}
}
