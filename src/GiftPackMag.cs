/*
 * Drives the lobby gift-pack windows: a big-pack window with several buy buttons and a separate
 * beginner-pack window. Purchase state lives only in PlayerPrefs keys named "isBuy" + button name
 * + "Pack", and checkUI rebuilds the button and window visibility from those keys whenever it
 * runs. BuyToGo plays the lobby click sound, forwards the pack name to other components on this
 * GameObject through SendMessage, then re-runs checkUI. Closed and OpenPackWindows work with
 * MainLobbyUIController's touch lock, so the lobby ignores input while a pack window is open.
 */
using UnityEngine;

public class GiftPackMag : MonoBehaviour
{	
 	/// <summary>
 	/// Assigned in Awake; MainLobbyUIController.Open reaches OpenPackWindows through this
 	/// reference, so that path needs this component to have been awakened first.
 	/// </summary>
 	public static GiftPackMag Instance;//Refresh Ref Code

	public GameObject WindowBigPack;
	public GameObject WindowBeginner;
	public GameObject FirestUIPanel;
	
	public GameObject[] PackBuyBtns;
	/// <summary>
	/// Recomputed from zero on every checkUI call; counts bought packs other than "Beginner".
	/// </summary>
	int countBoughtPack;

	void Awake()
	{
		Instance = this;//Refresh Ref Code
	}
	
	// Packs bought in an earlier session are greyed from the start.
	void Start()
	{
		checkUI();
	}
	
	public void BuyToGo(GameObject g)
	{
		// Dispatch is by the clicked object's name; the four pack names share the same steps,
		// "Beginner" sends a different message and hides its own button, and any other name does
		// nothing.
		switch (g.name) {
		case "Item":
			MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(MainLobbyUIController.Instance.ClickSound);
			
			// SendMessage runs synchronously on every component of this GameObject, so the checkUI
			// call that follows sees the purchase only if a receiver has already written the
			// PlayerPrefs key during this call.
			SendMessage ("OnGiftPackToGo", g.name);
			checkUI();
			break;
		case "Summon":
			
			MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(MainLobbyUIController.Instance.ClickSound);
			
			SendMessage ("OnGiftPackToGo", g.name);
			checkUI();
			break;
		case "Kevin":
			
			MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(MainLobbyUIController.Instance.ClickSound);
			
			SendMessage ("OnGiftPackToGo", g.name);
			checkUI();
			break;
		case "Bob":
			
			MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(MainLobbyUIController.Instance.ClickSound);
			
			SendMessage ("OnGiftPackToGo", g.name);
			checkUI();
			break;
			
		case "Beginner":
			
			MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(MainLobbyUIController.Instance.ClickSound);
			
			SendMessage ("OnBuyBeginnerToGo");
			g.SetActive(false);
			break;
		}
	}
	
	public void Closed(GameObject g)
	{
		
		Debug.Log (" Gift Pack NGUI Panel Close ");

		MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(MainLobbyUIController.Instance.ClickSound);
		
		g.SetActive(false);
		
		// The lobby unlocks only when both pack windows are closed, so closing one while the other
		// is still open keeps the lobby locked.
		if(!WindowBigPack.activeInHierarchy && !WindowBeginner.activeInHierarchy)
		{
			MainLobbyUIController.Instance.UnLockMainLobbyTouch();
		}
		
		// Restores the lobby window if something hid it, for example Open's HideWindow.
		if(! MainLobbyUIController.Instance.window.activeInHierarchy)
		{
			MainLobbyUIController.Instance.window.SetActive(true);
		}
	}
	
	public void OpenPackWindows()
	{
		// Runs only in the main menu scene; the beginner window opens unless its purchase flag is
		// 1.
		if (Application.loadedLevelName == "Scene_MainMenu") {
			
			if(PlayerPrefs.GetInt("isBuyBeginnerPack") != 1)
			{
				WindowBeginner.SetActive(true);
			}
			
			// Locks lobby touch only if the window really ended up active in the hierarchy, not
			// merely if SetActive was called.
			if(WindowBeginner.activeInHierarchy)
			{
				MainLobbyUIController.Instance.LockMainLobbyTouch();
			}
			
		}
	}
	
	public void checkUI()
	{
		countBoughtPack = 0;

		foreach(GameObject packBuy in PackBuyBtns)
		{
			// Every button is reactivated first; bought ones stay visible but get their UIButton
			// disabled and their sprite tinted grey.
			packBuy.SetActive(true);
			
			if(PlayerPrefs.GetInt("isBuy" + packBuy.name + "Pack") == 1)
			{
				
				Debug.Log ("Had Bought " + packBuy.name + " Pack !");
				
				packBuy.GetComponent<UIButton>().enabled = false;
				
				packBuy.GetComponent<UISprite>().color = Color.grey;
				
				// Beginner is left out of the count so it can be compared with Length - 1; e.g.
				// five buttons with all four others bought gives 4 == 4 and hides the big-pack
				// window.
				if(packBuy.name != "Beginner")
				{
					countBoughtPack ++;
				}			
			}
			
		}		
		
		Debug.Log ("count index = " + countBoughtPack);
		Debug.Log ("packs Lenght = " + PackBuyBtns.Length);
		
		if(countBoughtPack == PackBuyBtns.Length -1)
		{
			WindowBigPack.SetActive(false);
		}else{
			WindowBigPack.SetActive(true);
		}
		

		if(PlayerPrefs.GetInt("isBuyBeginnerPack") == 1)
		{
			
			WindowBeginner.SetActive(false);
		}
		
		// When the beginner pack and all other packs are bought, WindowChilds[4] is hidden and
		// lobby touch is released.
		if( PlayerPrefs.GetInt("isBuyBeginnerPack") == 1 && countBoughtPack == PackBuyBtns.Length - 1)
		{

			MainLobbyUIController.Instance.WindowChilds[4].SetActive(false);
			MainLobbyUIController.Instance.UnLockMainLobbyTouch();
		}
	}
	
	/// <summary>
	/// Hides the beginner window without touching the lobby lock, unlike Closed.
	/// </summary>
	public void closeBinngerWindow()
	{
		WindowBeginner.SetActive(false);
	}
}
