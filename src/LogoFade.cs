/*
 * Waits four seconds, fades this object's alpha to zero over 1.25 s, then loads Scene_MainMenu.
 */
using UnityEngine;
using System.Collections;

public class LogoFade : MonoBehaviour {
	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(4.0f);
		TweenAlpha.Begin(gameObject,1.25f,0);		
		
		yield return new WaitForSeconds(1.45f);
		Application.LoadLevel("Scene_MainMenu");
	}
	
}
