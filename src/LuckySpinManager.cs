/*
 * Runs a lucky wheel. Refresh tops up the daily free spin count and updates the balance labels and
 * buttons. GoFreeSpin or GoFantasySpin pays for a spin, and GoSpinGo rolls a reward index weighted
 * by real-money spending and starts the rotation tween toward that index's angle. ShowRewardResult
 * shows the reward picture, and GetReward grants it and refreshes. Balances and spin state live in
 * PlayerPrefs, and RewardIndex carries the pick from the roll to the grant.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Daily lucky wheel. canSpin blocks a new spin and closing the window from the moment a spin
/// starts until GetReward or the coin prompt's buttons clear it.
/// </summary>
public class LuckySpinManager : MonoBehaviour {
	public static LuckySpinManager Instance;
	public TweenRotation SpinRotation;
	/// <summary>
	/// Wheel angle per reward index. It, RewardResultTextures and the switch in GetReward are all
	/// indexed 0 to 6.
	/// </summary>
	public List<int> SpinRotationList;
	public List<int> OpenChance;
	public UILabel PlayConutLabel;
	public int PlayerSpinCount;
	public GameObject FreePlayButton;
	public GameObject FantasyPlayButton;

	public GameObject RewardResultWindow;
	public List<Texture> RewardResultTextures;
	public UITexture RewardResultBG;
	public int RewardIndex;

	public UILabel MoneyLabl;
	public UILabel FantasyChipLabel;
	public UILabel HeroChipLabel;
	public UILabel SuperHeroChipLabel;

	public GameObject Window;
	public GameObject SpinCounter;

	public AudioClip SpinSound;
	public AudioClip rewardSound;
	public AudioClip onrewardSound;
	public AudioClip freeHitSound;

	public GameObject payFantasyCoinWindow;
	public GameObject FreeGoHitWindow;

	private bool canSpin=true;
	void Awake(){
		Instance = this;
	}
	void Start () {
		Refresh();
	}
	public void Refresh(){
		UnityEngine.GameObject.Find("UI Root").SendMessage("GetGold");
		MoneyLabl.text=UIManager.Instance.Gold.ToString();
		FantasyChipLabel.text=PlayerPrefs.GetInt("FantasyCoins").ToString();
		HeroChipLabel.text=PlayerPrefs.GetInt("HeroChip").ToString();
		SuperHeroChipLabel.text=PlayerPrefs.GetInt("SuperHeroChip").ToString();
		// Daily reset: a stored spin day earlier than today raises PlaySpinCount to 2, and a
		// larger count is never lowered. Example: yesterday stored with 0 left gives 2 today,
		// while today stored with 0 left stays 0.
		if(PlayerPrefs.HasKey("GetLstPlayTime")){
			string lastSpinDay=PlayerPrefs.GetString("GetLstPlayTime");
			System.DateTime lastSpinDate=System.Convert.ToDateTime(lastSpinDay);
	        if(System.DateTime.Now>lastSpinDate)
	        {
	            if(System.DateTime.Now.Date>lastSpinDate.Date && PlayerPrefs.GetInt("PlaySpinCount")<2)
	            {
	                PlayerPrefs.SetInt("PlaySpinCount",2);
	            }
	        }
			
		}else{
			// No stored day means no spin has been recorded yet, so the count is topped up in the
			// same way.
			if(PlayerPrefs.GetInt("PlaySpinCount")<2)
			{
				PlayerPrefs.SetInt("PlaySpinCount",2);
			}
		}
		PlayerSpinCount=PlayerPrefs.GetInt("PlaySpinCount");
		// The free button shows only while free spins remain; otherwise the coin button replaces
		// it.
		if(PlayerSpinCount>0){
			FantasyPlayButton.SetActive(false);
			FreePlayButton.SetActive(true);
		}else{
			FantasyPlayButton.SetActive(true);
			FreePlayButton.SetActive(false);
		}
		PlayConutLabel.text="剩余"+PlayerSpinCount+"次免费抽奖机会";
		if(PlayerSpinCount>0){
			SpinCounter.SetActive(true);
			SpinCounter.transform.FindChild("LuckSpinCount").gameObject.SetActive(true);
			SpinCounter.transform.FindChild("LuckSpinCount").GetComponent<UILabel>().text=PlayerSpinCount.ToString();
		}else{
			SpinCounter.SetActive(false);
		}
	}
	void GoSpinGo(){
		// Stores today's date at midnight, so Refresh's date comparison restores spins from the
		// next calendar day. The string is written by ToString and parsed by Convert.ToDateTime,
		// both with the current culture.
		System.DateTime LastGetTimeToday=new System.DateTime(System.DateTime.Now.Year,System.DateTime.Now.Month,System.DateTime.Now.Day);
		print(LastGetTimeToday.ToString());
		PlayerPrefs.SetString("GetLstPlayTime",LastGetTimeToday.ToString());
		int runningTotal=0;
		int roll=Random.Range(1,101);
		int Spent=PlayerPrefs.GetInt("SpentRMB");
		if(Spent > 1000){
			Spent=1000;
		}
		// Spent*1/100 is integer division before the float conversion, so after the 1000 cap
		// SpentCount is 0 to 10. Example: Spent 350 gives 3.
		int SpentCount =ConvertToInt(Spent*1/100);
		// The weights always total 100, because the SpentCount, -2*SpentCount and SpentCount terms
		// cancel: 350 spent gives {3,30,10,34,3,10,10}. With nothing spent, indices 0 and 4 have
		// weight 0 and cannot come up.
		OpenChance=new List<int>(){SpentCount,30,10,20 + 2*(10-SpentCount),SpentCount,10,10};
		for(int j=0;j<OpenChance.Count;j++){
			int upperBound=runningTotal+OpenChance[j];
			if(upperBound>=roll && roll>runningTotal){
				print ("Got Type:"+j);
				RewardIndex=j;
				SpinGo(SpinRotationList[j]);
				break;
			}
			runningTotal+=OpenChance[j];
		}
	
	}
	public int ConvertToInt(float value)
	{
		return System.Convert.ToInt32(value);
	}
	void Update(){
		if(Input.GetKeyDown(KeyCode.G)){
			// Pressing G runs 100 rolls in one frame. Each roll overwrites RewardIndex and
			// restarts the tween, so the last roll decides the shown reward.
			for(int i=0;i<100;i++){
				GoSpinGo();
			}
		}
	}
	public void SpinGo(float ToReward)
	{

		MainLobbyUIController.Instance.mainLobbySoundSource.clip=SpinSound;
		MainLobbyUIController.Instance.mainLobbySoundSource.loop=true;
		MainLobbyUIController.Instance.mainLobbySoundSource.Play();
		// The tween starts 20 turns past the previous target and ends 20 turns below ToReward. The
		// final angle therefore matches ToReward modulo 360 after about 40 turns of travel.
		SpinRotation.from = new Vector3(0, 0, SpinRotation.to.z+360*20);
		SpinRotation.ResetToBeginning();
		SpinRotation.to= new Vector3(0,0 , ToReward-(360*20));
		SpinRotation.Play();
	}
	public void ShowRewardResult()
	{
		// Stops the looping spin clip that SpinGo started.
		MainLobbyUIController.Instance.mainLobbySoundSource.loop=false;
		MainLobbyUIController.Instance.mainLobbySoundSource.clip=null;
		MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(onrewardSound);
		RewardResultWindow.SetActive(true);
		RewardResultBG.mainTexture=RewardResultTextures[RewardIndex];
	}
	public void GetReward()
	{
		canSpin=true;
		MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(MainLobbyUIController.Instance.ClickSound);
		MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(rewardSound);
		RewardResultWindow.SetActive(false);
		switch(RewardIndex){
		case 0:
			PlayerPrefs.SetInt("SuperHeroChip",PlayerPrefs.GetInt("SuperHeroChip")+10);
			break;
		case 1:
			UnityEngine.GameObject.Find("UI Root").SendMessage("Set_Gold",100);
			break;
		case 2:
			PlayerPrefs.SetInt("FantasyCoins",PlayerPrefs.GetInt("FantasyCoins")+30);
			break;
		case 3:
			UnityEngine.GameObject.Find("UI Root").SendMessage("Set_Gold",200);
			break;
		case 4:
			PlayerPrefs.SetInt("HeroChip",PlayerPrefs.GetInt("HeroChip")+10);
			break;
		case 5:
			UnityEngine.GameObject.Find("UI Root").SendMessage("Set_Gold",500);
			break;
		case 6:
			PlayerPrefs.SetInt("FantasyCoins",PlayerPrefs.GetInt("FantasyCoins")+10);
			break;
		}
		Refresh();
	}
	public void GoFreeSpin()
	{
		// The reduced count is saved before the roll, not when the reward is claimed.
		if(canSpin){
			MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(MainLobbyUIController.Instance.ClickSound);
			canSpin=false;
			PlayerSpinCount--;
			PlayerPrefs.SetInt("PlaySpinCount",PlayerSpinCount);
			GoSpinGo();
			Refresh();
		}
	}
	public void GoFantasySpin()
	{
		if(canSpin){
			MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(MainLobbyUIController.Instance.ClickSound);
			canSpin=false;
			int coins=PlayerPrefs.GetInt("FantasyCoins");
			// A coin spin costs 20 coins. When the balance is short, the prompt opens and canSpin
			// stays false until one of its buttons is pressed.
			if(coins>=20)
			{
				PlayerPrefs.SetInt("FantasyCoins",coins-20);
				GoSpinGo();
				Refresh();
			}else{
				payFantasyCoinWindow.SetActive(true);
			}
		}
	}
	public void DoPayFantasyCoin120(){
		MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(rewardSound);
		UnityEngine.GameObject.Find("UI Root").SendMessage("OnCMBDirectPayToGo","120");
		payFantasyCoinWindow.SetActive(false);
		canSpin=true;
		Refresh();
	}
	public void closeFantasyCoin120(){
		MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(MainLobbyUIController.Instance.ClickSound);
		payFantasyCoinWindow.SetActive(false);
		canSpin=true;
	}

	public void CloseWindow()
	{
		if(canSpin){
			MainLobbyUIController.Instance.UnLockMainLobbyTouch();
			MainLobbyUIController.Instance.Close();
			Window.SetActive(false);
		}
	}
	public void CloseFreeGoPopUp(){
		MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(MainLobbyUIController.Instance.ClickSound);
		// Grants one extra free spin. In Scene_Stage it also closes the rare box panel.
		PlayerPrefs.SetInt("PlaySpinCount",PlayerPrefs.GetInt("PlaySpinCount")+1);
		if(Application.loadedLevelName=="Scene_Stage"){
			RareBoxPanel.Instance.CloseWindow();
		}
		Refresh();
		FreeGoHitWindow.SetActive(false);
	}
	public void OpFreeGoPopUp(){
		MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(freeHitSound);
		// Restarts the scale tween on the Texture child each time the popup opens.
		TweenScale ts=FreeGoHitWindow.transform.FindChild("Texture").GetComponent<TweenScale>();
		ts.ResetToBeginning();
		ts.Play();
		FreeGoHitWindow.SetActive(true);
	}
}
