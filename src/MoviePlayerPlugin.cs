using UnityEngine;

/// <summary>
/// Plays one movie at a time and reports its end through a single stored callback.
/// </summary>
public static class MoviePlayerPlugin
{
#region Callback Functions
	public delegate void EventTypeNullArgs();
	
	private static EventTypeNullArgs onMoviePlayerPlaybackDidFinish = null;

	public static bool isPlaying
	{
		get { return m_isPlaying; }
		private set { m_isPlaying = value; }
	}
	private static bool m_isPlaying = false;
#endregion

	public static void playMovieFile(string fileName, string fileExtension, EventTypeNullArgs callbackFunc)
	{
		// A second request while playing is logged and dropped; its callback is never called.
		if (isPlaying)
		{
			Debug.LogError("* Can't play multiple movies at the same time!");
		}
		else
		{
			lockAutorotation();
			
			isPlaying = true;
			onMoviePlayerPlaybackDidFinish = callbackFunc;

			//have to new callback functions script (in dynamic) because Unity call Native function in an async way,
			//Once the call Start, the callback function reference could be reset or released by the Unity system.
			//set up listener
			GameObject go = new GameObject("MoviePlayerCallbackListener#");
			MoviePlayerCallbackListener listener = go.AddComponent<MoviePlayerCallbackListener>();
			listener.onPlaybackDidFinish = OnMoviePlayerPlaybackDidFinish;
			
			//play it
			sMoviePlayerPlugin.doPlayMovie(fileName, fileExtension);
		}
	}

	//-------------------------------------------------------------------
	//private methods:
	private static IMoviePlayerNative sMoviePlayerPlugin = new MoviePlayerPluginNative();

	private static void OnMoviePlayerPlaybackDidFinish()
	{
		Debug.Log("OnMoviePlayerPlaybackDidFinish");
		unlockAutorotation();

		// Cleared before the callback so the callback may start another movie.
		isPlaying = false;
		if (onMoviePlayerPlaybackDidFinish != null)
		{
			EventTypeNullArgs callback = onMoviePlayerPlaybackDidFinish;
			// Cleared before the call so a repeated finish signal does not invoke it twice, while a
			// movie that the call starts keeps its own callback.
			onMoviePlayerPlaybackDidFinish = null;
			callback();
		}
	}

#region Autorotation
	private static void lockAutorotation()
	{
	}

	private static void unlockAutorotation()
	{
	}
#endregion
}
