/*
 * Moves a cow sideways each frame and turns it half round when it is clicked, when it enters the
 * river trigger or when it touches a placed fence. On spawn it faces away from the object named
 * river if it starts on the far side. Entering the river adds 10 to the river's pollution. The
 * first click has a 65 in 100 chance of dropping a poop prefab.
 */
using UnityEngine;
using System;
using System.Linq;
using Random = UnityEngine.Random;

public class cowscript : MonoBehaviour {
    private GameObject river;
    public GameObject poop;
    private float speed = 3;
    
    private Boolean turned = false;
	// Use this for initialization
	private void Start () {
        river = GameObject.Find("river");
        if (transform.position.x > river.transform.position.x) {
            transform.Rotate(0, 180, 0);
        }
	}
    public void OnMouseDown() {
        if (!turned) {
            turned = true;
            if (Random.Range(0, 100) < 65)
                Poop();
            transform.Rotate(0, -180, 0);
        }
    }

    public void Poop() {
        Debug.Log("pooping...");
        Instantiate(poop, transform.position, transform.rotation);
    }
	// Update is called once per frame
	void Update () {
	    // Any positive y angle, such as 180 after one half turn, moves it along the opposite
	    // direction and colours it red; otherwise it moves the other way and is white.
	    if (transform.rotation.eulerAngles.y > 0) {
            transform.Translate(-1*transform.right * Time.deltaTime * speed);
	        GetComponent<MeshRenderer>().material.color = Color.red;
	    }
        else {
            transform.Translate(transform.right * Time.deltaTime * speed);
            GetComponent<MeshRenderer>().material.color = Color.white;
        }

	}

    void OnTriggerEnter(Collider col) {
        if (col.gameObject.name.Contains("river")) {
            col.GetComponent<riverscript>().pollution += 10;
            Debug.Log("turning at river...");
            transform.Rotate(0, -180, 0);
            turned = true;
        } if (col.gameObject.name.Contains("fence")) {
            Boolean placed = false;
            // The fence counts as placed when any of its renderers is enabled, and
            // GetComponentsInChildren includes the fence's own renderer.
            MeshRenderer[] meshRenderers = col.gameObject.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer meshRenderer in meshRenderers) {
                if (meshRenderer.enabled)
                    placed = true;
            }
            if (placed) {
                transform.Rotate(0, -180, 0);
                turned = true;
            }
            
        }
    }
}
