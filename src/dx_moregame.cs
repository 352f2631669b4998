/*
 * Hides its game object on start unless MMEgamePlugin.getSIMType returns 2.
 */
using UnityEngine;

public class dx_moregame : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        if (MMEgamePlugin.getSIMType() != 2)
        {
            this.gameObject.SetActive(false);
        }
    }
}
