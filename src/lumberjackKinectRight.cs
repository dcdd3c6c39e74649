/*
 * Moves the right-hand cursor from three Kinect arm joints, like the left cursor. While not
 * started, it sets ready when the hand is held out in front and shows the start prompt. It never
 * starts itself: the left cursor sets started and calls CalculateMultipliers once both hands are
 * ready. After that it moves by the hand's motion times the multipliers and draws its icon.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class lumberjackKinectRight : MonoBehaviour {

    public Texture2D icon;
    public erosion emaster;

    public GameObject cam;
    public bool started = false, ready = false;
    public GameObject selected;
    public GameObject[] arm;
    public bool place_tree = false;

    public KinectPointController kpc;

    private float xmultiplier = 1, ymultiplier = 1, arm_length = 1;
    private Vector3 last = Vector3.zero;

    private float lumberjack_hover_time = 0f;
    private GameObject prospective_lumberjack = null;
    private float tree_hover_timer = 0f;
    private GameObject prospective_tree = null;

    // Use this for initialization
    void Start () {	    
	}

    void OnGUI() {
        if (!started) {
            GUI.Label(new Rect(100, 100, 600, 100), "Hold both hands out in front to start");
        }
        if (started) {
            Vector3 drawat = Camera.main.WorldToScreenPoint(transform.position);            
            GUI.DrawTexture(new Rect(drawat.x - icon.width/2, 
                                     Screen.height - drawat.y - icon.height/2,
                                     icon.width,
                                     icon.height), icon);
        }
    }

    /// <summary>
    /// Measures against the bottom-right viewport corner at the cursor's depth and negates x, so
    /// the factor stays positive while the cursor is left of that corner. This mirrors the left
    /// cursor, which measures from the bottom-left corner. It also resets last, so the first moving
    /// frame starts from zero hand motion.
    /// </summary>
    public void CalculateMultipliers() {
        float arm_length = (arm[0].transform.position - arm[1].transform.position).magnitude + (arm[1].transform.position - arm[2].transform.position).magnitude;
        float depth = this.transform.position.z - Camera.main.transform.position.z;
        Vector3 corner = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, depth));
        xmultiplier = -(transform.position.x - corner.x) / (arm_length - 1) * 7;
        ymultiplier = (transform.position.y - corner.y) / (arm_length - 1) * 1.5f;
        last = arm[2].transform.position;
    }

    // Update is called once per frame
    void Update () {
	    if (!started) {
            if (kpc.Kinect_Disconnected) {
                this.enabled = false;
            }
            float arm_length = (arm[0].transform.position - arm[1].transform.position).magnitude + (arm[1].transform.position - arm[2].transform.position).magnitude;
            Vector3 startpoint = arm[0].transform.position + new Vector3(0, 0, -arm_length);
            if (Vector3.Distance(startpoint, arm[2].transform.position) < arm_length/2) {
                ready = true;
            } else {
                ready = false;
            }		

        } else {            
            // last is refreshed after every move, so each frame applies only that frame's hand
            // motion; a skipped reset would add up past motion again.
            Vector3 delta = (arm[2].transform.position-last);
            Vector3 transform_delta = new Vector3(delta.x * xmultiplier, 0, delta.y * ymultiplier);
            transform.Translate(transform_delta);
            last = arm[2].transform.position;

        }
	}
}
