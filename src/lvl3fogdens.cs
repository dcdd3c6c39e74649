using UnityEngine;

/// <summary>
/// Makes this level's default fog thinner.
/// </summary>
public class lvl3fogdens : MonoBehaviour {

	// Use this for initialization
	void Start () {
		FollowCamera camera = GetComponent<FollowCamera> ();
		camera.densityDefault = 0.001f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
