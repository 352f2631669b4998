using UnityEngine;
using System;

// The game's volumes (saved by GameSaveLoad) and one-shot sounds.
[Serializable]
public class SoundManager
{
	public static float vol_music = 1f, vol_sound = 1f;

	// An object of that name whose AudioSource plays the clip once at vol, then goes.
	public static GameObject CreateOnceAudio(AudioClip clip, float vol, string name)
	{
		GameObject obj = new GameObject(name);
		AudioSource source = (AudioSource)obj.AddComponent(typeof(AudioSource));
		source.clip = clip;
		source.volume = vol;
		source.Play();
		UnityEngine.Object.Destroy(obj, clip.length);
		return obj;
	}
}
