// Stand-in for NGUI (the widgets, the event listener and the tweens the scripts use) and for iTween.
// Widgets keep their state; tweens run on the engine clock and, when done, send callWhenFinished to eventReceiver.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

// A click (the host's OnClick) runs onClick only while the button is enabled, as a disabled NGUI button takes none.
public class UIButton : MonoBehaviour
{
	public System.Action onClick;
	public void OnClick() { if (enabled && onClick != null) onClick(); }
}

// A changed value is handed on to onChange, as the scene wires it; Set is the user's drag ending at a value.
public class UISlider : MonoBehaviour
{
	float current = 1f;
	public System.Action onChange;
	public float value
	{
		get { return current; }
		set { if (current == value) return; current = Mathf.Clamp01(value); if (onChange != null) onChange(); }
	}
	public void Set(float v) { value = v; }
}

// NGUI's click: the host's "click" sends OnClick to the object, and the listener calls its delegate.
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	public void OnClick() { if (onClick != null) onClick(gameObject); }
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float factor;
	int direction = 1;

	// Playing forward from the start by default; Play(false) runs it backwards.
	public void Play() { Play(true); }
	public void Play(bool forward) { direction = forward ? 1 : -1; enabled = true; }
	public void ResetToBeginning() { factor = direction > 0 ? 0f : 1f; Sample(factor); }

	protected virtual void Start() { Sample(factor); }
	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		factor += direction * (duration > 0 ? delta / duration : 1f);
		bool done = factor >= 1f || factor <= 0f;
		factor = Mathf.Clamp01(factor);
		Sample(factor);
		if (!done) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, gameObject, SendMessageOptions.DontRequireReceiver);
	}
	protected abstract void Sample(float t);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float t) { transform.localScale = from + (to - from) * t; }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float t) { transform.localEulerAngles = from + (to - from) * t; }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void Sample(float t)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = from + (to - from) * t;
	}
	public float value { get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.alpha : to; } }

	// Fades the object from its current alpha to the given one over the duration.
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tw = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
		tw.from = tw.value;
		tw.to = alpha;
		tw.duration = duration;
		tw.ResetToBeginning();
		tw.Play(true);
		return tw;
	}
}

public class iTween : MonoBehaviour
{
	Vector3 amount, origin;
	float left;

	// Shakes the object around its position by up to amount, for the given seconds, then puts it back.
	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		iTween t = target.AddComponent<iTween>();
		t.amount = amount;
		t.origin = target.transform.localPosition;
		t.left = time;
	}
	void Update()
	{
		left -= Time.deltaTime;
		if (left <= 0f) { transform.localPosition = origin; Destroy(this); return; }
		transform.localPosition = origin + new Vector3(amount.x * Random.Range(-1f, 1f), amount.y * Random.Range(-1f, 1f), amount.z * Random.Range(-1f, 1f));
	}
}
