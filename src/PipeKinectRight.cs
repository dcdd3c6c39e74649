/*
 * Right-hand counterpart of the left-hand cursor: it runs the same readiness test each frame but
 * never starts itself. The left-hand component sets started and calls CalculateMultipliers, after
 * which hand motion moves this cursor, whose screen position the left-hand component uses for the
 * grid highlight and rotation point.
 */
using UnityEngine;

public class PipeKinectRight : MonoBehaviour
{
    public GameObject[] arm;

    public bool started;
    public bool ready;

    public KinectPointController kpc;

    private float xmultiplier = 1.0f;
    private float ymultiplier = 1.0f;

    private float arm_length = 1.0f;

    private Vector3 last = Vector3.zero;

    // Use this for initialization
    void Start() {

    }

    /// <summary>
    /// Must run when started is set, since it also resets last and shows the cursor; Update never
    /// does this here.
    /// </summary>
    public void CalculateMultipliers()
    {
        // set the multipliers
        float length = (arm[0].transform.position - arm[1].transform.position).magnitude +
                       (arm[1].transform.position - arm[2].transform.position).magnitude;

        float depth = transform.position.z - Camera.main.transform.position.z;
        // Viewport (1, 0) is the bottom-right corner, so x gain is measured from the right edge.
        Vector3 max = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, depth));

        // Negating makes the x gain positive when the cursor is left of the right edge: cursor x
        // 1, edge x 3, length 1.5 gives -(1 - 3) / 0.5 * 3 = 12.
        xmultiplier = -(transform.position.x - max.x) / (length - 1) * 3.0f;
        ymultiplier = (transform.position.y - max.y) / (length - 1) * 3.0f;

        // initialize last to the hand position
        last = arm[2].transform.position;

        GetComponent<MeshRenderer>().enabled = true;
    }

    void Update()
    {
        if (!started)
        {
            if (kpc.Kinect_Disconnected)
            {
                gameObject.SetActive(false);
            }
            // compute the active range for this arm
            float length = (arm[0].transform.position - arm[1].transform.position).magnitude +
                           (arm[1].transform.position - arm[2].transform.position).magnitude;

            // compute the position our hand should be in
            var target = arm[0].transform.position + new Vector3(0, 0, -length);

            // Same test as the left hand: the hand must lie within half the arm length of a point
            // one arm length along -z from arm[0].
            if (Vector3.Distance(target, arm[2].transform.position) < length / 2.0f)
            {
                ready = true;
            }
            else
            {
                ready = false;
            }

        }
        else
        {
            // compute the delta vector
            var delta = arm[2].transform.position - last;

            Vector3 transform_delta = new Vector3(delta.x * xmultiplier, 0, delta.y * ymultiplier);

            // apply it relative to our global coordinates
            transform.Translate(transform_delta);

            // update the position
            last = arm[2].transform.position;
        }
    }
}
