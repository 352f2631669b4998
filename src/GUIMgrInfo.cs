using System;
using System.Collections.Generic;

// A sprite list made by ImageLoad: its sprites and the GUIManager that holds them.
[Serializable]
public class GUIMgrInfo
{
	public List<GM2GUITouchAI> list_sprite;
	public GUIManager guimgr;
}
