/*
 * A box offer window: GetButtonDown sends the RareBox or GoldenBox product ID to
 * OnCMBDirectPayToGo on UI Root, chosen by isRare. OKButtonDown and CloseWindow only hide the
 * window.
 */
using UnityEngine;

public class OutsideBoxPanel : MonoBehaviour {
	public GameObject Window;
	public UITexture PanelBG;
	public Texture GoldTexure;
	public Texture RareTexture;
	public static OutsideBoxPanel Instance;
	public bool isRare;
	void Awake(){
		Instance=this;
	}

	public void OKButtonDown(){
		Window.SetActive(false);
		
	}
	public void GetButtonDown(){
		if(isRare)
		{
			UnityEngine.GameObject.Find("UI Root").SendMessage("OnCMBDirectPayToGo","RareBox");
		}else{
			UnityEngine.GameObject.Find("UI Root").SendMessage("OnCMBDirectPayToGo","GoldenBox");
		}
	}
	public void CloseWindow(){
		Window.SetActive(false);
	}
}
