/*
 * Adds a constant force to any Drifter inside this trigger.
 */
using UnityEngine;

public class ForceField : MonoBehaviour {

	public Vector3 Force;
	public float Magnitude;

	void Start () 
	{

		// Keeps only Force's direction and scales it to Magnitude.
		Force.Normalize ();
		Force *= Magnitude;
	}

	private void OnTriggerStay (Collider c)
	{
		if (c.GetComponent<Drifter> () != null)
		{
			c.rigidbody.AddForce (Force);
		}
	}
}
