/*
 * Draws the main menu: the logo at the left, then six scene-loading or quit buttons under a
 * GUI.matrix. The matrix shifts everything down by 200*scale and scales y by scale, where scale is
 * Screen.height/1000 below 1000 pixels and 1 otherwise. Behind each button, a box fills upward as
 * menukinect's dwell timer for that entry grows.
 */
using UnityEngine;

public class menuscript : MonoBehaviour {
	
	public Texture2D box;
	menukinect mk;
	public Texture2D logo;
	public GUISkin myfont;

	// Use this for initialization
	void Start () {
		// mk stays null when no menukinect sits on this object; OnGUI then draws no progress boxes
		// and only mouse clicks select.
		mk = this.GetComponent<menukinect>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI() {
		float scale = 1f;
		if (Screen.height < 1000) {
			scale = Screen.height/1000f;
		}
		GUI.DrawTexture(new Rect(50,Screen.height/2-logo.height/2,logo.width,logo.height),logo);
		// This matrix applies to every later GUI call here, including the buttons; menukinect
		// inverts the same matrix to hit-test its rects.
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, scale*200,0), Quaternion.AngleAxis(0, Vector3.up), new Vector3(1, scale, 1));
		if (mk) {
		if (mk.start_timer > 0) {
			// Box height is timer/1.5*100, and its top sits lower by the remainder, so the box
			// grows up from the button's bottom edge. For example, at a timer of 0.75 the box is
			// 50 high and starts 50 below the button's top.
			GUI.DrawTexture(new Rect(Screen.width-500,(Screen.height/2-350)+((1.5f-mk.start_timer)*1/1.5f)*100,400,(mk.start_timer*1/1.5f)*100),box);
		}
		if (mk.mystream_timer > 0) {
			GUI.DrawTexture(new Rect(Screen.width-500,(Screen.height/2-250)+((1.5f-mk.mystream_timer)*1/1.5f)*100,400,(mk.mystream_timer*1/1.5f)*100),box);
		}
		if (mk.codex_timer > 0) {
			GUI.DrawTexture(new Rect(Screen.width-500,(Screen.height/2-150)+((1.5f-mk.codex_timer)*1/1.5f)*100,400,(mk.codex_timer*1/1.5f)*100),box);
		}
		if (mk.info_timer > 0) {
			GUI.DrawTexture(new Rect(Screen.width-500,(Screen.height/2-50)+((1.5f-mk.info_timer)*1/1.5f)*100,400,(mk.info_timer*1/1.5f)*100),box);
		}
		if (mk.credits_timer > 0) {
			GUI.DrawTexture(new Rect(Screen.width-500,(Screen.height/2+50)+((1.5f-mk.credits_timer)*1/1.5f)*100,400,(mk.credits_timer*1/1.5f)*100),box);
		}
		if (mk.exit_timer > 0) {
			GUI.DrawTexture(new Rect(Screen.width-500,(Screen.height/2+150)+((1.5f-mk.exit_timer)*1/1.5f)*100,400,(mk.exit_timer*1/1.5f)*100),box);
		}
		}
		
		
		if (GUI.Button(new Rect(Screen.width-500, Screen.height/2-350, 400, 100),"Start",myfont.button)) {
			Application.LoadLevel("level 1 terrain7"); 
		}
		if (GUI.Button(new Rect(Screen.width-500, Screen.height/2-250, 400, 100),"Mystream",myfont.button)) {
			Application.LoadLevel("mystream_form"); 
		}
		if (GUI.Button(new Rect(Screen.width-500, Screen.height/2-150, 400, 100),"Codex",myfont.button)) {
			Application.LoadLevel("codex"); 
		}
		if (GUI.Button(new Rect(Screen.width-500, Screen.height/2-50, 400, 100),"Info",myfont.button)) {
			Application.LoadLevel("infoscene"); 
		}
		if (GUI.Button(new Rect(Screen.width-500, Screen.height/2+50, 400, 100),"Credits",myfont.button)) {
			Application.LoadLevel("credits"); 
		}
		if (GUI.Button(new Rect(Screen.width-500, Screen.height/2+150, 400, 100),"Exit",myfont.button)) {
			Application.Quit(); 
		}
	}
}
