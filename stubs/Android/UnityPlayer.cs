// Stand-in for the Android side of the Unity player: com.unity3d.player.UnityPlayer (currentActivity,
// UnitySendMessage) and the game's activity, whose billing, carrier and exit calls MMEgamePlugin makes.
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();

		// As the Java side does: the message reaches the named object on a later frame, never inside the call.
		public static void UnitySendMessage(string objectName, string method, string message)
		{
			Host.Later(() =>
			{
				GameObject go = GameObject.Find(objectName);
				if (go == null) Debug.LogWarning("SendMessage: object " + objectName + " not found!");
				else go.SendMessage(method, message);
			});
		}
	}

	public class UnityPlayerActivity
	{
		// The carrier's more-games portal that the more-games button opens.
		public static string MoreGamesUrl = "http://play.cn";

		// The carrier's billing dialog: paid only when the device is set to pay, else the user backs out.
		public void DoBilling(string payName)
		{
			int state = AndroidDevice.pays ? 1 : 0;
			Debug.Log("[billing] " + payName + (state == 1 ? " paid" : " not paid"));
			UnityPlayer.UnitySendMessage("Receiver#MMEgame", "OnPayFinish", state + "|" + payName);
		}

		public byte GetProvider() { return (byte)AndroidDevice.Provider; }
		public int getSIMType() { return AndroidDevice.SimType; }
		public bool[] isMusicEnabled() { return new bool[] { AndroidDevice.MusicEnabled }; }
		public void CallExit() { Application.Quit(); }
		public void moregame() { Application.OpenURL(MoreGamesUrl); }
	}
}
