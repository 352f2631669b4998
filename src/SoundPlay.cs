using UnityEngine;
using System;

// The scene's music (looped by an AudioSource on this object) and its sounds by name, from Resources/Sound.
[Serializable]
public class SoundPlay : MonoBehaviour
{
	public static SoundPlay Self;
	// The scene's music; Resources "Sound/music" when none is set.
	public AudioClip music;
	private AudioSource source;

	public void Awake()
	{
		Self = this;
		source = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		source.loop = true;
		source.volume = SoundManager.vol_music;
	}

	public void PlayMusic()
	{
		if (music == null) music = (AudioClip)Resources.Load("Sound/music", typeof(AudioClip));
		source.clip = music;
		source.Play();
	}

	// Plays Resources "Sound/<name>" once at the sound volume.
	public void PlaySound(string name)
	{
		AudioClip clip = (AudioClip)Resources.Load("Sound/" + name, typeof(AudioClip));
		if (clip != null) SoundManager.CreateOnceAudio(clip, SoundManager.vol_sound, name);
	}

	public void Set_MusicVol(float vol)
	{
		source.volume = vol;
	}

	public void Set_SoundVol(float vol)
	{
		SoundManager.vol_sound = vol;
	}
}
