/*
 * Runs the main lobby menu and serves as a shared hub through the static Instance, which other
 * managers use for the click sound, the lobby window and the touch lock. ClosePopUp is the lock:
 * Open ignores every button while it is false, and LockMainLobbyTouch and UnLockMainLobbyTouch
 * toggle it. Open dispatches on the clicked object's name, either switching panels here or sending
 * messages to other components on the same GameObject. The audio sources are replaced 0.2 s after
 * Start by the objects named MainSound and MainMusic. Volumes travel as a "music|sound" string
 * between loadVolToGo and saveVolumeInfo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainLobbyUIController : MonoBehaviour 
{
	public GameObject _TopPanel;
	public GameObject window;
	public GameObject[] WindowChilds;
	public GameObject[] InfoPanel;
	public GameObject OptionPanel;
	
	public GameObject MusicVol;
	public GameObject SoundVol;
	
	public GameObject CloseBtn;
	public GameObject BackBtn;
	
	public GameObject CloseHelp;
	
	public UILabel VersionLabel;
	
	/// <summary>
	/// True means lobby buttons respond; Start sets it true only in the main menu scene.
	/// </summary>
	public bool ClosePopUp;
	public static MainLobbyUIController Instance;
	
	string TargetName;
	
	public AudioSource mainLobbySoundSource;
	public AudioSource mainLobbyMusicSource;
	public AudioClip ClickSound;
	
	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		// Sound calls made in the first 0.2 s still use the inspector-assigned sources, because
		// getAudioSource replaces them only after its delay.
		StartCoroutine("getAudioSource");
		print(Application.loadedLevelName);
		
		if(Application.loadedLevelName == "Scene_MainMenu")
		{
		
			ClosePopUp = true;
			
			window.SetActive(true);
			_TopPanel.SetActive(true);
			foreach(GameObject obj in WindowChilds)
			{
				
				// Every child except the one named "Gift" is switched on; Gift stays as set in the
				// scene.
				if(obj.name != "Gift")
					obj.SetActive(true);
			}
		}else{
			ClosePopUp = false;
		}	
		
		TargetName = null;
	}
	
	public void Open(GameObject target)
	{
		print(target.name);
		
		// While locked, clicks are dropped entirely, including the click sound.
		if(ClosePopUp)
		{
			mainLobbySoundSource.PlayOneShot(ClickSound);
			switch(target.name)
			{
			// Info, Help and Setting hide the lobby window but leave it unlocked; Sing, Spin, Shop
			// and Start also lock it.
			case "Info":
				// HideWindow hides the lobby window; Close and UnLockMainLobbyTouch show it again.
				HideWindow();
				InfoPanel[0].SetActive(true);
				InfoPanel[1].SetActive(true);
				InfoPanel[2].SetActive(false);
				getNowVersion();
				BackBtn.SetActive(true);	
				break;
		
			case "Help":
				HideWindow();
				CloseHelp.SetActive(true);
				break;
				
			case "Setting":
				HideWindow();
				BackBtn.SetActive(true);
				OptionPanel.SetActive(true);
				break;
				
			case "Sing":
				HideWindow();
				LockMainLobbyTouch();
				SignManager.Instance.Window.SetActive(true);
				break;
				
			case "Spin":
				print("dd");
				HideWindow();
				LockMainLobbyTouch();
				LuckySpinManager.Instance.Window.SetActive(true);
				LuckySpinManager.Instance.Refresh();
				break;
				
			case "Shop":
				HideWindow();
				LockMainLobbyTouch();
				
				// Handled by whichever component on this GameObject defines IapToGO; that
				// component is then responsible for unlocking the lobby.
				SendMessage("IapToGO");
				break;
				
			case "Start":
				HideWindow();	
				LockMainLobbyTouch();
			
				SendMessage("StartToGo");
				break;
				
			case "Exit":
				// Exit neither hides the window nor locks touch.
				SendMessage("ExitToGo");
				break;
				
			case "Gift":
				GiftPackMag.Instance.OpenPackWindows();
				break;
				
			case "moregame":
				MMEgamePlugin.moregame();
				break;
			}
		
		
			
		}
		
	}
	
	public void UnLockMainLobbyTouch()
	{
		Debug.Log ("Unlock the MainLobby Touch!");
		
		// Unlocking also shows the lobby window again if it was hidden.
		ClosePopUp = true;
		
		if(!window.activeInHierarchy)
		{
			window.SetActive(true);
		}
	}
	
	public void LockMainLobbyTouch()
	{
		Debug.Log ("Lock the MainLobby Touch!");
		
		ClosePopUp = false;
	}
	
	public void SwitchInfoPanel()
	{
		// Toggles between InfoPanel[1] and InfoPanel[2], using [2]'s hierarchy state to decide.
		if(!InfoPanel[2].activeInHierarchy)
		{
			InfoPanel[1].SetActive(false);
			InfoPanel[2].SetActive(true);				
		}else{
			
			InfoPanel[1].SetActive(true);
			InfoPanel[2].SetActive(false);			
		}
	}
	
	public void loadVolToGo(string value)
	{
		
		 // Expects "music|sound"; e.g. "0.5|0.8" sets the music slider to 0.5 and the sound slider
		 // to 0.8. A string without '|' makes split[1] throw, and non-numeric text makes
		 // float.Parse throw.
		 string[] split = value.Split('|');//0=music  1=Sound
		
		MusicVol.GetComponent<UISlider>().value = float.Parse(split[0]);
		SoundVol.GetComponent<UISlider>().value = float.Parse(split[1]);
		
	}
	
	public void settingMusic(GameObject g)
	{
		mainLobbyMusicSource.volume = g.GetComponent<UISlider>().value;
	}
	
	public void settingSound(GameObject g)
	{
		mainLobbySoundSource.volume = g.GetComponent<UISlider>().value;
	}
	
	public void saveVolumeInfo()
	{
		// Builds the same "music|sound" string that loadVolToGo parses.
		SendMessage("OnSaveOptionToGo", (mainLobbyMusicSource.volume+ "|" + mainLobbySoundSource.volume));
	}
	
	public void getNowVersion()
	{
		VersionLabel.text = "Ver. " + PlayerPrefs.GetString("NowGmaeVersion");
	}

	void HideWindow()
	{
		window.SetActive(false);
	}

	IEnumerator getAudioSource()
	{
		yield return new WaitForSeconds(0.2f);
		
		// GameObject.Find returns null when no object has that name, which makes the GetComponent
		// call throw.
		mainLobbySoundSource = GameObject.Find("MainSound").GetComponent<AudioSource>();
		mainLobbyMusicSource = GameObject.Find("MainMusic").GetComponent<AudioSource>();
	}
	

	public void Close()
	{
		mainLobbySoundSource.PlayOneShot(ClickSound);
		
		UnLockMainLobbyTouch();
		window.SetActive(true);
		BackBtn.SetActive(false);
		CloseBtn.SetActive(false);
		CloseHelp.SetActive(false);
		
		InfoPanel[0].SetActive(false);
		
		// Checked before OptionPanel is hidden below, so volumes are saved only when the settings
		// panel was the one being closed.
		if(OptionPanel.activeInHierarchy)
		{
			saveVolumeInfo();
		}
		
		OptionPanel.SetActive(false);
		
	}
}
