/// <summary>
/// Members take implicit values counting up from 0, and Unity serializes enum fields as those
/// integers, so inserting or reordering a member renumbers every later one and changes what stored
/// values map to. Add new tags just before MAX.
/// </summary>
[System.Serializable]
public enum SAVEDATATAG
{
    VERSION,
    PUBLIC_KILL,                    // 公開的擊殺數量
    PUBLIC_GAMEGOLD,          // 公開的遊戲貨幣
    PUBLIC_IAPGOLD,           // 公開的IAP貨幣
    ITEM_EQUIP,                 // 裝備中的物品
    ITEM_OWN,                 // 角色擁有的物品
    ROLE_OWN,                 // 角色擁有的角色
    WEAPON_OWN,               // 角色擁有的武器
    WEAPON_CARRY,             // 角色身上所攜帶的武器
    SOUNDVOL,                // 音效音量
    MUSICVOL,                 // 背景音樂音量
    AUTOFIRE,                 // 自動開火
    MISSIONCOUNT,             // 任務數量
    MISSIONINFO,              // 任務狀態
    FIRSTOPENTIME,            // 第一次開始遊戲的時間    
    PREOPENGAMETIME,          // 上一次的開始遊戲的時間
    PRECLOSEGAMETIME,         // 上一次結束遊戲的時間
    DAILYGAMETIME,            // 最近一天的總合
    TOTALGAMETIME,            // 總共的遊戲時間
    DAILYPLAY,                // 是否是最近一天第一次開始遊戲
    PRIVATE_ITEM_EQUIP,         // 私人裝備中的物品
    PRIVATE_ITEM_OWN,         // 私人角色擁有的物品
    PRIVATE_GAMEGOLD,         // 私人的遊戲貨幣
    PRIVATE_IAPGOLD,          // 私人的IAP貨幣
    PRIVATE_KILL,             // 私人的擊殺數
    PRIVATE_ROLE_OWN,           // 角色擁有的角色
    PRIVATE_WEAPON_OWN,       // 角色擁有的武器
    PRIVATE_WEAPON_CARRY,     // 角色身上所攜帶的武器
    PUBLIC_HIGHSCORE_A,       // 公開的最佳記錄A
    PRIVATE_HIGHSCORE_A,      // 私人的最佳記錄A
    PUBLIC_HIGHSCORE_M,       // 公開的最佳記錄M
    PRIVATE_HIGHSCORE_M,      // 私人的最佳記錄M    
    GAMETIME,                 // 遊戲所花時間
    RATECOUNT,                // 評分的遊戲場數計數器
    RATE,                     // 是否已經評分
    FIRSTBUY,                 // 第一次購買
    ACHIEVEMENT,              // 成就
    PRIVATE_STAGE,            // 私人的遊戲過關進度
    PUBLIC_STAGE,             // 公開的遊戲過關進度
    PUBLIC_IAPKILL,           // 公開的IAP擊殺數
    PRIVATE_IAPKILL,          // 私人的IAP擊殺數
    PUBLIC_UP,                // 公開的擊殺提升數
    PRIVATE_UP,               // 私人的擊殺提升數
    PUBLIC_WEAPON_LV,         // 公開的武器等級
    PRIVATE_WEAPON_LV,        // 私人的武器等級
    PUBLIC_SEED_LV,           // 公開的種子等級
    PRIVATE_SEED_LV,          // 私人的種子等級
    PUBLIC_MAPSTAR,           // 公開的關卡星數
    PRIVATE_MAPSTAR,          // 私人的關卡星數
    PUBLIC_MOBILESTAR,        // 公開的角色星數
    PRIVATE_MOBILESTAR,       // 私人的角色星數
    ACTIVECODE,               // 啟動碼
    ACTIVECODEMD5,
    BUYPACKTIME,              // 完成購買背包的時間
    GETBEGINNERGIFT,          // 有沒有領取過新手禮物
    /// <summary>
    /// MAX must stay last: its value equals the count of real tags, 55 here (VERSION is 0,
    /// GETBEGINNERGIFT is 54).
    /// </summary>
    MAX,
}
