/*
 * Plays track01 through this object's AudioSource on start.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour 
{
	public AudioClip track01;

	// Use this for initialization
	void Start ()
	{
		AudioSource aud = this.GetComponent<AudioSource>();
		aud.clip = track01;
		aud.Play ();
	}
}
