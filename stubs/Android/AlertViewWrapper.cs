// Stand-in for the Java alert view plugin (com.UnityAlertViewPlugin.AlertViewWrapper): the dialog is printed,
// gets an id and waits; the user's answer (Answer, the player's "answer") goes to "AlertViewCallbackListener#<id>"
// as onClick, or as onClickFromEditView with the typed text.
using System.Collections.Generic;
using UnityEngine;
using com.unity3d.player;

namespace com.UnityAlertViewPlugin
{
	public class AlertViewWrapper
	{
		static int lastId;
		// Open dialogs, latest last: id, button count, and whether it has a text field.
		static readonly List<(int id, int buttons, bool edit)> open = new List<(int, int, bool)>();

		public static int showAlertDialog(string title, string message, string buttonTitles) { return Show(title, message, null, buttonTitles); }
		public static int showEditDialog(string title, string message, string hint, string buttonTitles) { return Show(title, message, hint, buttonTitles); }

		static int Show(string title, string message, string hint, string buttonTitles)
		{
			string[] buttons = buttonTitles.Split('\uFFFF');
			open.Add((++lastId, buttons.Length, hint != null));
			for (int i = 0; i < buttons.Length; i++) buttons[i] = i + ":" + buttons[i];
			Debug.Log("[dialog " + lastId + "] " + title + " | " + message + (hint != null ? " | [" + hint + "]" : "") + " | " + string.Join(" ", buttons));
			return lastId;
		}

		// The user presses a button of the latest open dialog (having typed text into an edit dialog).
		public static bool Answer(int button, string text)
		{
			if (open.Count == 0 || button < 0 || button >= open[open.Count - 1].buttons) return false;
			var d = open[open.Count - 1];
			open.RemoveAt(open.Count - 1);
			string listener = "AlertViewCallbackListener#" + d.id;
			if (d.edit) UnityPlayer.UnitySendMessage(listener, "onClickFromEditView", button + "\uFFFF" + text);
			else UnityPlayer.UnitySendMessage(listener, "onClick", button.ToString());
			return true;
		}

		public static bool AnyOpen { get { return open.Count > 0; } }

		internal static void Reset() { open.Clear(); }
	}
}
