/*
 * A rare or golden box offer opened by ItemDropTrigger, which sets PanelBG's texture and isRare.
 * GetButtonDown plays the unlock sound and sends the matching RareBox or GoldenBox product ID to
 * UI Root.
 */
using UnityEngine;

public class RareBoxPanel : MonoBehaviour {
	public GameObject Window;
	public UITexture PanelBG;
	public Texture GoldTexure;
	public Texture RareTexture;

	public static RareBoxPanel Instance;
	public bool isRare;

	void Awake(){
		Instance=this;
	}
	public void OKButtonDown(){
		// Restores normal game speed in any scene, whereas CloseWindow does so only in
		// Scene_Stage.
		Time.timeScale=1;
		Window.SetActive(false);
	}
	public void GetButtonDown(){
		if(isRare)
		{
			MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(LobbyMenuManager.Instance.unlockSound);
			UnityEngine.GameObject.Find("UI Root").SendMessage("OnCMBDirectPayToGo","RareBox");
		}else{
			MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(LobbyMenuManager.Instance.unlockSound);
			UnityEngine.GameObject.Find("UI Root").SendMessage("OnCMBDirectPayToGo","GoldenBox");
		}
	}
	public void CloseWindow(){
		MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(MainLobbyUIController.Instance.ClickSound);
		Window.SetActive(false);
		if(Application.loadedLevelName =="Scene_Stage")
		{
			Time.timeScale=1;
		}
	}
}
