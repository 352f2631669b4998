using UnityEngine;
using System;
using System.Collections.Generic;
using Array = UnityScript.Lang.Array;

// The GM2 image loader on the object "GUI": textures, materials and the sprite lists (each a GUIManager on a child
// "GUIMgr#<name>"), with the atlas files of the device (TexFile/<atlas>: sprite places, Plist/<atlas>: frames).
[Serializable]
public class ImageLoad : MonoBehaviour
{
	public static ImageLoad self;
	public GameObject GUIObj;
	private Dictionary<string, GUIMgrInfo> list_mgr = new Dictionary<string, GUIMgrInfo>();

	public void Awake()
	{
		self = this;
		GUIObj = gameObject;
	}

	public Material Create_Material()
	{
		return new Material(Shader.Find("Unlit/Transparent"));
	}

	public Texture Get_Texture(string path, string name)
	{
		return (Texture)Resources.Load(path + name, typeof(Texture2D));
	}

	// The sprite list of that name, or null until it is made.
	public GUIMgrInfo Get_Mgrinfo(string name)
	{
		GUIMgrInfo info;
		list_mgr.TryGetValue(name, out info);
		return info;
	}

	// One sprite of the whole texture: rect_pos holds its centre and size (GM2 pixels).
	public GUIMgrInfo Create_SpriteList(string name, GUIManager.Layers layer, Rect rect_pos, bool visible, Material mat)
	{
		GUIMgrInfo info = New_List(name, layer, mat);
		GM2GUITouchAI sprite = new GM2GUITouchAI(name, new Vector2(rect_pos.x, rect_pos.y), new Vector2(rect_pos.width, rect_pos.height));
		sprite.SetVisible(visible);
		info.list_sprite.Add(sprite);
		return info;
	}

	// One sprite per atlas frame (Read_plist), each at its place (Read_tex); hidden until a screen shows it.
	public GUIMgrInfo Create_SpriteList(string name, Array info_tex, Array info_plist, GUIManager.Layers layer, Material mat)
	{
		GUIMgrInfo info = New_List(name, layer, mat);
		for (int i = 0; i < info_plist.length; i++)
		{
			KeyValuePair<string, Rect> frame = (KeyValuePair<string, Rect>)info_plist[i];
			info.list_sprite.Add(new GM2GUITouchAI(frame.Key, (Vector2)info_tex[i], new Vector2(frame.Value.width, frame.Value.height)));
		}
		return info;
	}

	GUIMgrInfo New_List(string name, GUIManager.Layers layer, Material mat)
	{
		GameObject mgrObject = new GameObject("GUIMgr#" + name);
		mgrObject.transform.parent = GUIObj.transform;
		GUIMgrInfo info = new GUIMgrInfo();
		info.guimgr = (GUIManager)mgrObject.AddComponent(typeof(GUIManager));
		info.guimgr.layer = layer;
		info.guimgr.material = mat;
		info.list_sprite = info.guimgr.list_sprite;
		list_mgr[name] = info;
		return info;
	}

	// Frees the textures that no material holds any more.
	public void UnLoadRes()
	{
		Resources.UnloadUnusedAssets();
	}

	// The sprites' places on the screen: "x y" (centre, GM2 pixels) a line.
	public void Read_tex(string name, Array info)
	{
		foreach (string[] v in ReadFile.ReadLines(MyDevice.DevicePath + "TexFile/" + name))
			info.Add(new Vector2(ReadFile.Num(v[0]), ReadFile.Num(v[1])));
	}

	// The atlas frames: "name x y width height" (pixels in the atlas texture) a line.
	public void Read_plist(string name, Array info)
	{
		foreach (string[] v in ReadFile.ReadLines(MyDevice.DevicePath + "Plist/" + name))
			info.Add(new KeyValuePair<string, Rect>(v[0], new Rect(ReadFile.Num(v[1]), ReadFile.Num(v[2]), ReadFile.Num(v[3]), ReadFile.Num(v[4]))));
	}
}
