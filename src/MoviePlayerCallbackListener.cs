using UnityEngine;

//need a mono script to listen android callback/iOS SendMessage function.
class MoviePlayerCallbackListener : MonoBehaviour
{
	/// <summary>
	/// Kept on a GameObject so the native side can reach it by name via SendMessage.
	/// </summary>
	public delegate void OnPlaybackDidFinish();
	private OnPlaybackDidFinish m_OnPlaybackDidFinish;

	private bool m_bPaused = true;

	void Start()
	{
		// Survives scene loads so the finish callback is not lost during playback.
		DontDestroyOnLoad(this);
	}
	
	/// <summary>
	/// Destroys itself after one callback, so each movie needs a new listener.
	/// </summary>
	void onPlaybackFinish(string message)
	{
		if (m_OnPlaybackDidFinish != null) m_OnPlaybackDidFinish();
		Destroy(gameObject);
	}

	public OnPlaybackDidFinish onPlaybackDidFinish
	{
		set{ m_OnPlaybackDidFinish = value;	}
	}

	//android force to return
	void Update()
	{
		// Starts paused; once the app resumes after the movie, playback is treated as finished.
		if (!m_bPaused) onPlaybackFinish(string.Empty);
	}

	void OnApplicationPause(bool bPaused)
	{
		m_bPaused = bPaused;
	}
}
