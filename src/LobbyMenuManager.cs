/*
 * Drives the lobby windows for the fantasy coin balance and for hero awakening. ShowAwakenButton
 * reads the selected hero ID and sets the chip type, the required ChipCount and the window
 * background. PurchaseButtonDown later uses those values to spend chips and raise the hero's
 * awaken counter in PlayerPrefs, or opens a chip purchase window when the balance is short. Lobby
 * UI toggling, role selection and purchases go through SendMessage to the same GameObject, whose
 * other components must define SetManagerLobbyUI, SelectRole and OnCMBDirectPayToGo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LobbyMenuManager : MonoBehaviour {
	public UILabel FantasyCoinsLabel;
	public UILabel StageFantasyCoinsLabel;
	public GameObject Window;
	public GameObject AwakenButton;
	public GameObject AwakeWindow;
	public GameObject HeroChipPurchaseWindow;
	public GameObject SuperHeroChipPurchaseWindow;
	public GameObject StageFantasyWindow;
	public UITexture AwakenWindowBGTexture;
	public List<Texture> AwakenChipTextures;
	public bool isHeroChip=true;
	public int ChipCount;
	public AudioClip unlockSound;
	/// <summary>
	/// Set in Awake; RareBoxPanel reads unlockSound through it.
	/// </summary>
	public static LobbyMenuManager Instance;
	void Awake(){
		Instance = this;
	}
	public void SetFantasyCoins(){
		Window.SetActive(true);
		FantasyCoinsLabel.text=PlayerPrefs.GetInt("FantasyCoins").ToString();
	
	}
	public void SetStageFantasyCoins(){
		StageFantasyWindow.SetActive(true);
		StageFantasyCoinsLabel.text=PlayerPrefs.GetInt("FantasyCoins").ToString();
	}
	public void CloseStageFantasyCoins(){
		MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(MainLobbyUIController.Instance.ClickSound);
		StageFantasyWindow.SetActive(false);
	}

	/// <summary>
	/// Hero IDs not listed keep isHeroChip, ChipCount and the texture from the previous call. Every
	/// listed case sets isHeroChip to true, and AwakenChipTextures needs at least two entries.
	/// </summary>
	public void ShowAwakenButton(bool isOpen){
		AwakenButton.SetActive(isOpen);
		switch(PlayerPrefs.GetInt("SelectHeroID")){
			case 6040002:{isHeroChip=true;ChipCount=20;AwakenWindowBGTexture.mainTexture=AwakenChipTextures[0];};break;
			case 6030002:{isHeroChip=true;ChipCount=20;AwakenWindowBGTexture.mainTexture=AwakenChipTextures[0];};break;
			case 6040003:{isHeroChip=true;ChipCount=20;AwakenWindowBGTexture.mainTexture=AwakenChipTextures[0];};break;
			case 6040004:{isHeroChip=true;ChipCount=20;AwakenWindowBGTexture.mainTexture=AwakenChipTextures[0];};break;
			case 6040005:{isHeroChip=true;ChipCount=20;AwakenWindowBGTexture.mainTexture=AwakenChipTextures[0];};break;
			case 6030004:{isHeroChip=true;ChipCount=20;AwakenWindowBGTexture.mainTexture=AwakenChipTextures[0];};break;
			case 6030003:{isHeroChip=true;ChipCount=20;AwakenWindowBGTexture.mainTexture=AwakenChipTextures[0];};break;
			case 6040006:{isHeroChip=true;ChipCount=50;AwakenWindowBGTexture.mainTexture=AwakenChipTextures[1];};break;
			case 6030005:{isHeroChip=true;ChipCount=50;AwakenWindowBGTexture.mainTexture=AwakenChipTextures[1];};break;
			case 6040007:{isHeroChip=true;ChipCount=50;AwakenWindowBGTexture.mainTexture=AwakenChipTextures[1];};break;
			case 6030006:{isHeroChip=true;ChipCount=50;AwakenWindowBGTexture.mainTexture=AwakenChipTextures[1];};break;
		}
	}
	public void ShowAwakenWindow(){
		AwakeWindow.SetActive(true);
		// Hides the lobby UI while the awaken window is open; closing the window or a successful
		// purchase restores it.
		gameObject.SendMessage("SetManagerLobbyUI",false);
	}
	public void CloseAwakenWindow(){
		MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(unlockSound);
		AwakeWindow.SetActive(false);
		HeroChipPurchaseWindow.SetActive(false);
		SuperHeroChipPurchaseWindow.SetActive(false);
		// Started by name, so renaming closeChipPanel stops the lobby UI from coming back.
		StartCoroutine("closeChipPanel");
	}
	public void PurchaseButtonDown(){
		if(isHeroChip){
			// Example: 25 HeroChip with ChipCount 20 leaves 5 and raises "awaken"+SelectHeroID by
			// one. A missing awaken key reads as 0, so the first awakening stores 1.
			if(PlayerPrefs.GetInt("HeroChip")>=ChipCount){
				MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(unlockSound);
				PlayerPrefs.SetInt("HeroChip",PlayerPrefs.GetInt("HeroChip")-ChipCount);
				string awakenKey="awaken"+PlayerPrefs.GetInt("SelectHeroID");
				PlayerPrefs.SetInt(awakenKey,PlayerPrefs.GetInt(awakenKey)+1);
				gameObject.SendMessage("SelectRole");
				HeroChipPurchaseWindow.SetActive(false);
				SuperHeroChipPurchaseWindow.SetActive(false);
				AwakeWindow.SetActive(false);
				gameObject.SendMessage("SetManagerLobbyUI",true);
			}else{
				AwakeWindow.SetActive(false);
				HeroChipPurchaseWindow.SetActive(true);
			}
		}else{
			// This branch runs only when isHeroChip is false, which none of the ShowAwakenButton
			// cases set.
			if(PlayerPrefs.GetInt("SuperHeroChip")>=ChipCount){
				MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(MainLobbyUIController.Instance.ClickSound);
				PlayerPrefs.SetInt("SuperHeroChip",PlayerPrefs.GetInt("SuperHeroChip")-ChipCount);
				string awakenKey="awaken"+PlayerPrefs.GetInt("SelectHeroID");
				PlayerPrefs.SetInt(awakenKey,PlayerPrefs.GetInt(awakenKey)+1);
				gameObject.SendMessage("SelectRole");
				HeroChipPurchaseWindow.SetActive(false);
				SuperHeroChipPurchaseWindow.SetActive(false);
				gameObject.SendMessage("SetManagerLobbyUI",true);
				AwakeWindow.SetActive(false);
			}else{
				AwakeWindow.SetActive(false);
				SuperHeroChipPurchaseWindow.SetActive(true);
			}
		}
	}
	public void GetHeroChop(){
		MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(LuckySpinManager.Instance.rewardSound);
		// Only the product ID string is sent; no chips are added here.
		gameObject.SendMessage("OnCMBDirectPayToGo","HeroChip25");
		HeroChipPurchaseWindow.SetActive(false);
	}
	public void GetSuperHeroChop(){
		MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(LuckySpinManager.Instance.rewardSound);
		gameObject.SendMessage("OnCMBDirectPayToGo","SuperHeroChip25");
		SuperHeroChipPurchaseWindow.SetActive(false);
	}
	IEnumerator closeChipPanel(){
		// Waits 0.15 s before restoring the lobby UI.
		yield return new WaitForSeconds(0.15f);
		gameObject.SendMessage("SetManagerLobbyUI",true);
	}
}
