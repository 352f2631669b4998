/*
 * Bridges the game to methods on the Android current activity and back. Each static call looks up
 * UnityPlayer.currentActivity and invokes a Java method by name, and the using blocks dispose both
 * JNI references. Payment is asynchronous: Pay stores the caller's callback on the shared self
 * instance. The result arrives later as a "state|payName" message to OnPayFinish on the
 * Receiver#MMEgame object, which parses it and calls that stored callback.
 */
using System;
using UnityEngine;

public class MMEgamePlugin : MonoBehaviour
{
	public class RESULT
	{
		public static int NONE = -1;
		public static int SUCCESS = 1;
		public static int FAIL = 0;
	}

	public delegate void DelegateInitFinish(bool success);

	public delegate void DelegatePayFinish(int state, string payName);

	/// <summary>
	/// Awake runs inside AddComponent and sets self to this component, so self is already set when
	/// the initializer finishes.
	/// </summary>
	public static MMEgamePlugin self = new GameObject("Receiver#MMEgame").AddComponent<MMEgamePlugin>();

	public DelegateInitFinish onInitFinish;

	public DelegatePayFinish onPayFinish;

	private void Awake()
	{
		self = this;
		// Keeps the receiver object alive across scene changes.
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	private void OnPayFinish(string msg)
	{
		// For example "1|coin" splits into state 1 and payName "coin".
		string[] array = msg.Split(new char[1] { '|' });
		if (array.Length > 0 && onPayFinish != null)
		{
			onPayFinish(int.Parse(array[0]), array[1]);
		}
		Debug.Log("*MMEgamePlugin - OnPayFinish : " + msg);
	}

	/// <summary>
	/// Only payName is passed to the Java side; useSms and isForce are only logged. The callback is
	/// stored after the Java call and replaces any earlier one. The method returns true in every
	/// case where the calls do not throw.
	/// </summary>
	public static bool Pay(string payName, bool useSms, bool isForce, DelegatePayFinish finishEvent)
	{
		Debug.Log("Pay " + payName + " " + useSms + " " + isForce);
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				androidJavaObject.Call("DoBilling", payName);
				self.onPayFinish = finishEvent;
				return true;
			}
		}
	}

	public static int GetProvider()
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// The Java method returns a byte, which is widened to int for callers.
				byte b = androidJavaObject.Call<byte>("GetProvider", new object[0]);
				Debug.Log("GetProvider() : " + Convert.ToInt32(b));
				return Convert.ToInt32(b);
			}
		}
	}

	public static bool[] GetisMusicEnabled()
	{
		Debug.Log("GetisMusicEnabled");
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				return androidJavaObject.Call<bool[]>("isMusicEnabled", new object[0]);
			}
		}
	}

	public static int getSIMType()
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				int type = androidJavaObject.Call<int>("getSIMType", new object[0]);
				Debug.Log("getSIMType() : " + type);
				return type;
			}
		}
	}

	public static void moregame()
	{
		Debug.Log("moregame");
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				androidJavaObject.Call("moregame", new object[0]);
			}
		}
	}

	public static void callExit()
	{
		Debug.Log("callExit");
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				androidJavaObject.Call("CallExit", new object[0]);
			}
		}
	}
}
