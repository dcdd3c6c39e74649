using UnityEngine;

/// <summary>
/// Fades the screen in from solid black to fully transparent over fade_count seconds when the scene
/// starts.
/// </summary>
public class fadestart : MonoBehaviour {
	float fade_count=10;

	// Use this for initialization
	void Start () {
		CameraFade fader = this.GetComponent<CameraFade>();
		fader.SetScreenOverlayColor(Color.black);
		fader.StartFade(new Color(0,0,0,0),fade_count); //In seconds;	 
	}
	
	// Update is called once per frame
	void Update () {
	}
}
