/*
 * Keeps this object on the main camera, pointing straight down.
 */
using UnityEngine;

public class Rain : MonoBehaviour 
{
	void FixedUpdate ()
	{
		this.transform.position = Camera.main.transform.position;
		this.transform.rotation = Quaternion.Euler (90, 0, 0);
	}

}
