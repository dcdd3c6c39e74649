using UnityEngine;

/// <summary>
/// Makes the child animation loop.
/// </summary>
public class fish : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Animation fishSwim =  GetComponentInChildren<Animation>();
		fishSwim.wrapMode = WrapMode.Loop;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
