/*
 * Routes one dialog's button-click message to a registered delegate. The dialog id comes from this
 * object's name: "AlertViewCallbackListener#7" gives 7, so the name must hold a number after '#'.
 * After one callback the object destroys itself, so each listener handles a single response.
 */
using UnityEngine;
using System;

public class AlertViewCallbackListener : MonoBehaviour
{
	public delegate void OnClickEventCallback(int alertViewId, int buttonId);
	public delegate void OnClickEventCallbackForEditView(int alertViewId, int buttonId, string content);
	private OnClickEventCallback m_OnClickEventCallback;
	private OnClickEventCallbackForEditView m_OnClickEventCallbackForEditView;
	
	public OnClickEventCallback onClickEventCallback
	{
		set { m_OnClickEventCallback = value; }
	}

	public OnClickEventCallbackForEditView onClickEventCallbackForEditView
	{
		set { m_OnClickEventCallbackForEditView = value; }
	}
	
	/// <summary>
	/// Splits an edit-view message into button index and typed text. It is the same character that
	/// AlertViewPlugin uses to join button titles.
	/// </summary>
	private static string m_separator0 = Convert.ToChar(0xFFFF).ToString();
	
	void Start()
	{
		DontDestroyOnLoad(this);
	}
	
	/// <summary>
	/// Called by name through SendMessage. AlertViewGUI passes the button index as a decimal string
	/// such as "1".
	/// </summary>
	void onClick(string buttonId)
	{
		m_OnClickEventCallback(int.Parse(name.Split("#".ToCharArray())[1]), int.Parse(buttonId));
		Destroy(gameObject);
	}
	
	void onClickFromEditView(string content)
	{
		// The content is expected as "index<separator>text", so parts[0] is the button index and
		// parts[1] is the entered text.
		string[] parts = content.Split(m_separator0.ToCharArray());
		m_OnClickEventCallbackForEditView(int.Parse(name.Split("#".ToCharArray())[1]), int.Parse(parts[0]), parts[1]);
		Destroy(gameObject);
	}
}
