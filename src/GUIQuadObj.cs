using UnityEngine;
using System;

// A GM2 quad: its place on the screen is its transform (centre at position, size by localScale, in Unity's screen
// pixels from the bottom-left). It plays sheet frames at a rate, and a touch on it reaches its object as
// onGUIDown(Touch), and the touch's release as onGUIUp(Touch).
[Serializable]
public class GUIQuadObj : MonoBehaviour
{
	public enum FrameMode
	{
		once,
		loop,
	}

	// The sheet frame shown.
	public int frame;
	private int frame_from, frame_to;
	private float frame_time, time;
	private FrameMode mode;
	private bool playing;
	private int fingerId = -1;

	// Frames from..to at fps; once stops on the last, loop starts again from the first.
	public void StartFPS(int from, int to, float fps, FrameMode mode)
	{
		frame = frame_from = from;
		frame_to = to;
		frame_time = 1f / fps;
		this.mode = mode;
		time = 0f;
		playing = true;
	}

	public void Update()
	{
		for (time += playing ? Time.deltaTime : 0f; playing && time >= frame_time; time -= frame_time)
		{
			if (frame < frame_to) frame++;
			else if (mode == FrameMode.loop) frame = frame_from;
			else playing = false;
		}
		Vector3 p = transform.position, s = transform.localScale;
		Rect rect = new Rect(p.x - s.x / 2f, p.y - s.y / 2f, s.x, s.y);
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began && rect.Contains(touch.position))
			{
				fingerId = touch.fingerId;
				SendMessage("onGUIDown", touch, SendMessageOptions.DontRequireReceiver);
			}
			else if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) && touch.fingerId == fingerId)
			{
				fingerId = -1;
				SendMessage("onGUIUp", touch, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
