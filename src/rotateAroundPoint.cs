/*
 * Spins this object about its local Y axis at five degrees per second.
 */
using UnityEngine;

public class rotateAroundPoint : MonoBehaviour {
	void Start () {
	
	}
	void Update () {
		transform.Rotate(0, Time.deltaTime * 5, 0);
	}
}
