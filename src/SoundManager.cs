/*
 * Plays clips looked up by name in clips, effects through sfx and music through music; the static
 * calls all go to the SoundManager that woke last.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioSource music;
	public AudioSource sfx;
	public AudioClip[] clips;
	static SoundManager instance;

	void Awake () {
		instance = this;
	}

	static AudioClip Clip (string name) {
		return System.Array.Find (instance.clips, c => c.name == name);
	}

	public static void PlaySfx (string name, float volume = 1f) {
		instance.sfx.PlayOneShot (Clip (name), volume);
	}

	public static void PlayMusic (string name) {
		instance.music.clip = Clip (name);
		instance.music.Play ();
	}
}
