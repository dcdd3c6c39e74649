/*
 * Runs the core game loop. Every few seconds it spawns a lumberjack at a random spawner and gives
 * it a tree on its side of x = 0. It keeps the tree list and the important-tree count that trigger
 * the gui's Lose or Win. It also routes input: with the mouse, a click drops whatever mouseStatus
 * marks as held (1 a lumberjack, 2 a tree) or picks up a lumberjack; with hand tracking,
 * KinectSelect steps kinectSelection through lever states. lumberjack and mytree read and write
 * mouseStatus and held, and call ChooseTree, AddTree and RemoveTree.
 */
using UnityEngine;
using System.Collections.Generic;

public class erosion : MonoBehaviour
{
    public GameObject jack_prefab;
    public GameObject tree_prefab;
    public GameObject hLeft;
    public GameObject hRight;
    /// <summary>
    /// Starts above the 2-second threshold, so the first hand-tracking pickup is allowed at once;
    /// after that it counts only while lj_cd is set, which a drop turns on and a pickup turns off.
    /// </summary>
    private float lj_cd_count = 5;
    private bool lj_cd;
    public List<GameObject> spawners;
    public List<GameObject> trees;
    /// <summary>
    /// Kept in step with trees by AddTree, RemoveTree and mytree.Start; Update treats 0 as a loss
    /// and 10 or more as a win.
    /// </summary>
    public int important_tree_count = 0;
    public List<GameObject> jacks;
    public Transform lbound;
    public Transform rbound;
    float spawn_timer;
    public bool kinect = false;
    public int mouseStatus = 0;
    public GameObject held;
    public string kinectSelection = "none";

    void Start()
    {
        spawn_timer = 0;
    }

