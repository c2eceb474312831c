/*
 * Plays one-shot sound clips chosen by SoundType.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : SingletonMono<SoundManager> {
    public List<AudioClip> lstSound;

    private AudioSource source;
	void Start () {
        source = GetComponent<AudioSource>();
	}

    public void PlaySound(SoundType soundType, float volume = 1f)
    {
        source.volume = volume;
        // The enum's integer value indexes lstSound, so the list order must match SoundType.
        source.PlayOneShot(lstSound[(int)soundType]);
    }
}
