/*
 * Shows a title image for t_count seconds, fading in from black, then the instructions for i_count
 * seconds. Once both times have passed, it starts a one-second fade to black on every frame and
 * loads the next level five seconds later.
 */
using UnityEngine;

public class minigame_intro : MonoBehaviour {
	
	public Texture2D title;
	public Texture2D instructions;
	float end_count = 0;
	float game_count = 0;
	CameraFade fader;
	
	int t_count = 10;
	int i_count = 10;
	
	bool load_t = true;
	bool load_i = true;

	// Use this for initialization
	void OnStart () {
		fader = this.GetComponent<CameraFade>();
	}
	
	// Update is called once per frame
	void Update () {
		// The first test is implied by the second. With both counts at 10, the ending starts at 20
		// seconds and the load follows about 5 seconds after.
		if (game_count >= t_count && game_count >= t_count+i_count) {
			fader.StartFade(Color.black,1);
			end_count+=Time.deltaTime;
			if (end_count > 5f) {
				LevelLoader.LevelLoadNext(Application.loadedLevelName);
			}
		}
		game_count += Time.deltaTime;
	}
	
	void OnGUI() {
		// Looked up on every GUI pass; Update's ending fade uses this reference.
		fader = this.GetComponent<CameraFade>();
		
		if (game_count < t_count) {
			if (load_t) {
				fader.SetScreenOverlayColor(Color.black);
				fader.StartFade(new Color(0,0,0,0),5); //In seconds;	
				load_t = false;
			}
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),title,ScaleMode.ScaleToFit);
		} else if (game_count < t_count+i_count){
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),instructions,ScaleMode.ScaleToFit);
		} else {
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),instructions,ScaleMode.ScaleToFit);
		}
	}
	
}