    void Update()
    {
        // Both checks run every frame, so Lose or Win is called again on each frame the count
        // stays in range.
        if (important_tree_count == 0)
        {
            gui gui = GetComponent<gui>();
            gui.Lose();
        }
        if (important_tree_count >= 10)
        {
            gui gui = GetComponent<gui>();
            gui.Win();
        }
        if (lj_cd)
        {
            lj_cd_count += Time.deltaTime;
        }
        // Seconds between lumberjacks: 5 with the mouse, 10 with hand tracking.
        int spawn_interval = 5;
        if (kinect)
        {
            spawn_interval = 10;
        }
        if (spawn_timer > spawn_interval)
        {
            // The int overload of Random.Range excludes its upper bound, so this picks spawners 0
            // to 3 and needs at least four in the list.
            GameObject spawner = spawners[Random.Range(0, 4)];
            GameObject jack = (GameObject)Instantiate(jack_prefab, spawner.transform.position, spawner.transform.rotation);
            bool success = ChooseTree(jack);
            if (success)
            {
                spawn_timer = 0;
            }
            else
            {
                // The timer is not reset on failure, so another spawn is tried on the next frame.
                Destroy(jack);
            }
        }
        else
        {
            spawn_timer = spawn_timer + Time.deltaTime;
        }
        if (kinect)
        {
            KinectSelect();
        }
        else
        {

            // A click first drops whatever is held, whatever the ray hit; only when nothing is
            // held does it pick up a lumberjack, found by "lj" in the hit object's name. All of
            // this needs the ray to hit some collider.
            if (Input.GetMouseButtonDown(0))
            {
                Ray mRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit mHit;

                if (Physics.Raycast(mRay, out mHit))
                {
                    if (mouseStatus == 1)
                    {
                        held.GetComponent<lumberjack>().DropLumberjack();
                    }
                    else if (mouseStatus == 2)
                    {
                        held.GetComponent<mytree>().DropTree();
                    }
                    else if (mHit.collider.gameObject.name.Contains("lj"))
                    {
                        mHit.collider.gameObject.GetComponent<lumberjack>().PickUp();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws random trees, up to 50 times, until one lies on the same side of x = 0 as the jack.
    /// For example, a jack at x = -3 accepts only trees with negative x, and anything exactly at x
    /// = 0 never matches. On success it sets the jack's target and adds it to jacks; on failure it
    /// changes nothing.
    /// </summary>
    public bool ChooseTree(GameObject jack)
    {
        if (trees.Count == 0)
        {
            return false;
        }

        GameObject tree = trees[Random.Range(0, trees.Count)];
        bool success = false;
        int count = 0;
        while (!success && count < 50)
        {
            if ((jack.transform.position.x > 0 && tree.transform.position.x > 0) || (jack.transform.position.x < 0 && tree.transform.position.x < 0))
            {
                success = true;
            }
            else
            {
                tree = trees[Random.Range(0, trees.Count)];
            }
            count++;
        }
        if (!success)
        {
            return false;
        }

        jack.GetComponent<lumberjack>().target_tree = tree;
        jacks.Add(jack);

        return true;
    }

    /// <summary>
    /// Places a new tree where a ray from the screen point meets the ground; nothing happens on a
    /// miss.
    /// </summary>
    public void SpawnTree(Vector3 screenpoint)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenpoint);
        // A layer mask: the ray hits layer 10, the ground, only.
        int ground_mask = 1 << 10;
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, ground_mask))
        {
            GameObject t = (GameObject)Instantiate(tree_prefab, hit.point, Quaternion.identity);
            // With the mouse the new tree sticks to the cursor until the next click; with hand
            // tracking it stays where it spawned and joins the trees now (its Start, which runs
            // later, counts it).
            if (!kinect)
            {
                t.GetComponent<mytree>().clicked = true;
                mouseStatus = 2;
                held = t;
            }
            else
            {
                AddTree(t);
            }
        }
    }

    /// <summary>
    /// Counts importance by the tree's current flag, so callers set it first, as DropTree does
    /// through ImportanceCheck. Adding the same tree twice lists and counts it twice.
    /// </summary>
    public void AddTree(GameObject t)
    {
        if (t == null)
        {
            return;
        }
        if (t.GetComponent<mytree>().important)
        {
            important_tree_count++;
        }
        trees.Add(t);
    }

    /// <summary>
    /// Lowers the count for an important tree even if it was not in the list.
    /// </summary>
    public void RemoveTree(GameObject t)
    {
        if (t.GetComponent<mytree>().important)
        {
            important_tree_count--;
        }
        trees.Remove(t);
    }

    /// <summary>
    /// The right hand is the pointer: a lumberjack under it is picked up, at most once per drop
    /// plus 2 seconds. The left hand works levers: entering tree_lever_up arms, then entering
    /// tree_lever_down spawns a tree at the right hand's screen point, and leaving the up area any
    /// other way disarms. Hand colour shows the state.
    /// </summary>
    void KinectSelect()
    {
        gui gui = GetComponent<gui>();
        Vector2 mouse = Camera.main.WorldToScreenPoint(hRight.transform.position);

        Ray dRay = Camera.main.ScreenPointToRay(mouse);
        RaycastHit dHit;

        if (Physics.Raycast(dRay, out dHit))
        {
            if (dHit.collider.gameObject.name.Contains("lj") && lj_cd_count > 2)
            {
                dHit.collider.gameObject.GetComponent<lumberjack>().PickUp();
                lj_cd = false;
                lj_cd_count = 0;
            }
        }

        Vector3 screenPoint = Camera.mainCamera.WorldToScreenPoint(hLeft.transform.position);

        // GUI rectangles have a top-left origin while screen points start bottom-left, hence
        // Screen.height - y. For example, on a 480-pixel screen a hand at y 400 tests GUI y 80,
        // inside tree_lever_up (15 to 115).
        if (kinectSelection != "tree_ready" && gui.tree_lever_up.Contains(new Vector2(screenPoint.x, Screen.height - screenPoint.y)))
        {
            kinectSelection = "tree_ready";
            hLeft.GetComponent<MeshRenderer>().material.color = Color.red;
        }
        else if (kinectSelection == "tree_ready" && gui.tree_lever_down.Contains(new Vector2(screenPoint.x, Screen.height - screenPoint.y)))
        {
            kinectSelection = "none";
            hLeft.GetComponent<MeshRenderer>().material.color = Color.blue;
            SpawnTree(mouse);
        }
        else if (kinectSelection == "tree_ready" && !gui.tree_lever_up.Contains(new Vector2(screenPoint.x, Screen.height - screenPoint.y)))
        {
            kinectSelection = "none";
            hLeft.GetComponent<MeshRenderer>().material.color = Color.black;
        }


        // The release lever runs the other way: arm in lumber_release_down, which sits just above
        // lumber_release_up, then move down into it to drop. Both levers share kinectSelection, so
        // arming the tree lever cancels an armed release.
        if (mouseStatus == 1)
        {
            if (kinectSelection != "lumber_release" && gui.lumber_release_down.Contains(new Vector2(screenPoint.x, Screen.height - screenPoint.y)))
            {
                kinectSelection = "lumber_release";
                hLeft.GetComponent<MeshRenderer>().material.color = Color.green;
            }
            else if (kinectSelection == "lumber_release" && gui.lumber_release_up.Contains(new Vector2(screenPoint.x, Screen.height - screenPoint.y)))
            {
                Debug.Log("dropping lumberjack");
                kinectSelection = "none";
                hLeft.GetComponent<MeshRenderer>().material.color = Color.blue;
                held.GetComponent<lumberjack>().DropLumberjack();
                // The pickup cooldown counts from this drop, since the pickup zeroed it.
                lj_cd = true;
            }
            else if (kinectSelection == "lumber_release" && !gui.lumber_release_down.Contains(new Vector2(screenPoint.x, Screen.height - screenPoint.y)))
            {
                kinectSelection = "none";
                hLeft.GetComponent<MeshRenderer>().material.color = Color.black;
            }
        }

    }
}
