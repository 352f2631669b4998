/*
 * Relays native memory-warning messages to managed listeners: a persistent component that creates
 * itself receives a level as text, parses it to an int and raises a static event with it.
 */
using UnityEngine;

public class OSMemoryNotificationLevel
{
	public const int Any = -1;

	public const int Normal = 0;

	public const int Warning = 1;

	public const int Urgent = 2;

	public const int Critical = 3;
}

public class AppNotificationPlugin : MonoBehaviour
{
	/// <summary>
	/// The static initializer adds the receiver to a new GameObject the first time the class is
	/// used, so no scene object is needed.
	/// </summary>
	private static readonly AppNotificationPlugin sAppNotification = new GameObject("AppNotificationPlugin#").AddComponent<AppNotificationPlugin>();

	public delegate void EventType_Int(int i);

	public static event EventType_Int onAppDidReceiveMemoryWarning;

	private void OnAppDidReceiveMemoryWarning(string message)
	{
		// int.Parse throws on non-numeric text, and then no listener is called.
		int level = int.Parse(message);
		Debug.Log("OnAppDidReceiveMemoryWarning:" + level);
		if (AppNotificationPlugin.onAppDidReceiveMemoryWarning != null)
		{
			AppNotificationPlugin.onAppDidReceiveMemoryWarning(level);
		}
	}

	private void Start()
	{
		Object.DontDestroyOnLoad(this);
		sAppNotification.enabled = false;
		AppNotificationPlugin._registerAppNotificationsAN();
	}

	private static void _registerAppNotificationsAN()
	{
	}
}
