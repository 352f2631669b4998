// Stand-in for the Java Google Play billing plugin (com.UnityGoogleIapPlugin.GoogleIapWrapper): answers
// "InAppPurchasePluginReceive#" on a later frame. The store lists the products a test or the player puts in
// Store; a purchase is cancelled unless the device is set to pay.
using System.Collections.Generic;
using UnityEngine;
using com.unity3d.player;

namespace com.UnityGoogleIapPlugin
{
	public class GoogleIapWrapper
	{
		const string Receiver = "InAppPurchasePluginReceive#";
		// Product id → price, title, description.
		public static readonly Dictionary<string, string[]> Store = new Dictionary<string, string[]>();

		static bool setUp;

		public static void InitIAB(string publicKey)
		{
			setUp = true;
			Debug.Log("[iap] init");
			UnityPlayer.UnitySendMessage(Receiver, "OnInitIapSuccess", string.Empty);
		}

		// Answers the products the store has among those asked for: fields split by U+FFFE, products by U+FFFF.
		public static void ReSetConsumableItems(string productIds)
		{
			List<string> found = new List<string>();
			foreach (string id in productIds.Split('\uFFFF'))
				if (Store.TryGetValue(id, out string[] p)) found.Add(id + "\uFFFE" + string.Join("\uFFFE", p));
			UnityPlayer.UnitySendMessage(Receiver, "OnProductsRequestDidReceiveResponse", string.Join("\uFFFF", found));
		}

		public static void LanchPurchase(string productId, bool consumable)
		{
			Debug.Log("[iap] purchase " + productId + (AndroidDevice.pays ? " paid" : " cancelled"));
			UnityPlayer.UnitySendMessage(Receiver, AndroidDevice.pays ? "OnLaunchPurchaseSuccess" : "OnLaunchPurchaseCancel", productId);
		}

		// Every purchase is consumed, so the store owns nothing to hand back: the restore is finished at once,
		// or fails when billing was never set up.
		public static void RestoreTransactions()
		{
			Debug.Log("[iap] restore");
			if (setUp) UnityPlayer.UnitySendMessage(Receiver, "OnRestoreTransactionsFinished", string.Empty);
			else UnityPlayer.UnitySendMessage(Receiver, "OnRestoreTransactionsFail", "billing is not set up");
		}

		internal static void Reset() { Store.Clear(); }
	}
}
