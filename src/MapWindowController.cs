/*
 * Shows a map-unlock dialog whose background and coin price depend on the map id, and charges the
 * price from the FantasyCoins PlayerPrefs balance. When the balance is too small, the background
 * is swapped to the FantasyCoin120 texture, and that texture then serves as the mode flag: the
 * next Buy press sends the player to in-app purchase instead. Other components on the same
 * GameObject are told what happened through SendMessage, partly after short coroutine delays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapWindowController : MonoBehaviour {
	
	public GameObject MapWindow;
	
	public Texture FantasyCoin120;
	public UITexture BG;
	
	public List<Texture> BGs;
	
	public int price;
	
	public void unlockMapToGo(int id) //id is need to unlock map
	{		
		SendMessage("SetManagerLobbyUI",false);
		MapWindow.SetActive(true);
		
		// Each known id selects a BGs entry and a price; an unknown id only logs, so the window
		// opens with the background and price left from the previous call.
		switch(id)
		{
			case 102001:
				BG.mainTexture = BGs[0];
				
				price = 18;
			break;
		
			case 103001:
				BG.mainTexture = BGs[1];
				
				price = 36;
			break;
		
			case 105001:
				BG.mainTexture = BGs[2];
			
				price = 58;
			break;
		
			case 106001:
				BG.mainTexture = BGs[3];
			
				price = 68;
			break;
			
		default:
			Debug.Log("Unknow MapWindow id");
			break;	
		}
		
	}
	
	public void Close()
	{
		MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(MainLobbyUIController.Instance.ClickSound);
		
		MapWindow.SetActive(false);
		
		MapWindow.transform.FindChild("GetButton").localPosition = new Vector3(0,-92,0);
		
		StartCoroutine("setSelectMapActive");
		
	}
	
	public void afterPayClose()
	{
		MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(LobbyMenuManager.Instance.unlockSound);
		
		MapWindow.SetActive(false);
		
		StartCoroutine("setSelectMapActive");
	}
	
	
	public void Buy()
	{
		// The current background texture is the mode: any map background means pay with coins,
		// FantasyCoin120 means redirect to purchase.
		if(BG.mainTexture != FantasyCoin120)
		{
			if(PlayerPrefs.GetInt("FantasyCoins") >= price)
			{
				
				PlayerPrefs.SetInt("UnlockTargetPrice", price);
				
				// The price is stored first and read back for the subtraction; e.g. a balance of
				// 50 and price 36 leaves 14.
				PlayerPrefs.SetInt("FantasyCoins", PlayerPrefs.GetInt("FantasyCoins") - PlayerPrefs.GetInt("UnlockTargetPrice"));
				
				LobbyMenuManager.Instance.SetFantasyCoins();
				
				// unlockToGo sends callLobby after 0.15 s, and afterPayClose schedules
				// SetCloseMapManagerLobbyUI after 0.2 s, so callLobby is sent first.
				StartCoroutine("unlockToGo");
				
				afterPayClose();
				
			}else{
				BG.mainTexture = FantasyCoin120;
				
				// The GetButton child is moved to -98 for the purchase screen; Close and the
				// redirect branch put it back to -92.
				MapWindow.transform.FindChild("GetButton").localPosition = new Vector3(0,-98,0);
			}
		}else{
			
			MapWindow.SetActive(false);
			
			MapWindow.transform.FindChild("GetButton").localPosition = new Vector3(0,-92,0);
			
			// Passes the string "4" to callLobbyIapToBuy, the same message ShopItemManager.Buy
			// sends with an item Id.
			SendMessage("callLobbyIapToBuy","4");
			SendMessage("SetCloseMapManagerLobbyUI");
			
		}
	}
	
	IEnumerator setSelectMapActive()
	{
		yield return new WaitForSeconds(0.2f);
		
		SendMessage("SetCloseMapManagerLobbyUI");
	}
	
	IEnumerator unlockToGo()
	{
		yield return new WaitForSeconds(0.15f);
		
		SendMessage("callLobby");
		
	}
}
