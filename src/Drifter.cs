/*
 * Floating physics for the player droplet. The first FixedUpdate builds Areas from every Node and
 * collects them. Each later physics step keeps a moving average of displacement and finds the area
 * under the droplet. Below that area's plane it switches to water drag, buoyancy and current;
 * otherwise it uses plain gravity. Sustained contact with obstacles or terrain fills a timer that
 * unsticks or respawns the droplet. positionPrev is also read by FollowCamera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Drifter : MonoBehaviour 
{
	public float buoyancy = 0.5f;
	public float angularDrag = 0.05f;
	public float aqueousAngularDrag = 0.5f;

	[HideInInspector]
	public Vector3 positionPrev;

	/// <summary>
	/// Rate per second at which collisionTimer drains; it also adds an extra 10% to the gain while
	/// touching.
	/// </summary>
	private float collisionDecay = 0.1f;
	private bool wasSubmerged;
	private float collisionTimer;
	private const int recentMovementCount = 30;
	/// <summary>
	/// Holds the last 30 per-step displacements, and recentMovement is their mean.
	/// </summary>
	private Queue<Vector3> recentMovementQueue = new Queue<Vector3> ();
	private Vector3 recentMovement = Vector3.zero;
	private float recentMovementThreshold = 2;

	public float BaseSpeed = 4;

	private Area[] areas;
	private Area lastArea;

	// Use this for initialization
	void Start()
	{
		positionPrev = transform.position;
		Physics.IgnoreLayerCollision(11, 14);
	}
	
	void FixedUpdate () 
	{
		// Only the first physics step gets here: each Node with a childLeft creates one Area, and
		// no movement is handled on this step.
		if (areas == null)
		{
			// Restore Areas
			
			Node[] nodes = GameObject.FindObjectsOfType(typeof(Node)) as Node[];
			foreach (Node node in nodes)
			{
				node.CreateArea ();
			}

			areas = GameObject.FindSceneObjectsOfType(typeof(Area)) as Area[];

		}
		else
		{
			Vector3 diff = transform.position - positionPrev;
			
			// The queue is filled only once, with copies of the first diff, so the average starts
			// equal to it.
			while (recentMovementQueue.Count < recentMovementCount)
			{
				recentMovementQueue.Enqueue (diff);
				recentMovement = diff;
			}
			
			Vector3 oldDiff = recentMovementQueue.Dequeue ();
			recentMovementQueue.Enqueue (diff);
			// Updates the mean without re-summing. For example, 30 entries of (1,0,0) plus a new
			// (4,0,0) gives 1 + 3/30 = 1.1.
			recentMovement += (diff - oldDiff) / recentMovementCount;

			Area area = FindContainingArea ();
			if (area)
			{
				lastArea = area;
			}
			
			if (area && !area.plane.GetSide (transform.position))
			{
				rigidbody.useGravity = false;
				rigidbody.drag = 0.5f;
				rigidbody.angularDrag = aqueousAngularDrag;

				if (!wasSubmerged)
				{
					rigidbody.velocity = new Vector3 (rigidbody.velocity.x, rigidbody.velocity.y * 0.65f, rigidbody.velocity.z);
				}

				wasSubmerged = true;
				
				// Depth is positive below the plane. The lift factor ramps from 0 at the surface
				// to buoyancy at 15 units deep, so at a depth of 7.5 with buoyancy 0.5 the upward
				// force is 0.25 of the droplet's weight.
				float magnitude = -area.plane.GetDistanceToPoint (transform.position);
				float coefficient = Mathf.Min(15f, magnitude) / 15f * buoyancy;
				rigidbody.AddForce (-Physics.gravity * rigidbody.mass * coefficient);
				
				// Force equals the flow direction times BaseSpeed times the flow scale, so at most
				// 4 × 3 = 12.
				Vector2 current = area.GetCurrent (Flatten ()) * BaseSpeed * area.GetFlowScale ();

				
				rigidbody.AddForce (new Vector3 (current.x, 0f, current.y));
				
			}
			else
			{
				rigidbody.useGravity = true;
				rigidbody.drag = 0f;
				rigidbody.angularDrag = angularDrag;

				if (wasSubmerged)
				{
					// Leaving the water cancels vertical speed.
					rigidbody.velocity = new Vector3 (rigidbody.velocity.x, rigidbody.velocity.y * 0f, rigidbody.velocity.z);
				}

				wasSubmerged = false;
			}

			collisionTimer = Mathf.Max (0, collisionTimer - collisionDecay * Time.deltaTime);
			// positionPrev is assigned after a WaitForFixedUpdate rather than immediately.
			StartCoroutine (UpdatePositionPrev (transform.position));
		}


	}
	
	private IEnumerator UpdatePositionPrev (Vector3 ppos)
	{
		yield return new WaitForFixedUpdate ();
		positionPrev = ppos;
	}

	void OnCollisionStay (Collision c)
	{
		if (c.gameObject.tag == "Obstacle" || c.gameObject.tag == "Terrain")
		{
			// Holding S or Down pauses the stuck timer. The gain of 1.1 per second and the decay
			// of 0.1 per second net to about 1 per second, so the trigger fires after roughly 2.5
			// s of contact.
			if (!Input.GetKey (KeyCode.S) && !Input.GetKey (KeyCode.DownArrow))
			{
				collisionTimer += Time.deltaTime * (1f + collisionDecay);

				if (collisionTimer >= 2.5f)
				{
					// Touching an obstacle always unsticks. Touching terrain respawns the droplet
					// only if its average step movement is under 2.
					if (c.gameObject.tag == "Obstacle")
					{
						collisionTimer = 0f;
						StartCoroutine (Unstick ());
					}
					else if (recentMovement.magnitude < recentMovementThreshold)
					{
						collisionTimer = 0f;
						StartCoroutine (Respawn ());
					}
				}
			}
		}
	}

	/// <summary>
	/// Finishes on its first step, placing the droplet 5 units above the area's center.
	/// </summary>
	private IEnumerator Respawn ()
	{
		// Over no area, the droplet goes back to the area it was last over.
		transform.position = (this.FindContainingArea () ?? lastArea).center + new Vector3 (0f, 5f, 0f);
		yield break;
	}

	private IEnumerator Unstick ()
	{
		// Turns off every Obstacle collider for 5 s, then re-enables the same set that was
		// gathered here.
		GameObject[] gos = GameObject.FindGameObjectsWithTag ("Obstacle");
		foreach (GameObject go in gos)
		{
			go.collider.enabled = false;
		}
		yield return new WaitForSeconds (5f);
		foreach (GameObject go in gos)
		{
			go.collider.enabled = true;
		}
	}
	

	public Vector2 Flatten ()
	{
		return new Vector2 (transform.position.x, transform.position.z);
	}
	
	private Area FindContainingArea ()
	{
		// The first area in array order whose outline contains the droplet's XZ position wins.
		foreach (Area a in areas)
		{
			if (a.polygon.Contains (Flatten ()))
			{
				return a;
			}
		}
		return null;
	}
}
