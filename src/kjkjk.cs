/*
 * Keeps a fullscreen movie object alive across scene loads and draws the movie while playingVideo
 * is set. On reaching a menu scene, it turns off its camera, listener and drawing. It destroys
 * itself once its audio is no longer playing.
 */
using UnityEngine;

public class kjkjk : MonoBehaviour {
	
	public MovieTexture movie;
	bool playingVideo = true;
	
	// Use this for initialization
	void Start () {
		GameObject.DontDestroyOnLoad(this.gameObject);
	}
	
	void OnGUI () {
		if (playingVideo) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), movie);
		}
	}
	
	void OnLevelWasLoaded(int level) {
		if (Application.loadedLevelName == "Menu" || Application.loadedLevelName == "menuweb") {
			this.camera.enabled = false;
			this.GetComponent<AudioListener>().enabled = false;
			playingVideo = false;
		}
	}
	
	void Update() {
		if (!this.audio.isPlaying) {
			GameObject.Destroy(this.gameObject);	
		}
	}
}
