// Stand-in for NGUI's tweens (UITweener, TweenColor): the widgets' color moves to the target over
// the duration, then eventReceiver gets the callWhenFinished message.
using UnityEngine;

public class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut
	}

	public Method method = Method.Linear;
	public float duration;
	public GameObject eventReceiver;
	public string callWhenFinished;

	protected float mStart;

	protected virtual void Sample(float factor) { }

	void Update()
	{
		float factor = duration > 0 ? (Time.time - mStart) / duration : 1;
		// The factor reaches Sample unchanged whatever method holds, unlike NGUI's UITweener,
		// which first shapes it by method (ease in, ease out or both).
		Sample(Mathf.Clamp01(factor));
		if (factor >= 1)
		{
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished);
		}
	}
}

public class TweenColor : UITweener
{
	public Color from;
	public Color to;

	UIWidget widget { get { return gameObject.GetComponentInChildren<UIWidget>() ?? gameObject.GetComponent<UIWidget>(); } }

	protected override void Sample(float factor)
	{
		UIWidget w = widget;
		if (w != null) w.color = Color.Lerp(from, to, factor);
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		lock (Player.sync)
		{
			TweenColor tween = go.GetComponent<TweenColor>();
			if (tween == null) tween = go.AddComponent<TweenColor>();
			UIWidget w = tween.widget;
			tween.from = w != null ? w.color : color;
			tween.to = color;
			tween.duration = duration;
			tween.mStart = Time.time;
			tween.method = Method.Linear;
			tween.callWhenFinished = null;
			tween.eventReceiver = null;
			tween.enabled = true;
			if (duration <= 0)
			{
				tween.Sample(1);
				tween.enabled = false;
			}
			return tween;
		}
	}
}
