using UnityEngine;

/// <summary>
/// A placeholder component. Start and Update do nothing.
/// </summary>
public class coinNumJF : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
