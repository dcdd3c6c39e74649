using UnityEngine;

public class movieplay : MonoBehaviour {
	private MovieTexture video;
	float count = 0;
	
	// Use this for initialization
	void Start () {
	    video = renderer.material.mainTexture as MovieTexture;
	}
	
	// Update is called once per frame
	void Update () {
	    // The movie is restarted whenever it stops, and the menu loads once more than 7 seconds
	    // have passed.
	    if (!video.isPlaying) video.Play();
		if (count > 7) {
			Application.LoadLevel("Menu");	
		}
		count+=Time.deltaTime;
		
	}
}
