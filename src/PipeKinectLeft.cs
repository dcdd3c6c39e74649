/*
 * Moves a left-hand cursor from tracked arm joints and uses it to press rotate buttons on the pipe
 * grid. Until it starts, each frame it tests whether the hand is held out in front of the body.
 * Once this and the right-hand component are both ready, it starts both, sets both hands' motion
 * scaling and begins moving. After that, hand motion since the previous frame is scaled and
 * applied to the cursor. CheckSelect then highlights the grid under the right-hand cursor and
 * raycasts from this cursor to fire a rotation on entering a button.
 */
using UnityEngine;

public class PipeKinectLeft : MonoBehaviour
{
    public GameObject ccw;
    public GameObject ccw_shadow;
    public GameObject cw;
    public GameObject cw_shadow;

    public PipeGrid grid;

    public PipeKinectRight other;

    public GameObject[] arm;

    private float xmultiplier = 1.0f;
    private float ymultiplier = 1.0f;

    private float arm_length = 1.0f;

    /// <summary>
    /// Stays false until both hands are ready; this component also sets the right hand's flag, so
    /// both start in the same frame.
    /// </summary>
    private bool started;
    /// <summary>
    /// Public so the right-hand component's readiness can be checked against it.
    /// </summary>
    public bool ready;

    /// <summary>
    /// Hand position from the previous frame; each movement delta is measured from it.
    /// </summary>
    private Vector3 last = Vector3.zero;

    /// <summary>
    /// Button the ray was on last frame, so holding the ray on a button rotates only once; a frame
    /// where the ray hits nothing leaves it unchanged.
    /// </summary>
    private string selection = "none";

    public KinectPointController kpc;

    public Texture2D left_icon;
    public Texture2D right_icon;

    void OnGUI()
    {
        if (started)
        {
            // GUI y runs downward, so Screen.height minus the screen y flips it, and half the icon
            // size centres each icon on its cursor.
            Vector3 left_position = Camera.main.WorldToScreenPoint(transform.position);
            Vector3 right_position = Camera.main.WorldToScreenPoint(other.transform.position);

            GUI.DrawTexture(new Rect(
                left_position.x - left_icon.width / 2, 
                Screen.height - left_position.y - left_icon.height / 2, 
                left_icon.width, left_icon.height), 
                left_icon);

            GUI.DrawTexture(new Rect(
                right_position.x - right_icon.width / 2, 
                Screen.height - right_position.y - right_icon.height / 2, 
                right_icon.width, right_icon.height), 
                right_icon);
        }
    }
    
    // Use this for initialization
    void Start() {

    }

    void Update()
    {
        if (!started)
        {
            // Deactivation takes effect after this frame, so the rest of this Update still runs
            // once.
            if (kpc.Kinect_Disconnected)
            {
                gameObject.SetActive(false);
            }

            // compute the active range for this arm
            float length = (arm[0].transform.position - arm[1].transform.position).magnitude +
                           (arm[1].transform.position - arm[2].transform.position).magnitude;

            // compute the position our hand should be in
            var target = arm[0].transform.position + new Vector3(0, 0, -length);

            // Example: upper arm 0.3 and forearm 0.3 give length 0.6, a target 0.6 along -z from
            // the shoulder, and readiness when the hand is within 0.3 of it.
            if (Vector3.Distance(target, arm[2].transform.position) < length / 2.0f)
            {
                ready = true;
            }
            else
            {
                ready = false;
            }

            // Starting waits on both hands being ready.
            if (ready && other.ready)
            {
                started = true;
                other.started = true;

                other.CalculateMultipliers();

                // turn on the default pipe
                GetComponent<MeshRenderer>().enabled = true;

                // set the multipliers
                float depth = transform.position.z - Camera.main.transform.position.z;
                // Viewport (0, 0) at the cursor's depth is the bottom-left corner of the view in
                // world space.
                Vector3 min = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, depth));

                // Gain is the cursor's distance from the left or bottom view edge over (length -
                // 1), times 3; with a 2-unit distance and length 1.5 that is 2 / 0.5 * 3 = 12
                // units of cursor per unit of hand.
                xmultiplier = (transform.position.x - min.x) / (length - 1) * 3.0f;
                ymultiplier = (transform.position.y - min.y) / (length - 1) * 3.0f;

                // initialize last to the hand position
                last = arm[2].transform.position;
            }
        }
        else
        {
            // compute the delta vector
            var delta = arm[2].transform.position - last;

            // Vertical hand motion drives the cursor's z, and hand depth motion is ignored;
            // Translate applies this along the cursor's own axes.
            Vector3 transform_delta = new Vector3(delta.x * xmultiplier, 0, delta.y * ymultiplier);

            // apply it relative to our global coordinates
            transform.Translate(transform_delta);

            // update the position
            last = arm[2].transform.position;

            CheckSelect();
        }
    }

    void CheckSelect()
    {
        // Camera forward is unit length, so the ray starts an eighth of a unit ahead of the cursor
        // and points the same way.
        var shadow_raypoint = Camera.mainCamera.transform.forward;
        shadow_raypoint /= 8.0f;

        Ray shadow_ray = new Ray(transform.position + shadow_raypoint, Camera.mainCamera.transform.forward);

        Debug.DrawRay(shadow_ray.origin, shadow_ray.direction);

        RaycastHit hit;
        // The highlight and rotation position come from the right hand's screen point, while this
        // hand's ray picks the rotate button. The rotation takes the board point (x, z) that the
        // highlight finds under that screen point.
        Vector3 shadow_point = Camera.mainCamera.WorldToScreenPoint(other.transform.position);
        // For a perspective camera the ray's origin lies on the near plane under the right-hand
        // cursor; its x and z are used as the board position.
        Vector3 board_point = Camera.mainCamera.ScreenPointToRay(shadow_point).origin;

        // The highlight follows the right hand every frame, whether or not the ray hits anything.
        grid.KinectSetHighlight(shadow_point);

        if (Physics.Raycast(shadow_ray, out hit, 1000.0f))
        {
            if (hit.collider.gameObject == ccw)
            {
                if (selection != "ccw")
                {
                    Vector2 pos;
                    pos.x = board_point.x;
                    pos.y = board_point.z;

                    grid.KinectRotateCounterclockwise(pos);

                    Debug.Log("rotating counterclockwise");
                }
                selection = "ccw";
            }
            else if (hit.collider.gameObject == cw)
            {
                if (selection != "cw")
                {
                    Vector2 pos;
                    pos.x = board_point.x;
                    pos.y = board_point.z;

                    grid.KinectRotateClockwise(pos);

                    Debug.Log("rotating clockwise");
                }
                selection = "cw";
            }
            else
            {
                // Hitting any other collider rearms both buttons.
                selection = "none";
            }
        }
    }
}
