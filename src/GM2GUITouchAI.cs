using UnityEngine;
using System;
using System.Collections.Generic;

// A GM2 sprite: an atlas frame (or a whole texture) placed on the screen, with its visibility, colour, scale and
// a scale animation that its GUIManager plays each frame.
[Serializable]
public class GM2GUITouchAI
{
	public string name;
	public bool visible;
	// False holds the scale animation where it is.
	public bool enabled = true;
	// Centre, GM2 pixels from the top-left of the screen.
	public Vector2 pos;
	// Frame size in pixels; scale multiplies it (SetSize).
	public Vector2 size;
	public Vector2 scale = Vector2.one;
	public Color color = Color.white;
	private List<GUIScaleSimple> list_scale = new List<GUIScaleSimple>();
	private bool loop;

	public GM2GUITouchAI(string name, Vector2 pos, Vector2 size)
	{
		this.name = name;
		this.pos = pos;
		this.size = size;
	}

	public void SetVisible(bool visible) { this.visible = visible; }
	public void SetColor(Color color) { this.color = color; }
	public void SetSize(float x, float y) { scale = new Vector2(x, y); }
	public Vector2 GetPos() { return pos; }
	public void SetPos(float x, float y) { pos = new Vector2(x, y); }

	// Drops the animation's steps; loop: after the last step it starts again from the first.
	public void Reset_ScaleAnimation(bool loop)
	{
		list_scale.Clear();
		this.loop = loop;
		scale = Vector2.one;
	}

	public void Add_ScaleAnimation(GUIScaleSimple step)
	{
		list_scale.Add(step);
	}

	// Plays the enabled step for dt seconds; a finished step hands on to the next one.
	public void Play_ScaleAnimation(float dt)
	{
		if (!enabled) return;
		int i = list_scale.FindIndex(s => s.enabled);
		if (i < 0) return;
		GUIScaleSimple step = list_scale[i];
		step.time += dt;
		scale = step.Get_Scale();
		if (step.time < step.duration) return;
		step.Set_Enabled(false);
		if (i + 1 < list_scale.Count) list_scale[i + 1].Set_Enabled(true);
		else if (loop) list_scale[0].Set_Enabled(true);
	}
}
