/*
 * Moves the left-hand cursor from three Kinect arm joints. It first waits until the hand is held
 * straight out in front. When the right cursor is also ready, it starts both cursors and works out
 * scale factors from the camera view. After that it follows the hand's frame-to-frame motion. Once
 * started, it draws its icon where it sits on screen.
 */
using UnityEngine;

public class lumberjackKinectLeft : MonoBehaviour {

    public Texture2D icon;

    public lumberjackKinectRight other;
    public GameObject cam;
    private bool started = false;
    public bool ready = false;
    public GameObject[] arm;

    public KinectPointController kpc;

    private float xmultiplier = 1, ymultiplier = 1, arm_length = 1;
    private Vector3 last = Vector3.zero;

    public string selection = "none";

    

    void OnGUI() {
        if (started) {
            // Screen space has y upward but GUI rects have y downward, so y is flipped, and the
            // icon is centred on the point.
            Vector3 drawat = Camera.main.WorldToScreenPoint(transform.position);
            GUI.DrawTexture(new Rect(drawat.x - icon.width / 2,
                                     Screen.height - drawat.y - icon.height / 2,
                                     icon.width,
                                     icon.height), icon);
        }
    }

    // Use this for initialization
    void Start () {
        
     }

	// Update is called once per frame
	void Update () {
        if (!started) {
            if (kpc.Kinect_Disconnected) {
                this.enabled = false;
            }
            // The arm length is the sum of two segments, arm[0] to arm[1] and arm[1] to arm[2].
            // For example, 0.3 and 0.3 give 0.6, so the target is 0.6 in negative z from arm[0],
            // and the hand is ready within 0.3 of it.
            float arm_length = (arm[0].transform.position - arm[1].transform.position).magnitude + (arm[1].transform.position - arm[2].transform.position).magnitude;
            Vector3 startpoint = arm[0].transform.position + new Vector3(0, 0, -arm_length);
            if (Vector3.Distance(startpoint, arm[2].transform.position) < arm_length/2) {
                ready = true;
            } else {
                ready = false;
            }		
            // Both cursors start from here once both hands are ready, and the right one
            // computes its own multipliers.
            if (ready && other.ready) {
                Camera.main.GetComponent<erosion>().kinect = true;
                started = true;
                other.started = true;
                other.CalculateMultipliers();
                float depth = this.transform.position.z - Camera.main.transform.position.z;
                Vector3 corner = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, depth));
                // Both factors divide by arm_length - 1, so an arm length near 1 makes them very
                // large, and one of exactly 1 makes them infinite.
                xmultiplier = (transform.position.x - corner.x) / (arm_length - 1) * 7;
                ymultiplier = (transform.position.y - corner.y) / (arm_length - 1) * 1.5f;
                last = arm[2].transform.position;
            }
        } else {            
            Vector3 delta = (arm[2].transform.position-last);
            // Hand x drives the cursor's x and hand y drives its z, and Translate applies this in
            // local space.
            Vector3 transform_delta = new Vector3(delta.x * xmultiplier, 0, delta.y * ymultiplier);
            transform.Translate(transform_delta);
            last = arm[2].transform.position;
        }
	}
}
