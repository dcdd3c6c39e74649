using UnityEngine;

public class infoscreen : MonoBehaviour {
	public Texture2D info;
	public GUISkin skin;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI() {
		// The picture is drawn as a square the height of the screen.
		GUI.DrawTexture(new Rect(0,0,Screen.height,Screen.height),info);
		if (GUI.Button(new Rect(Screen.width-250,Screen.height-150,200,100),"Back",skin.button)) {
			Application.LoadLevel("Menu");
		}
	}
}
