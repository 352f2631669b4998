using UnityEngine;
using System;
using System.Collections.Generic;

// The GM2 texts, by index: each a GUITextObj on its own child of the given parent.
[Serializable]
public class ManagerText : MonoBehaviour
{
	public static ManagerText self;
	public List<GUITextObj> list_text = new List<GUITextObj>();

	public void Awake()
	{
		self = this;
	}

	// A hidden, empty text at index, in that font size.
	public GUITextObj CreateTextObj(GameObject parent, int fontSize, int index)
	{
		GameObject obj = new GameObject("Text#" + index);
		obj.transform.parent = parent.transform;
		GUITextObj textObj = (GUITextObj)obj.AddComponent(typeof(GUITextObj));
		textObj.fontSize = fontSize;
		textObj.enabled = false;
		while (list_text.Count <= index) list_text.Add(null);
		list_text[index] = textObj;
		return textObj;
	}

	public GUITextObj GetTextObj(int index)
	{
		return list_text[index];
	}

	// Sets the text and shows it.
	public void SetText(int index, string text)
	{
		list_text[index].text = text;
		list_text[index].enabled = true;
	}

	public void SetEnable(int index, bool enabled)
	{
		list_text[index].enabled = enabled;
	}
}
