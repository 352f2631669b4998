using UnityEngine;
using System;

// One step of a sprite's scale animation: from one scale to another in a time. The enabled step is the one playing.
[Serializable]
public class GUIScaleSimple
{
	public float duration;
	public float time;
	public Vector2 from;
	public Vector2 to;
	// The step's curve: 0 even, 1 slowing down to its end.
	public int key;
	public bool enabled;

	public void Init(float duration, Vector2 from, Vector2 to)
	{
		this.duration = duration;
		this.from = from;
		this.to = to;
	}

	public void Set_Key(int key)
	{
		this.key = key;
	}

	public void Set_Enabled(bool enabled)
	{
		this.enabled = enabled;
		time = 0f;
	}

	public Vector2 Get_Scale()
	{
		float t = duration > 0f ? Mathf.Clamp01(time / duration) : 1f;
		if (key == 1) t = 1f - (1f - t) * (1f - t);
		return from + (to - from) * t;
	}
}
