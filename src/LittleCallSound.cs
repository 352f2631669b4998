/*
 * Plays an assigned clip once on start, at SoundManager's sound volume.
 */
using UnityEngine;

[System.Serializable]
public class LittleCallSound : MonoBehaviour {

    public AudioClip sound_clip;
    public AudioClip debut_sound;
    public void Start() {

        // Unity's bool check on the clip skips playback when none is assigned.
        if (sound_clip) SoundManager.CreateOnceAudio(sound_clip, SoundManager.vol_sound, "LittleCallSound");
    }
    
	public void Update () {
	}
    
    public void Main () 
	{
	}
}
