/*
 * Moves one lumberjack. While carried it follows the pointer (mouse or right hand) across the
 * ground; otherwise it walks straight at its target tree, and without one it asks erosion for a
 * new tree or destroys itself. Touching its target removes both from erosion's lists and the
 * scene. PickUp and DropLumberjack, called from erosion, switch carrying on and off and set
 * erosion's mouseStatus and held.
 */
using UnityEngine;
using System.Collections.Generic;

public class lumberjack : MonoBehaviour
{
    erosion emaster;
    public GameObject target_tree;
    bool clicked = false;

    void Start()
    {
        emaster = Camera.mainCamera.GetComponent<erosion>();
    }

    void Update()
    {
        if (clicked)
        {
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
                // Only x and z come from the ground hit; the lumberjack keeps its own height.
                transform.position = new Vector3(hit.point.x, transform.position.y, hit.point.z);
            }
        }
        else if (target_tree != null)
        {
            Vector3 target_position = new Vector3(target_tree.transform.position.x, transform.position.y, target_tree.transform.position.z);
            transform.LookAt(target_position);
            // A fixed step per frame, so walking speed depends on frame rate.
            transform.Translate(0, 0, .2f);
        }
        else
        {
            bool success = emaster.ChooseTree(gameObject);
            if (!success)
            {
                Destroy(gameObject);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == target_tree)
        {
            emaster.RemoveTree(target_tree);
            emaster.jacks.Remove(gameObject);
            Destroy(target_tree);
            Destroy(gameObject);
        }
    }

    void OnTriggerStay(Collider other)
    {
        // Handling Stay as well as Enter catches a target that was already overlapping when it was
        // assigned, such as after a drop beside it.
        if (other.gameObject == target_tree)
        {
            print("double checked");
            emaster.RemoveTree(target_tree);
            emaster.jacks.Remove(gameObject);
            Destroy(target_tree);
            Destroy(gameObject);
        }
    }

    public void PickUp()
    {
        clicked = true;
        // With the target cleared, a drop that finds no tree within range leaves Update to call
        // ChooseTree.
        target_tree = null;
        emaster.mouseStatus = 1;
        emaster.held = gameObject;
    }

    public void DropLumberjack()
    {
        List<GameObject> trees = emaster.trees;
        // Takes the first tree in list order within 25 units, not the nearest one.
        for (int i = 0; i < trees.Count; i++)
        {
            float distance = Vector3.Distance(trees[i].transform.position, transform.position);
            if (distance < 25)
            {
                target_tree = trees[i];
                break;
            }
        }
        clicked = false;
        emaster.mouseStatus = 0;
        emaster.held = null;

    }
}
