/*
 * Handles the hero chip purchase windows. Opening one sets Time.timeScale to 0 to pause time-based
 * play; CancelButtonDown sets it back to 1 and hides both windows. A purchase needs at least 50
 * FantasyCoins in PlayerPrefs, otherwise the coin window opens instead. Direct payments and coin
 * purchases go to UI Root through SendMessage.
 */
using UnityEngine;

public class StageManager : MonoBehaviour {

    public static StageManager Instance;
    public GameObject HeroChipPurchaseWindow;
    public GameObject SuperHeroChipPurchaseWindow;
    public GameObject FantasyCoinsWindow;

    void Awake()
    {
        Instance = this;
    }

    public void CancelButtonDown()
    {
        // Both windows are hidden together because either one may be open.
        Time.timeScale = 1;
        HeroChipPurchaseWindow.SetActive(false);
        SuperHeroChipPurchaseWindow.SetActive(false);
    }

    public void OpenHeroChipPurchaseWindow()
    {
        Time.timeScale = 0;
        HeroChipPurchaseWindow.SetActive(true);
    }
    public void OpenSuperHeroChipPurchaseWindow()
    {
        Time.timeScale = 0;
        SuperHeroChipPurchaseWindow.SetActive(true);
    }

    public void GetHeroPurchase()
    {
        // The 50-coin check only gates the request: no coins are deducted here, and the UI Root
        // handler receives just the item name.
        if (PlayerPrefs.GetInt("FantasyCoins") >= 50)
        {
            MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(LobbyMenuManager.Instance.unlockSound);

            GameObject.Find("UI Root").SendMessage("OnCMBDirectPayToGo", "MagicHero");
        }
        else {
            FantasyCoinsWindow.SetActive(true);
        }   
    }

    public void GetSuperHeroPurchase()
    {
        if (PlayerPrefs.GetInt("FantasyCoins") >= 50)
        {
            MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(LobbyMenuManager.Instance.unlockSound);

            GameObject.Find("UI Root").SendMessage("OnCMBDirectPayToGo", "MagicSuperHero");
        }
        else {
            FantasyCoinsWindow.SetActive(true);
        }
    }

    public void buyFantastCoin()
    {
        MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(LuckySpinManager.Instance.rewardSound);

        // The coin window hides before the purchase request is sent.
        FantasyCoinsWindow.SetActive(false);

        GameObject.Find("UI Root").SendMessage("callLobbyIapToBuy", "4");
    }
    public void closeBuyFantastCoinWindow()
    {
        MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(MainLobbyUIController.Instance.ClickSound);

        FantasyCoinsWindow.SetActive(false);
    }
}
