/*
 * Tracks kills, spawns item pickups, and holds the current Level, Stage and per-stage kill bonus
 * that ItemDropTrigger reads. Drop counts each kill in the persistent FirstHitCount and in the
 * session KillCount, and calls DropInit at milestones or on every 50th session kill. DropInit
 * spawns the pickup prefab with the chosen BonusDrop. DontDestroyOnLoad keeps these values across
 * scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPCDropManager : MonoBehaviour {
	public static NPCDropManager Instance;
	public int Level;
	public int Stage;
	
	public int KillCountPlus;
	public int KillCount;
	public List<KillCountChance> _KillCountChance = new List<KillCountChance>();

	void Awake(){
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
	public void SetLevel(int _Level)
	{
		Level = _Level;
		Debug.Log(Level);	

		for(int i=0;i<5;i++){
			KillCountChance kc=new KillCountChance();
			kc.Mode=new List<int>(){10,11,12};
			_KillCountChance.Add(kc);
		}
		_KillCountChance[0].Mode=new List<int>(){10,11,12};
		_KillCountChance[1].Mode=new List<int>(){13,14,15};
		_KillCountChance[2].Mode=new List<int>(){16,17,18};
		_KillCountChance[3].Mode=new List<int>(){19,20,21};
		_KillCountChance[4].Mode=new List<int>(){22,23,24};
		// Stage must be 0 to 4 and Level 0 to 2. Example: Stage 1 and Level 2 give 15, which
		// becomes 25 after the +10.
		KillCountPlus=_KillCountChance[Stage].Mode[Level];
		KillCountPlus+=10;
	}
	public void SetStage(int _Stage)
	{
		Stage = _Stage;
		Debug.Log(Level);	
		GameObject Gui = GameObject.Find("/GUI/GUIMgr#gameplay");
		print(Gui);
		Gui.layer=8;
	}
	public void Drop(Vector3 Position){
		print("Monster - Drop - 峯");
		int totalKills = PlayerPrefs.GetInt("FirstHitCount");
		totalKills++;
		KillCount++;
		PlayerPrefs.SetInt("FirstHitCount",totalKills);
		// Total kills of 1, 10, 50 and 100 give fixed bonus drops, and 50 and 100 also restart the
		// session count. Otherwise every 50th session kill drops a random item.
		switch(totalKills) {
		case 1:DropInit(Position,totalKills);break;
		case 10:DropInit(Position,totalKills);break;
		case 50:{KillCount=0;DropInit(Position,totalKills);};break;
		case 100:{KillCount=0;DropInit(Position,totalKills);};break;
		default:{
			if(KillCount==50){
				KillCount=0;
				print("Drop");
				DropInit(Position,-1);
			}
		};break;
		}
	}
	void DropInit(Vector3 Position,int bonusDrop){
		GameObject ItemObj=(GameObject) Instantiate(Resources.Load("Prefab/item/X") as GameObject);
		ItemObj.transform.GetComponent<ItemDropTrigger>().BonusDrop=bonusDrop;
		// Keeps the pickup within ±19 on x and z; for example, x 25 becomes 19.
		if(Position.x>=20)
		{
			Position=new Vector3(19,Position.y,Position.z);
		}
		if(Position.x<=-20)
		{
			Position=new Vector3(-19,Position.y,Position.z);
		}
		if(Position.z>= 20)
		{
			Position=new Vector3(Position.x,Position.y,19);
		}
		if(Position.z<=-20)
		{
			Position=new Vector3(Position.x,Position.y,-19);
		}
		ItemObj.transform.localPosition=Position;
		iTween.ShakePosition(ItemObj,new Vector3(0.2f,0,0),0.3f);
	}
	// Update is called once per frame
	void Update () {
		// Key H sets both chip balances to 100.
		if(Input.GetKeyDown(KeyCode.H)){
			PlayerPrefs.SetInt("HeroChip",100);
			PlayerPrefs.SetInt("SuperHeroChip",100);
		}
	}
}

public class KillCountChance
{
	public List<int> Mode;
}
