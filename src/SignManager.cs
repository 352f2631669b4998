/*
 * Runs a seven-day sign-in reward cycle whose progress lives in PlayerPrefs: a DateTime string
 * under GetLastSignTime and a 0/1 flag per day under RewardSing0 to RewardSing6. Refresh runs on
 * Start and after each claim. It clears all seven flags once the last day is claimed and a new
 * calendar day has begun. It then paints each day icon as done, current or normal, and enables the
 * claim button only on the first unclaimed day, when no claim is stored or a later date has
 * arrived. GetReward stores today's date, marks that day claimed, grants its reward and calls
 * Refresh, so the button stays off until the date changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class SignManager : MonoBehaviour {
    /// <summary>
    /// Index of the first unclaimed day found by Refresh; GetReward uses it to pick both the reward
    /// and the flag to set.
    /// </summary>
    public int RewardIndex;
    public bool isCanGet;
    public List<UISprite> SignTextureIcon;
    public GameObject Window;
    /// <summary>
    /// Set in Awake, so the last SignManager to wake replaces any earlier one.
    /// </summary>
    public static SignManager Instance;
    public UISprite getBtn;
    void Awake()
    {
        Instance = this;
    }
	// Use this for initialization
	void Start () {
        Refresh();
	}

    void Refresh()
    {
        if (PlayerPrefs.HasKey("GetLastSignTime"))
        {
            // The string is parsed with the current culture, the same culture GetReward's ToString
            // used to write it.
            System.DateTime lastSignTime = System.Convert.ToDateTime(PlayerPrefs.GetString("GetLastSignTime"));

            if (System.DateTime.Now > lastSignTime)
            {
                // Comparing dates rather than times means a claim made late yesterday unlocks the
                // next day just after midnight, while a second claim on the same date is refused.
                if (System.DateTime.Now.Date > lastSignTime.Date)
                {
                    // The cycle restarts only after the seventh day (index 6) is claimed, so a
                    // skipped day does not reset progress.
                    if (PlayerPrefs.GetInt("RewardSing6") == 1)
                    {
                        for (int i = 0; i < 7; i++)
                        {
                            PlayerPrefs.SetInt("RewardSing" + i, 0);
                        }
                    }
                }
            }
        }
      
        // The button starts disabled and grey; the loop below re-enables it only when a claimable
        // day is found.
        isCanGet = false;
        getBtn.GetComponent<UIButton>().enabled = isCanGet;
        getBtn.color = Color.grey;

        for (int i = 0; i < 7; i++)
        {
            SignTextureIcon[i].spriteName = "Registration_"+(i+1)+"Day_Norm";
        }

        // Days are walked in order. Example: flags 1,1,0,0,0,0,0 with yesterday's date stored give
        // RewardIndex 2, an ING icon on day three and an active button.
        for (int i = 0; i < 7; i++)
        {
            if (PlayerPrefs.GetInt("RewardSing" + i) == 1)
            {
                SignTextureIcon[i].spriteName = "Registration_" + (i + 1) + "Day_Done";
            }
            else 
            {
                if (PlayerPrefs.HasKey("GetLastSignTime"))
                {
                    System.DateTime lastSignTime = System.Convert.ToDateTime(PlayerPrefs.GetString("GetLastSignTime"));

                    if (System.DateTime.Now > lastSignTime)
                    {
                        if (System.DateTime.Now.Date > lastSignTime.Date)
                        {
                            RewardIndex = i;
                            isCanGet = true;
                            getBtn.GetComponent<UIButton>().enabled = isCanGet;
                            getBtn.color = Color.white;
                            SignTextureIcon[i].spriteName = "Registration_" + (i + 1) + "Day_ING";
                        }
                    }
                }
                else {
                    // With no stored sign time the player has never claimed, so the first
                    // unclaimed day can be claimed at once.
                    RewardIndex = i;
                    isCanGet = true;
                    getBtn.GetComponent<UIButton>().enabled = isCanGet;
                    getBtn.color = Color.white;
                    SignTextureIcon[i].spriteName = "Registration_" + (i + 1) + "Day_ING";
                }
                // The break runs whether or not the day is claimable, so at most one icon is
                // marked ING and later days keep their normal icon.
                break;
            }
        }
    }

    public void GetReward()
    {
        if (isCanGet)
        {
            MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(LuckySpinManager.Instance.rewardSound);

            // The integer overload excludes the upper bound, so RandomInt is 0 or 1: days at index
            // 2 to 5 have an even chance to open the rare box panel.
            int RandomInt = Random.RandomRange(0, 2);
            // Only midnight of today is stored, so later checks depend on the date alone.
            System.DateTime CurrentTime = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
            PlayerPrefs.SetString("GetLastSignTime", CurrentTime.ToString());
            PlayerPrefs.SetInt("RewardSing" + RewardIndex, 1);
            switch (RewardIndex)
            { 
                case 0:
                    PlayerPrefs.SetInt("SuperHeroChip", PlayerPrefs.GetInt("SuperHeroChip") + 2);
                    break;
                case 1:
                    // SendMessage delivers Set_Kill and Set_Gold to components on the object named
                    // UI Root; if Find returns null, the call throws.
                    GameObject.Find("UI Root").SendMessage("Set_Kill",1888);
                    break;
                case 2:
                    PlayerPrefs.SetInt("HeroChip", PlayerPrefs.GetInt("HeroChip") + 2);
                    if (RandomInt == 1)
                    {
                        OutsideBoxPanel.Instance.Window.SetActive(true);
                        OutsideBoxPanel.Instance.PanelBG.mainTexture = RareBoxPanel.Instance.RareTexture;
                        OutsideBoxPanel.Instance.isRare = true;
                    }
                    break;
                case 3:
                    GameObject.Find("UI Root").SendMessage("Set_Gold", 2000);
                    if (RandomInt == 1)
                    {
                        OutsideBoxPanel.Instance.Window.SetActive(true);
                        OutsideBoxPanel.Instance.PanelBG.mainTexture = RareBoxPanel.Instance.RareTexture;
                        OutsideBoxPanel.Instance.isRare = true;
                    }
                    break;
                case 4:
                    PlayerPrefs.SetInt("FantasyCoins",PlayerPrefs.GetInt("FantasyCoins") + 10);
                    if (RandomInt == 1)
                    {
                        OutsideBoxPanel.Instance.Window.SetActive(true);
                        OutsideBoxPanel.Instance.PanelBG.mainTexture = RareBoxPanel.Instance.RareTexture;
                        OutsideBoxPanel.Instance.isRare = true;
                    }
                    break;
                case 5:
                    PlayerPrefs.SetInt("HeroChip", PlayerPrefs.GetInt("HeroChip") + 3);
                    if (RandomInt == 1)
                    {
                        OutsideBoxPanel.Instance.Window.SetActive(true);
                        OutsideBoxPanel.Instance.PanelBG.mainTexture = RareBoxPanel.Instance.RareTexture;
                        OutsideBoxPanel.Instance.isRare = true;
                    }
                    break;
                // The final day always opens the box panel, with the gold texture and isRare
                // false.
                case 6:
                    PlayerPrefs.SetInt("SuperHeroChip", PlayerPrefs.GetInt("SuperHeroChip") + 3);
                    OutsideBoxPanel.Instance.Window.SetActive(true);
                    OutsideBoxPanel.Instance.PanelBG.mainTexture = RareBoxPanel.Instance.GoldTexure;
                    OutsideBoxPanel.Instance.isRare = false;
                    break;
            }
            // Refresh re-reads the new flags and finds no claimable day until the date changes.
            Refresh();
        }
    }

    /// <summary>
    /// Lobby touch is unlocked and the lobby controller closed before this window hides.
    /// </summary>
    public void CloseWindow()
    {
        MainLobbyUIController.Instance.UnLockMainLobbyTouch();
        MainLobbyUIController.Instance.Close();
        Window.SetActive(false);
    }
}
