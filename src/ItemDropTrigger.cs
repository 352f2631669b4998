/*
 * A pickup that grants one reward when an object whose name contains "Player" enters its trigger,
 * then destroys itself. NPCDropManager spawns it and sets BonusDrop first. With -1, DropChance
 * rolls a weighted reward type and passes it to OpenItem; a milestone value (1, 10, 50, 100) gives
 * a fixed reward directly. Rewards are written to PlayerPrefs or sent as messages to the
 * ManagerStage object, and UIManager shows the drop text.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemDropTrigger : MonoBehaviour {
	public List<int> OpenChance;
	/// <summary>
	/// -1 selects the random roll. Any other value not listed in the switch grants nothing, but the
	/// stage coin display is still refreshed.
	/// </summary>
	public int BonusDrop=-1;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name.Contains("Player")){
			DropChance();
			Destroy(gameObject);
		}
	}
	void DropChance(){
		if(BonusDrop==-1){
			// The weights total 100 and are rebuilt on every call, so the coin adjustment below
			// never accumulates. RandomRange(1,101) yields 1 to 100 inclusive.
			OpenChance=new List<int>(){10,10,10,10,20,20,20};
			int runningTotal=0;
			int roll=Random.RandomRange(1,101);
			Debug.Log(roll);
			// With more than 20 coins, the coin reward (index 1) gets weight 0, so its range
			// (10,10] is empty and it can never be picked. The gold box (index 5) grows to 30, so
			// the total stays 100.
			if(PlayerPrefs.GetInt("FantasyCoins")>20) {
				OpenChance[1]=0;
				OpenChance[5]+=10;
			}
			// Cumulative walk over the weights. For example, with roll=35 the running totals are 10,
			// 20, 30, 40, so 30 < 35 <= 40 picks index 3.
			for(int j=0;j<OpenChance.Count;j++){
				int upperBound=runningTotal+OpenChance[j];
				if(upperBound>=roll && roll>runningTotal){
					print ("Got Type:"+j);
					OpenItem(j);
					break;
				}
				runningTotal+=OpenChance[j];
			}
		}
		else{
			switch(BonusDrop){
			case 1:{UnityEngine.GameObject.Find("ManagerStage").SendMessage("Set_Gold",100);UIManager.Instance.SetDropText("获得金币100");};break;
			case 10:{
				  UIManager.Instance.SetDropText("[7628f0]获得奇幻币5枚");PlayerPrefs.SetInt("FantasyCoins",PlayerPrefs.GetInt("FantasyCoins")+5);};break;
			case 50:{
					UIManager.Instance.SetDropText("[f06a28]英雄碎片");PlayerPrefs.SetInt("HeroChip",PlayerPrefs.GetInt("HeroChip")+1);};break;
			case 100:{UIManager.Instance.SetDropText("[f06a28]新★英雄碎片");PlayerPrefs.SetInt("SuperHeroChip",PlayerPrefs.GetInt("SuperHeroChip")+1);};break;
			}
			UIManager.Instance.SetStageFantastCoins();
		}
	
	}
	void OpenItem(int Index){
		switch(Index){
		case 0:{UnityEngine.GameObject.Find("ManagerStage").SendMessage("Set_Gold",100);UIManager.Instance.SetDropText("获得金币100");};break;
		case 1:{UIManager.Instance.SetDropText("[7628f0]获得奇幻币5枚");PlayerPrefs.SetInt("FantasyCoins",PlayerPrefs.GetInt("FantasyCoins")+5);
			UIManager.Instance.SetStageFantastCoins();
			};break;
		case 2:{
				// The chip is granted only below 20 owned chips and at Level 2; in every other
				// case the purchase window opens instead.
				if(PlayerPrefs.GetInt("HeroChip")<20)
				{
					if(NPCDropManager.Instance.Level==2){
						UIManager.Instance.SetDropText("[f06a28]英雄碎片");PlayerPrefs.SetInt("HeroChip",PlayerPrefs.GetInt("HeroChip")+1);
					}else{
						StageManager.Instance.OpenHeroChipPurchaseWindow();
					}
				}else{
					StageManager.Instance.OpenHeroChipPurchaseWindow();
				}
				};break;
		case 3:{
				if(PlayerPrefs.GetInt("SuperHeroChip")<20){
					if(NPCDropManager.Instance.Level==2){
						UIManager.Instance.SetDropText("[f06a28]新★英雄碎片");PlayerPrefs.SetInt("SuperHeroChip",PlayerPrefs.GetInt("SuperHeroChip")+1);
					}else{
							StageManager.Instance.OpenSuperHeroChipPurchaseWindow();
					}
				}else{
					StageManager.Instance.OpenSuperHeroChipPurchaseWindow();
				}
				};break;
		case 4:{UIManager.Instance.OpenRareWindow();RareBoxPanel.Instance.PanelBG.mainTexture=RareBoxPanel.Instance.RareTexture;RareBoxPanel.Instance.isRare=true;};break;
		case 5:{UIManager.Instance.OpenRareWindow();RareBoxPanel.Instance.PanelBG.mainTexture=RareBoxPanel.Instance.GoldTexure;RareBoxPanel.Instance.isRare=false;};break;
		case 6:{
				// Uses the per-stage bonus that NPCDropManager.SetLevel computed.
				UnityEngine.GameObject.Find("ManagerStage").SendMessage("Set_Kill",NPCDropManager.Instance.KillCountPlus);
				UIManager.Instance.SetDropText("[ff0000]获得"+NPCDropManager.Instance.KillCountPlus+"杀敌数");};break;
		}
	}

}
