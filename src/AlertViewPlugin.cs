/*
 * Public entry point for showing dialogs and receiving the choice. Button titles are joined with a
 * separator and shown either by AlertViewGUI in the editor or by a Java dialog through JNI. The
 * returned id keys the caller's callback in a static table and names a listener GameObject. When
 * that listener reports a click, the stored callback runs once and is removed. Edit views follow
 * the same path but use only the native dialog and give up when it returns id 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AlertViewPlugin
{
    /// <summary>
    /// The Java class that both native calls use through AndroidJavaClass.
    /// </summary>
    private const string alertViewPluginJavaClassName = "com.UnityAlertViewPlugin.AlertViewWrapper";

    public delegate void EventType_Int(int i);
	public delegate void EventType_IntString(int i, string s);
    /// <summary>
    /// Callbacks keyed by dialog id and removed after they fire, so the tables hold only pending
    /// dialogs. A null callback adds no entry, and its click is only logged.
    /// </summary>
    private static Dictionary<int, EventType_Int> m_callbackTable = new Dictionary<int, EventType_Int>();
    private static Dictionary<int, EventType_IntString> m_callbackTableForEditView = new Dictionary<int, EventType_IntString>();

    public static void showAlertView(string title, string message, string[] buttonTitles, EventType_Int callbackFunc)
    {
        // Rejects null or empty titles before any dialog or listener is created.
        if (buttonTitles == null || buttonTitles.Length < 1)
        {
            Debug.LogError("* AlertViewPlugin: Invalid parameter! buttonTitles.Length should greater than 0.");
            return;
        }

        // For example, {"Yes","No"} becomes "Yes<separator>No", which the dialog splits back into
        // indices 0 and 1.
        int alertId = Application.isEditor ? showEditorAlertView(title, message, string.Join(m_separator0, buttonTitles)) : showNativeAlertView(title, message, string.Join(m_separator0, buttonTitles));
        if (callbackFunc != null) 
        {
            m_callbackTable[alertId] = callbackFunc;
        }

        // The name must be "AlertViewCallbackListener#<id>". AlertViewGUI finds the listener by
        // this name, and the listener reads its id from the part after '#'.
        GameObject go = new GameObject("AlertViewCallbackListener#" + alertId);
        AlertViewCallbackListener listener = go.AddComponent<AlertViewCallbackListener>();
        // The listener gets the static dispatcher rather than callbackFunc, so the callback is
        // looked up by id in the table.
        listener.onClickEventCallback = OnAlertViewClickedButton;
    }

    private static void OnAlertViewClickedButton (int alertViewId, int buttonIndex)
    {
        Debug.Log ("AlertView:" + alertViewId + " ClickedButton:" + buttonIndex);
        if (m_callbackTable.ContainsKey(alertViewId))
        {
            EventType_Int func = m_callbackTable[alertViewId];
            func(buttonIndex);
            m_callbackTable.Remove(alertViewId);
        }
    }
    

	private static string m_separator0 = Convert.ToChar(0xFFFF).ToString();

    public static void showEditView(string title, string message, string hint, string[] buttonTitles, EventType_IntString callbackFunc)
    {
        if (buttonTitles == null || buttonTitles.Length < 1)
        {
            Debug.LogError("* AlertViewPlugin: Invalid parameter! buttonTitles.Length should greater than 0.");
            return;
        }
        
        int alertId = showNativeEditView(title, message, hint, string.Join(m_separator0, buttonTitles));
        // An id of 0 is treated as failure: no callback is stored and no listener is created.
        if (alertId == 0) return;

        if (callbackFunc != null)
        {
            m_callbackTableForEditView[alertId] = callbackFunc;
        }
        
        GameObject go = new GameObject("AlertViewCallbackListener#" + alertId);
        AlertViewCallbackListener listener = go.AddComponent<AlertViewCallbackListener>();
        listener.onClickEventCallbackForEditView = OnEditViewClickedButton;
    }
    
    private static void OnEditViewClickedButton(int alertViewId, int buttonIndex, string content)
    {
        Debug.Log ("EditView:" + alertViewId + " ClickedButton:" + buttonIndex + " Content:" + content);
        if (m_callbackTableForEditView.ContainsKey(alertViewId))
        {
            EventType_IntString func = m_callbackTableForEditView[alertViewId];
            func(buttonIndex, content);
            m_callbackTableForEditView.Remove(alertViewId);
        }
    }

    private static int showNativeAlertView(string title, string message, string buttonTitlesSequence)
    {
        // Attaches the calling thread to the Java VM before any JNI use. The using block disposes
        // the class reference after the call.
        AndroidJNI.AttachCurrentThread();
        using (AndroidJavaClass jc = new AndroidJavaClass(alertViewPluginJavaClassName))
        {
            return jc.CallStatic<int>("showAlertDialog", title, message, buttonTitlesSequence);
        }
    }

    private static int showNativeEditView(string title, string message, string hint, string buttonTitlesSequence)
    {
        AndroidJNI.AttachCurrentThread();
        using (AndroidJavaClass jc = new AndroidJavaClass(alertViewPluginJavaClassName))
        {
            return jc.CallStatic<int>("showEditDialog", title, message, hint, buttonTitlesSequence);
        }
    }

    private static int showEditorAlertView(string title, string message, string buttonTitlesSequence)
    {
        // Editor ids come from AlertViewGUI's counter, and the rest of showAlertView uses them the
        // same way as native ids.
        return AlertViewGUI.showAlertView(title, message, buttonTitlesSequence);
    }
}
