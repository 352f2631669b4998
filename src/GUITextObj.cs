using UnityEngine;
using System;

// One GM2 text on the screen (a child of "GUI"): its text, place, anchor and font size; shown while enabled.
[Serializable]
public class GUITextObj : MonoBehaviour
{
	public string text = "";
	// Pixels from the top-left of the screen; anchor says which point of the text sits there.
	public Vector2 pos;
	public TextAnchor anchor;
	public int fontSize;
}
