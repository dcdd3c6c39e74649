/*
 * Controls one tree. An uncarried tree counts itself as important in Start if it stands between
 * erosion's lbound and rbound in x. A tree carried by the mouse follows the pointer over the
 * ground until DropTree settles its importance and registers it through AddTree.
 */
using UnityEngine;

public class mytree : MonoBehaviour
{
    erosion emaster;
    public bool clicked = false;
    public bool important = false;

    void Start()
    {
        emaster = Camera.main.GetComponent<erosion>();
        // A tree carried by the mouse is counted where it is dropped, by DropTree and AddTree.
        if (!clicked && ImportanceCheck())
        {
            emaster.important_tree_count++;
        }
    }

    void Update()
    {
        if (clicked)
        {
            print("moving tree");
            Ray ray;
            if (emaster.kinect)
            {
                Vector2 mouse = Camera.main.WorldToScreenPoint(emaster.hRight.transform.position);
                ray = Camera.main.ScreenPointToRay(mouse);
            }
            else
            {
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            }
            int ground_mask = 1 << 10;
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, Mathf.Infinity, ground_mask))
            {
                transform.position = new Vector3(hit.point.x, transform.position.y, hit.point.z);
            }
        }
    }

    public void DropTree()
    {
        clicked = false;
        emaster.mouseStatus = 0;
        emaster.held = null;
        // This must run before AddTree, which counts the tree by the flag it sets.
        ImportanceCheck();
        emaster.AddTree(gameObject);
        
    }

    public bool ImportanceCheck()
    {
        // The bounds are exclusive, so a tree exactly on either one is not important; the flag is
        // stored as well as returned.
        important = false;
        if (transform.position.x > emaster.lbound.position.x)
        {
            if (transform.position.x < emaster.rbound.position.x)
            {
                important = true;
            }
        }
        return important;
    }
}
