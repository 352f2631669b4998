using UnityEngine;
using System;



[Serializable]
public class Global : MonoBehaviour
{
		public static string LocalPath { get { return MyGameSetting.LanPath; } }
		[NonSerialized]
		public static string sVersion = "Ver 1.0"; // lite 모드 해제.
		[NonSerialized]
		public static string buyPackTime = "";
	[NonSerialized]
		public static Camera TheCamera;
	public static bool CanBuyPack()
	{
		//처음 구매하는 경우
		if(Global.buyPackTime.Length <= 0)
			return true;
		
		//이미 구매했던 패키지의 시간이 기록되어있는 경우 날짜가 바뀌어 구매 가능한지 확인한다.
		DateTime now = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd"));
		// Throws if buyPackTime is non-empty but not a parsable date.
		DateTime bl = Convert.ToDateTime(Global.buyPackTime);
	
		//패키지를 구매한 기록이 있는 경우 새로운 날짜가 되었는지 확인한다.
		if( (now-bl).Days >= 1)
		{
			// Stores today's date, so a second call on the same day returns false. The empty
			// first-purchase path stores nothing.
			Global.buyPackTime = DateTime.Now.ToString("yyyy/MM/dd");
			return true;
		}

		return false;
	}
	
		[NonSerialized]
	public static bool bLite = false;
	
	[NonSerialized]
		public static bool showGiftPack = false;
	
	[NonSerialized]
		public static bool isGetBeginnerGift = false;

	public virtual void Main ()
	{
		
		
	}


    /// <summary>
    /// 해당 캐릭터의 별을 최대치로 올렸을시 별 개수를 구합니다.
    /// ROLE_STARPLUS 대응 할때 여기만 수정해주면됩니다.
    /// </summary>
    public static int GetCharacterMaxStar(int characterID)
    {
        int map_point = SAVEDATA.data.mobileStar; //맵별
        PLAYERROLEINFO player_info = PLAYERROLEINFO.GetData(characterID);
        map_point += player_info.up_point;
        // ROLE_STARPLUS 대응
        C_ROLESTARPLUS roleStarPlus = SAVEDATA.GetRoleStarPlus(characterID);
        if (roleStarPlus != null)
        {
            // The max_point cap applies only when star-plus data exists, e.g. 10 map stars + 2
            // up_point + 5 map entries = 17, capped to 15.
            map_point = Mathf.Min(map_point + roleStarPlus.list_map.Count, player_info.max_point);
        }
        return map_point;
    }

}
