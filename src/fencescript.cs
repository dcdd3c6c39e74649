/*
 * Handles one fence slot. While bought fences are waiting, its own renderer shows as a preview. A
 * click spends one bought fence and shows the child meshes instead of the preview. It also turns
 * the collider into a trigger that cows react to, and adds to the placed count that riverscript
 * checks for ten.
 */
using UnityEngine;
using System;

public class fencescript : MonoBehaviour {
    private riverscript river;

    private Boolean placed = false;
	// Use this for initialization
	private void Start () {
        river = GameObject.Find("river").GetComponent<riverscript>();
	}
	
	// Update is called once per frame
    private void Update() {
        // After placement neither branch runs, so the renderer stays as OnMouseDown left it.
        if (river.fences_to_be_placed > 0 && !placed)
            GetComponent<MeshRenderer>().enabled = true;
        else if (river.fences_to_be_placed == 0 && !placed)
            GetComponent<MeshRenderer>().enabled = false;

    }
    private void OnMouseDown() {
        Debug.Log("fence on mouse down"+Time.time);
        if (!placed && river.fences_to_be_placed > 0) {
            MeshRenderer[] fence_arr = GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer fence in fence_arr) {
                fence.enabled = true;
            }

            GetComponent<MeshRenderer>().enabled = false;
            GetComponent<Collider>().enabled = true;
            GetComponent<Collider>().isTrigger = true;

            river.fences_to_be_placed--;
            river.fences ++;
            placed = true;
        }

    }

}
