/*
 * Runs the same two-phase ending as end, but loads the Menu scene. A "drop" object entering the
 * trigger slows the FollowCamera and thins its fog until its speed falls below zero. Then the
 * screen fades black, and after fade_count plus two seconds the menu loads.
 */
using UnityEngine;

public class end_mystream : MonoBehaviour {
	
	GameObject levelLoader;
	bool theEnd = false;
	bool theEndPrep = false; 
	double end_counter = 0;	
	double fade_count=3;
	
	// Update is called once per frame
	void Update () {
		if (theEnd) {
			// StartFade is called again on each frame of this phase, always with the same
			// three-second length.
			CameraFadeOut();
			Camera.main.GetComponent<FollowCamera>().moveSpeed-=.02f*Time.deltaTime;
			Camera.main.transform.Translate(new Vector3(0,.01f,0),Space.Self);
			if (end_counter >= fade_count+2) {
				//Load menu scene
				Application.LoadLevel("Menu");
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
