/*
 * Lists touch states with fixed integer values, and the interface a UI screen implements for setup
 * from touch areas and sprite lists, text setup, checks, entry, exit, enabling and pausing.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public enum TOUCHSTATE
{
    none = 0,
    down = 1,
    sameup = 2,
    anotherup = 3,
    move = 4,    
}

public interface UIBase
{
    void Init(MyTouchRect[] touchRect, List<GM2GUITouchAI>[] spriteArray);
    void Init_Text(ManagerText mgr_text);
    int CheckButton();
    void CheckIn();
    void CheckOut();
    bool CheckState(int state);
    void SetEnabled(bool enabled);
    void ApplicationPause(bool pause);    
}
