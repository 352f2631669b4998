using UnityEngine;
using System;
using System.Collections.Generic;

// One sprite list, drawn with one material on its layer: the object "GUIMgr#<name>" under "GUI".
[Serializable]
public class GUIManager : MonoBehaviour
{
	// Drawing order, back to front.
	public enum Layers
	{
		bg_back,
		bg,
		menu,
		character_shadow,
	}

	public Layers layer;
	public Material material;
	public List<GM2GUITouchAI> list_sprite = new List<GM2GUITouchAI>();

	public void Update()
	{
		for (int i = 0; i < list_sprite.Count; i++) list_sprite[i].Play_ScaleAnimation(Time.deltaTime);
	}
}
