/*
 * Logs this object's name when a touch goes down or up on it; Awake and Start do nothing.
 */
using UnityEngine;

public class Button4 : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	}
	void Start () {
	}
	
	void onGUIDown (Touch pTouch) {
		Debug.Log(gameObject.name + " Down");
	}
	void onGUIUp (Touch pTouch) {
		Debug.Log(gameObject.name + " Up");
	}
}
