/*
 * Reloads DemoScene when something named droplet collides with this object.
 */
using UnityEngine;

public class Restarter : MonoBehaviour {
	void Start () {
		
	}
	void Update () {
		
	}
	void OnCollisionEnter(Collision c){
		if(c.gameObject.name == "droplet"){
			Application.LoadLevel("DemoScene");
		}
	}
}
