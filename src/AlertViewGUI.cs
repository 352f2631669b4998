/*
 * Draws an IMGUI dialog in the editor in place of the native one. showAlertView creates one
 * GameObject per dialog with a fresh id and pushes that id on a static stack; in the Waiting state
 * only the dialog on top of the stack is drawn. A button click pops the stack, moves the dialog to
 * End and sends "onClick" with the button index to the object named
 * "AlertViewCallbackListener#<id>", so that object must exist by then. A static darken rate fades
 * a dark overlay in while dialogs show and fades it out after the last one closes, before the
 * dialog object destroys itself.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AlertViewGUI : MonoBehaviour
{
    // ==== Unique Id ====
    private static int sCurrIdCounter = 0;
    /// <summary>
    /// Holds the ids of open dialogs. The top id is the one drawn and clicked in Waiting, which is
    /// why onAlertViewFinished can simply pop.
    /// </summary>
    private static Stack<int> sAlertViews = new Stack<int>();
    
    /// <summary>
    /// Ids start at 1, only increase and are never reused.
    /// </summary>
    private static int GenerateId()
    {
        return ++sCurrIdCounter;
    }

    // ==== Instance Variables ====
    private const float kDarkenSpeed = 3;

    private int m_alertViewId;
    private string m_title = string.Empty;
    private string m_message = string.Empty;
    private string[] m_buttons;

    // ==== GUI Relevance ====
    public static GUIStyle sWindowStyle = null;
    public static GUIStyle sLabelStyle = null;
    public static GUIStyle sButtonStyle = null;
    
    /// <summary>
    /// A 4x4 texture of translucent black, shared by all dialogs and stretched over the whole
    /// screen as the overlay.
    /// </summary>
    private static Texture2D darkenBackground = null;
    private static bool sbInited = false;

    /// <summary>
    /// Starts as Begin, the enum default, for each new component.
    /// </summary>
    private ShowState m_state;
    
    private enum ShowState
    {
        Begin,
        Waiting,
        End
    }

    private Rect m_windowRect;

    /// <summary>
    /// Builds the styles from GUI.skin, which is only usable inside OnGUI, so OnGUI calls this
    /// lazily on its first frame. If "alert_window" is not found in Resources, the cast yields null
    /// and the window has no background image.
    /// </summary>
    private static void initGUIStyles()
    {
        // darken the Game Screen with Black Colors
        Color kPixelFar = Color.black * 0.5f;
        Color kPixelNear = Color.black * 0.3f;
        // The 16 colors below fill the 4x4 texture row by row, and Apply uploads them to the GPU.
        darkenBackground = new Texture2D(4, 4);
        Color[] colors = new Color[]{
            kPixelFar, kPixelFar, kPixelFar, kPixelFar,
            kPixelFar, kPixelNear, kPixelNear, kPixelFar,
            kPixelNear, kPixelNear, kPixelFar, kPixelFar,
            kPixelFar, kPixelFar, kPixelFar,kPixelFar
        };
        darkenBackground.SetPixels(colors);
        darkenBackground.Apply();
        
        Texture2D dialogBackground = Resources.Load("alert_window", typeof(Texture2D)) as Texture2D;
        
        // Dialog Themeing
        sWindowStyle = new GUIStyle(GUI.skin.window);
        sWindowStyle.font = GUI.skin.font;
        sWindowStyle.fontSize = 15;
        sWindowStyle.fontStyle = FontStyle.Bold;
        sWindowStyle.normal.background = dialogBackground;
        sWindowStyle.onNormal.background = dialogBackground;
        // Border values keep the image edges from stretching, with a 36-pixel top for the title
        // bar. The -27 contentOffset lifts the title into that bar.
        sWindowStyle.border = new RectOffset(12, 12, 36, 12);
        sWindowStyle.padding = new RectOffset(12, 12, 38, 12);
        sWindowStyle.contentOffset = new Vector2(0, -27);
        
        // Label Setting
        sLabelStyle = new GUIStyle(GUI.skin.label);
        sLabelStyle.font = GUI.skin.font;
        sLabelStyle.fontSize = 14;
        sLabelStyle.fontStyle = FontStyle.Normal;
        sLabelStyle.wordWrap = false;
        sLabelStyle.margin = new RectOffset(12, 12, 24, 24);
        sLabelStyle.padding = new RectOffset(3, 3, 3, 3);
        
        // Button Themeing
        sButtonStyle = new GUIStyle(GUI.skin.button);
        sButtonStyle.font = GUI.skin.font;
        sButtonStyle.fontStyle = FontStyle.Bold;
        sButtonStyle.margin = new RectOffset(12, 12, 4, 4);
        sButtonStyle.padding = new RectOffset(64, 64, 10, 10);
        
        sbInited = true;
    }

    private static string m_separator0 = Convert.ToChar(0xFFFF).ToString();
    
    /// <summary>
    /// Returns the new id, which the caller uses to name the matching listener. The titles are
    /// split on the separator, so "OK&lt;separator&gt;Cancel" makes buttons 0 and 1.
    /// </summary>
    public static int showAlertView(string title, string message, string buttonTitlesSequence)
    {
        int identifier = GenerateId();
        sAlertViews.Push(identifier);
        
        GameObject go = new GameObject("AlertViewGUI#" + identifier);
        AlertViewGUI helper = go.AddComponent<AlertViewGUI>();
        helper.m_alertViewId = identifier;
        helper.m_title = title;
        helper.m_message = message;
        helper.m_buttons = buttonTitlesSequence.Split(m_separator0.ToCharArray());
        return identifier;
    }

    /// <summary>
    /// Appending string.Empty turns the index into text, e.g. 0 becomes "0", the form the
    /// listener's onClick parses.
    /// </summary>
    private void onAlertViewFinished(int buttonId)
    {
        sAlertViews.Pop();
        
        m_state = ShowState.End;

        GameObject listener = GameObject.Find("AlertViewCallbackListener#" + m_alertViewId);
        listener.SendMessage("onClick", buttonId + string.Empty);
    }

    void Start()
    {
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Shared by all dialogs and ramps between 0 and about 1. Each frame it changes by deltaTime
    /// times 3, so at 60 fps it moves about 0.05 per frame and a full fade takes about 20 frames.
    /// The last step can overshoot 1 slightly, e.g. 0.98 becomes 1.03.
    /// </summary>
    private static float sDarkenRate = 0;
    
    private static void darkenGUIScreen()
    {
        if (sDarkenRate < 1)
        {
            sDarkenRate += Time.deltaTime * kDarkenSpeed;
            // Scales the current GUI color, alpha included, so the overlay drawn next fades in
            // with the rate.
            GUI.color *= sDarkenRate;
        }
    }
    
    private static bool lightenGUIScreen()
    {
        if (sDarkenRate > 0)
        {
            sDarkenRate -= Time.deltaTime * kDarkenSpeed;
            // Once the rate drops below zero, a clear color makes this last overlay draw
            // invisible. The method still returns true this frame and false on the next.
            if (sDarkenRate < 0)
            {
                GUI.color = Color.clear;
            }
            else
            {
                GUI.color *= sDarkenRate;
            }
            return true;
        }
        return false;
    }
    
    private bool isTopLevel()
    {
        // Peek throws on an empty stack. This dialog's own id stays on the stack until its click,
        // so the stack is not empty while it is in Begin or Waiting.
        return m_alertViewId == sAlertViews.Peek();
    }

    void OnGUI()
    {
        if (!sbInited) initGUIStyles();

        switch (m_state)
        {
        case ShowState.Begin:
            // Only the top dialog darkens the screen, so stacked dialogs do not draw several
            // overlays on top of each other.
            if (isTopLevel())
            {
                darkenGUIScreen();
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), darkenBackground);
            }
            // In Begin the window is drawn fully transparent so GUILayout can measure it. It
            // becomes visible only in Waiting, once its size is known and it has been centered.
            GUI.color = Color.clear;
            m_windowRect = GUILayout.Window(m_alertViewId, m_windowRect, showAlertViewWindow, m_title, sWindowStyle);
            // Centers the measured window: a 400-pixel-wide window on a 1920-pixel screen gives x
            // = 760.
            m_windowRect.x = (Screen.width - m_windowRect.width) / 2;
            m_windowRect.y = (Screen.height - m_windowRect.height) / 2;
            // A zero size means layout has not measured the window yet, so Begin repeats on the
            // next frame.
            if (m_windowRect.width + m_windowRect.height > 0)
            {
                m_state = ShowState.Waiting;
            }
            break;
        case ShowState.Waiting:
            if (isTopLevel())
            {
                darkenGUIScreen();
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), darkenBackground);
                // While the fade is still running, this resets the color to white so only the
                // overlay fades and the window draws at full strength.
                if (sDarkenRate < 1) {
                    GUI.color = Color.white;
                }
                m_windowRect = GUILayout.Window(m_alertViewId, m_windowRect, showAlertViewWindow, m_title, sWindowStyle);
            }
            break;
        case ShowState.End:
            // If other dialogs are still open, this one leaves at once and the overlay stays with
            // them. The last dialog fades the overlay out before destroying itself.
            if (sAlertViews.Count > 0)
            {
                Destroy(gameObject);
            }
            else
            {
                if (lightenGUIScreen())
                {
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), darkenBackground);
                } 
                else
                {
                    Destroy(gameObject);
                }
            }
            break;
        }
    }

    private void showAlertViewWindow(int windowID)
    {
        GUILayout.Label(m_message, sLabelStyle);
        // The loop index i is the button's position in the split title array and is reported back
        // as the button id.
        for (int i = 0; i < m_buttons.Length; i++)
        {
            if (GUILayout.Button(m_buttons[i], sButtonStyle))
            {
                onAlertViewFinished(i);
            }
        }
    }
}
