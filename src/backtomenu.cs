using UnityEngine;

public class backtomenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    // Keeps this object alive across level loads so both keys work in every scene.
	    DontDestroyOnLoad(transform.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetKeyDown(KeyCode.Backspace))
	    {
	        Application.LoadLevel("Menu");
	    }

	    if (Input.GetKeyDown (KeyCode.F4)) {
	    	LevelLoader.LevelLoadNext (Application.loadedLevelName);
	    }
	}
}
