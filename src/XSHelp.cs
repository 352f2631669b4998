/*
 * On start, reads wll_xs. The value 0 shows the first panel and sets 1, and 2 does nothing. Any
 * other value opens the beginner gift window and sets 2, unless that pack was bought.
 */
using UnityEngine;

public class XSHelp : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
        int _xs = PlayerPrefs.GetInt("wll_xs",0);

        if (_xs == 0)
        {
            PlayerPrefs.SetInt("wll_xs",1);

            UIManager.Instance.FirstPanel.SetActive(true);
        }
        else if (_xs == 2)
        { 
        
        }
        else
        {
            int isBuytc = PlayerPrefs.GetInt("isBuyBeginnerPack", 0);

            if (isBuytc != 1)
            {
                PlayerPrefs.SetInt("wll_xs", 2);
                GiftPackMag.Instance.WindowBeginner.SetActive(true);
            }
        }
	}
}
