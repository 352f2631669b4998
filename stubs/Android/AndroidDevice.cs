// Stand-in for the Android phone the game runs on: the device settings that the Java side reads (carrier,
// SIM type, music switch) and the billing answer. The player takes the settings as options; a test sets them.
public static class AndroidDevice
{
	public static int Provider;
	public static int SimType;
	public static bool MusicEnabled = true;
	// Billing answers unpaid; only a test's own call makes it pay.
	internal static bool pays;
	public static void PayForTest(bool paid) { pays = paid; }

	internal static void Reset()
	{
		Provider = 0;
		SimType = 0;
		MusicEnabled = true;
		pays = false;
		// The plugin sides start over too: no open dialog, store product or session.
		com.UnityAlertViewPlugin.AlertViewWrapper.Reset();
		com.UnityGoogleIapPlugin.GoogleIapWrapper.Reset();
		GameCenterPeer2PeerPlugin.Reset();
		GameCenterMultiplayerPlugin.Reset();
	}
}
