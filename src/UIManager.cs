/*
 * Lobby-wide UI helper reached through the static Instance set in Awake; most methods forward to
 * LobbyMenuManager or toggle panels. CloseFirstPanel continues the first-run flow that XSHelp
 * starts. It moves the wll_xs PlayerPrefs key from 1 to 2 and, unless the beginner pack was
 * bought, opens the beginner gift window.
 */
using UnityEngine;


public class UIManager : MonoBehaviour
{
    public static UIManager Instance;
    public GameObject DCamera;
    public GameObject FirstPanel;
    public int Gold;

    public LayerMask targetMask;

    void Awake()
    {
        Instance = this;
        DCamera.SetActive(true);
    }

    public void SetDropText(string Text)
    {

        DCamera.SetActive(true);

        // The prefab is loaded and a new label instantiated on every call; the label has no
        // parent, so the zero local position is also its world position.
        GameObject droplabel = Resources.Load("Prefabs/DropLabel") as GameObject;

        GameObject label = (GameObject)GameObject.Instantiate(droplabel);

        label.transform.localPosition = Vector3.zero;

        label.GetComponent<UILabel>().text = Text;
    }

    public void CloseFirstPanel()
    {
        MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(MainLobbyUIController.Instance.ClickSound);
        FirstPanel.SetActive(false);

        int _xs = PlayerPrefs.GetInt("wll_xs",0);

        // Only the value 1 advances, so a player already at 2 never gets the gift window from here
        // again.
        if (_xs == 1)
        {
            PlayerPrefs.SetInt("wll_xs", 2);
  
            int isBuytc = PlayerPrefs.GetInt("isBuyBeginnerPack",0);

            if (isBuytc!=1)
            {
                GiftPackMag.Instance.WindowBeginner.SetActive(true);
            }
        }
    }

    public void OpenRareWindow()
    {
        RareBoxPanel.Instance.Window.SetActive(true);
        Time.timeScale = 0;
    }

    public void SetFantastCoins()
    {
        LobbyMenuManager.Instance.SetFantasyCoins();
    }

    public void SetStageFantastCoins()
    {
        // The bitwise complement hides every layer in targetMask from the main camera and keeps
        // all other layers visible.
        Camera.main.cullingMask = ~targetMask;

        LobbyMenuManager.Instance.SetStageFantasyCoins();
    }    

    public void CloseStageFantasyCoins()
    {
        LobbyMenuManager.Instance.CloseStageFantasyCoins();
    }

    public void ShowAwakenButton(bool isOpen)
    {
        
        LobbyMenuManager.Instance.ShowAwakenButton(isOpen);
    }

    public void OpenHeroChipPurchaseWindow()
    {
        LobbyMenuManager.Instance.HeroChipPurchaseWindow.SetActive(true);
    }
    public void OpenSuperHeroChipPurchaseWindow()
    {
        LobbyMenuManager.Instance.SuperHeroChipPurchaseWindow.SetActive(true);
    }

    public void SetGold(int _Gold)
    {
        Gold = _Gold;
    }
}
