/*
 * Plays Music on this object's AudioSource, keeping the object across scene loads until Stop halts
 * playback and destroys it.
 */
using UnityEngine;

public class PipeMusic : MonoBehaviour {
	public AudioClip Music;

	void Start () {
		DontDestroyOnLoad(gameObject);

		AudioSource a = GetComponent<AudioSource>();
		a.clip = Music;
		a.Play();
	}

	public void Stop() {
		AudioSource a = GetComponent<AudioSource>();
		a.Stop();

		Destroy(gameObject);
	}
}
