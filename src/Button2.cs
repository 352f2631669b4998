/*
 * Caches the sibling GUIQuadObj in Awake, starts its frame playback once in Start, and logs its
 * own name on touch down.
 */
using UnityEngine;

public class Button2 : MonoBehaviour {
	
	private GUIQuadObj	thisObj;
	private float pTimer;

	void Awake() { 
		thisObj = (GUIQuadObj)gameObject.GetComponent(typeof(GUIQuadObj));
	}
	void Start () {
		thisObj.StartFPS(1,13,10,GUIQuadObj.FrameMode.once);
	}
	
	void onGUIDown (Touch pTouch) {
		Debug.Log(gameObject.name + " Down");
	}
}
