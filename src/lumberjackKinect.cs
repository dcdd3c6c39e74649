using UnityEngine;

/// <summary>
/// Only holds inspector references; Start and Update are empty.
/// </summary>
public class lumberjackKinect : MonoBehaviour {
    public GameObject other, cam;
    private bool started = false;
    public bool ready = false;

    private Rect tree_lever_up, tree_lever_down;
    public GameObject selected;
    public GameObject tree_prefab;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
