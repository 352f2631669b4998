using UnityEngine;
using System;

// The stage's keeper on the object "ManagerStage": the gold and kills the stage earns go to the saved totals, and at
// the start it hands NPCDropManager the stage and level of the map LobbyMap started.
[Serializable]
public class ManagerStage : MonoBehaviour
{
	public virtual void Start()
	{
		NPCDropManager.Instance.SetStage(LobbyMap.stage);
		NPCDropManager.Instance.SetLevel(LobbyMap.level);
	}

	public virtual void Set_Gold(int Gold)
	{
		SAVEDATA.data.AddIapGold(Gold);
		GameSaveLoad.SaveGold();
	}

	public virtual void Set_Kill(int Kill)
	{
		SAVEDATA.AddIapKill(Kill);
		GameSaveLoad.SaveKill();
	}
}
