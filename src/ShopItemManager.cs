/*
 * Builds the shop grid from a text resource and runs a two-step select-then-confirm flow before a
 * purchase. Init, which also sets Instance, calls dataLoader to parse records into ItemInfo
 * entries, then instantiates one ShopItem per entry in a five-column grid and copies the fields
 * onto it. Clicking an item goes to select: a first click on a different item moves the highlight
 * and arms its select flag, and a click on the already armed item opens the popup. Buy sends the
 * item Id to callLobbyIapToBuy only while that flag is set, then clears it. The
 * needMoreFantasyCoins pref can preselect one of two named items when the shop opens.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopItemManager : MonoBehaviour {

    //singleton 
    public static ShopItemManager Instance;

    public GameObject ShopWindow;
    public GameObject PopupWindow;
    public UITexture PopBg;
    public Texture[] PopTexture;

    public Transform Grid;
    public GameObject ShopItem;
    public GameObject nowSelect;
    public GameObject Select_ui;
    public UILabel Dec;
    GameObject buyItem;

    public GameObject HotPurchase;

    List<ItemInfo> _ItemInfoList = new List<ItemInfo>();

    public List<GameObject> DoTween = new List<GameObject>();


    /// <summary>
    /// Instance is assigned here rather than in Awake, so ShopItemManager.Instance is unset until
    /// Init has run.
    /// </summary>
    public void Init()
    {
        Instance = this;
        HotPurchase.SetActive(false);
        LobbyMenuManager.Instance.SetFantasyCoins();
        dataLoader();
        int column = 0;
        // lastRow = Count / 5 caps how far the row index can advance; e.g. 12 items give
        // lastRow = 2, so rows 0, 1 and 2.
        int lastRow = _ItemInfoList.Count / 5;
        int row = 0;
        
        for (int j = 0; j < _ItemInfoList.Count; j++)
        {
            GameObject g = (GameObject)Instantiate(ShopItem);
            g.transform.parent = Grid;
            g.transform.localScale = new Vector3(1f, 1f, 1f);
            // Each cell is placed 105 units right per column and 105 units down per row, measured
            // from the instance's own position.
            g.transform.localPosition = new Vector3(g.transform.position.x + 105 * column, g.transform.position.y - 105 * row, g.transform.position.z);
            

            g.GetComponent<ItemInfo>().Id = _ItemInfoList[j].Id;
            g.GetComponent<ItemInfo>().ItemName = _ItemInfoList[j].ItemName.Trim();
            g.GetComponent<ItemInfo>().ItemPurchaseName = _ItemInfoList[j].ItemPurchaseName;
            g.GetComponent<ItemInfo>().ItemDec = _ItemInfoList[j].ItemDec;
            g.GetComponent<ItemInfo>().ItemSprite = _ItemInfoList[j].ItemSprite;

            g.GetComponent<UISprite>().spriteName = _ItemInfoList[j].ItemSprite.Trim();
            // All item clicks route into select, which implements the two-click confirmation.
            g.GetComponent<UIEventListener>().onClick += select;
            g.name = _ItemInfoList[j].ItemName;

            column++;
            // After every fifth item the column resets; e.g. j = 4 makes column 5, so column
            // becomes 0 and row becomes 1.
            if (column % 5 == 0)
            {
                column = 0;
                if (row < lastRow)
                {
                    row++;
                }
            }

            // The first item starts selected with its flag already true, so a single click on it
            // goes straight to the popup branch of select.
            if (j == 0)
            {
                nowSelect = g;
                g.GetComponent<ItemInfo>().select = true;
                Dec.text = g.GetComponent<ItemInfo>().ItemDec;
                SendMessage("sendShopItmeSelect", nowSelect);
                Select_ui.transform.position = g.transform.position;
            }

            // The fourth and fifth items pulse and are stored in DoTween; select reads DoTween[0]
            // and DoTween[1], so the shop needs at least five items.
            if (j == 3 || j == 4)
            {
                g.GetComponent<ItemInfo>()._TweenScale.Play(true);
                DoTween.Add(g);
            }

        }

        //自動選擇60顆按鈕
        if (PlayerPrefs.GetInt("needMoreFantasyCoins") == 1)
        {
            // Pref value 1 or 2 preselects one of two items found by name; select then resets the
            // pref to 0, so this happens once. FindChild returns null for a missing name, which
            // makes .gameObject throw.
            select(Grid.FindChild("奇幻币60枚").gameObject);
        }
        else if (PlayerPrefs.GetInt("needMoreFantasyCoins") == 2)
        {
            select(Grid.FindChild("奇幻币120枚").gameObject);
        }
    }

    public void Buy(GameObject g)
    {
        if (g == null)
        {
            // A null argument falls back to the current selection.
            g = nowSelect;
        }

        // Buys only while the item is armed and disarms it at once, so buying again needs another
        // select.
        if (g.GetComponent<ItemInfo>().select)
        {
            SendMessage("callLobbyIapToBuy", g.GetComponent<ItemInfo>().Id.ToString());
            g.GetComponent<ItemInfo>().select = false;
            Dec.text = g.GetComponent<ItemInfo>().ItemDec;
        }
    }

    public void WindowCtr()
    {
        print("Call in");
        if(ShopWindow.activeInHierarchy)
        {
            ShopWindow.SetActive(false);
        }else{
            ShopWindow.SetActive(true);
        }
    }

    public void select(GameObject g)
    {
        // Clearing the pref makes the automatic preselection in Init a one-time event.
        if (PlayerPrefs.HasKey("needMoreFantasyCoins"))
        {
            PlayerPrefs.SetInt("needMoreFantasyCoins", 0);
        }        

        // Both pulsing items get a 1.03 target; the clicked item's target is set back to 1 at the
        // end of either branch.
        DoTween[0].GetComponent<ItemInfo>()._TweenScale.to = new Vector3(1.03f, 1.03f, 1.03f);
        DoTween[1].GetComponent<ItemInfo>()._TweenScale.to = new Vector3(1.03f, 1.03f, 1.03f);

        MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(MainLobbyUIController.Instance.ClickSound);

        if (g.name == "奇幻币60枚" || g.name == "奇幻币120枚")
        {
            HotPurchase.SetActive(true);
        }
        else
        {
            HotPurchase.SetActive(false);
        }

        // Clicking a different item moves the highlight and arms the new one, so the next click on
        // it opens the popup.
        if (g != nowSelect)
        {
            nowSelect.GetComponent<ItemInfo>().select = false;
            nowSelect = g;
            
            SendMessage("sendShopItmeSelect", nowSelect);

            g.GetComponent<ItemInfo>().select = true;
            Dec.text = g.GetComponent<ItemInfo>().ItemDec;

            if (g.name == "奇幻币60枚")
            {
                // The extra line is appended while the matching first-purchase key is absent from
                // PlayerPrefs.
                if (!PlayerPrefs.HasKey("FirstFantasyCoins60"))
                {
                    Dec.text = g.GetComponent<ItemInfo>().ItemDec + "\n[3bff7e]首次购买额外赠送英雄碎片X10";
                }
            }
            else if (g.name == "奇幻币120枚")
            {
                if (!PlayerPrefs.HasKey("FirstFantasyCoins120"))
                {
                    Dec.text = g.GetComponent<ItemInfo>().ItemDec + "\n[3bff7e]首次购买额外赠送新★英雄碎片X10";
                }
            }

            Select_ui.transform.position = g.transform.position;
            g.GetComponent<ItemInfo>()._TweenScale.to = new Vector3(1f, 1f, 1f);
        }
        else
        {
            Debug.Log ("the same item = " + g.GetComponent<ItemInfo>().select);

            SendMessage("sendShopItmeSelect", nowSelect);

            // Clicking the same item when it is disarmed, for example after Buy, only re-arms it;
            // a click while armed opens the popup.
            if (!g.GetComponent<ItemInfo>().select)
            {
                g.GetComponent<ItemInfo>().select = true;
            }
            else
            {
                PopupWindow.SetActive(true);
                
                // The popup texture is indexed by item Id, so PopTexture needs more entries than
                // the largest Id; Id 1 with SIM type 0 uses index 5 instead.
                if(nowSelect.GetComponent<ItemInfo>().Id == 1)
                {
                    int SimType = MMEgamePlugin.getSIMType();
                    
                    if(SimType == 0)
                    {
                        PopBg.mainTexture = PopTexture[5];
                    }else if(SimType == 1)
                    {
                        PopBg.mainTexture = PopTexture[nowSelect.GetComponent<ItemInfo>().Id];
                    }else if(SimType == 2)
                    {
                        PopBg.mainTexture = PopTexture[nowSelect.GetComponent<ItemInfo>().Id];
                    }else{
                        PopBg.mainTexture = PopTexture[nowSelect.GetComponent<ItemInfo>().Id];
                    }
                
                }else{
                    PopBg.mainTexture = PopTexture[nowSelect.GetComponent<ItemInfo>().Id];
                }
                
            }
            g.GetComponent<ItemInfo>()._TweenScale.to = new Vector3(1f, 1f, 1f);
        }
    }

    public void onShopBuyBtnToGp()
    {
        // Buy runs before the popup is closed; it does nothing if the selection is not armed.
        Buy(nowSelect);
        MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(LuckySpinManager.Instance.rewardSound);
        if (PopupWindow.activeInHierarchy)
        {
            PopupWindow.SetActive(false);
        }
    }

    public void onShopPopUpToGo()
    {
        
        // With the popup closed, forcing the flag true makes select take its already-armed branch
        // and reopen the popup.
        if (!PopupWindow.activeInHierarchy)
        {
            nowSelect.GetComponent<ItemInfo>().select = true;
            select(nowSelect);
        }
    }

    public void onShopPopUpClose()
    {
        MainLobbyUIController.Instance.mainLobbySoundSource.PlayOneShot(MainLobbyUIController.Instance.ClickSound);
        PopupWindow.SetActive(false);
    }

    void dataLoader()
    {

        for (int i = 0; i < _ItemInfoList.Count; i++)
        {
            Destroy(_ItemInfoList[i]);
        }
        _ItemInfoList = new List<ItemInfo>();


        TextAsset textAsset;

        // SIM type 0 loads ShopItemList; every other value loads ShopItemList_lt.
        int SimType = MMEgamePlugin.getSIMType();
        
        if(SimType == 0)
        {
            textAsset = Resources.Load("ShopItemList") as TextAsset;
        }else if(SimType == 1)
        {
            textAsset = Resources.Load("ShopItemList_lt") as TextAsset;
        }else if(SimType == 2)
        {
            textAsset = Resources.Load("ShopItemList_lt") as TextAsset;
        }else{
            textAsset = Resources.Load("ShopItemList_lt") as TextAsset;
        }
        

        string s = textAsset.text;
        // Turns literal backslash-n pairs into real newlines so descriptions can span lines.
        s = s.Replace("\\n", "\n");
        // Records are separated by commas and fields by '|', in the order
        // Id|ItemName|ItemPurchaseName|ItemDec|ItemSprite. A comma inside field text splits the
        // record, and a record with fewer than five fields or a non-integer Id throws.
        string[] records = s.Split(',');

        for (int i = 0; i < records.Length; i++)
        {
            string[] fields = records[i].Split('|');

            ItemInfo _ItemInfo = new ItemInfo();
            _ItemInfo.Id = int.Parse(fields[0]);
            _ItemInfo.ItemName = fields[1].Trim();//sprit>itemName
            _ItemInfo.ItemPurchaseName = fields[2];
            _ItemInfo.ItemDec = fields[3];
            _ItemInfo.ItemSprite = fields[4];

            _ItemInfoList.Add(_ItemInfo);
        }
    }
}
