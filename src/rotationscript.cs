/*
 * Spins this object about its local Y axis at four degrees per second.
 */
using UnityEngine;

public class rotationscript : MonoBehaviour {
	void Start () {
	}
	void Update () {
		transform.Rotate (0, Time.deltaTime * 4, 0);
	}
}
