/*
 * Ends a level once an object whose name contains "drop" enters this trigger. The main camera's
 * FollowCamera first loses fog and speed until its speed goes below zero. Then the screen fades to
 * black while the camera drifts upward, and the next level is loaded.
 */
using UnityEngine;

public class end : MonoBehaviour {
	
	GameObject levelLoader;
	bool theEnd = false;
	bool theEndPrep = false; 
	double end_counter = 0;	
	double fade_count=3;
	
	// Use this for initialization
	void Start () {
		levelLoader = GameObject.Find("levelLoader");
	}
	
	// Update is called once per frame
	void Update () {
		if (theEnd) {
			CameraFadeOut();
			Camera.main.GetComponent<FollowCamera>().moveSpeed-=.02f*Time.deltaTime;
			Camera.main.transform.Translate(new Vector3(0,.01f,0),Space.Self);
			// With fade_count at 3, the next level loads after 5 seconds of summed frame time;
			// StartFade is called again on every frame until then.
			if (end_counter >= fade_count+2) {
				//play next level
				LevelLoader.LevelLoadNext(Application.loadedLevelName);
			} else {
				end_counter += Time.deltaTime;
			}
		} else if (theEndPrep) {
			Camera.main.GetComponent<FollowCamera>().decreaseFog();
			Camera.main.GetComponent<FollowCamera>().moveSpeed-=.03f*Time.deltaTime;
			Camera.main.GetComponent<FollowCamera>().maxDist=100;
			
			if (Camera.main.GetComponent<FollowCamera>().moveSpeed<0) {
				theEnd = true;
			}
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.name.Contains("drop")) {
			theEndPrep = true;
		}
	}
	
	void CameraFadeOut() {
		CameraFade fader = Camera.mainCamera.GetComponent<CameraFade>();
		fader.StartFade(Color.black,(float)fade_count); //In seconds;	 
	}
}
