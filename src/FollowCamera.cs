/*
 * Third-person camera for the Drifter. Each physics step it averages the target's displacement
 * over 30 steps into a horizontal heading and turns its offset toward that heading. It then moves
 * toward the target plus the offset at a bounded speed, sweeping its rigidbody so it stops at
 * colliders. Each frame it sets fog colour and density from its depth below the plane of the area
 * under it. Start makes the river mesh render from both sides.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FollowCamera : MonoBehaviour 
{
	public Drifter target;
	
	
	/// <summary>
	/// 1.5 units above and 3 units behind the target, measured along the drift heading.
	/// </summary>
	private Vector3 targetOffset = new Vector3 (0f, 1.5f, -3f);
	private Quaternion offsetRotation;
	public float rotationSpeed = 0.05f;
	public float offsetRotationSpeed = 10f;
	public float moveSpeed = 0.45f;
	public float maxDist = 10f;
	
	public Color colorWater = new Color (0.35f, 0.45f, 0.5f, 0.35f);
	public Color colorDefault = new Color (0.5f, 0.5f, 0.5f, 0.5f);
	public float densityWater = 0.1f;
	public float densityDefault = 0.01f;
	/// <summary>
	/// Depth over which the water fog ramps up to full density.
	/// </summary>
	private float transitionDistance = 2.5f;

	private Area[] areas;

	private bool decrFog = false;
	public GameObject river;

	private Queue<Vector3> diffQueue = new Queue<Vector3> ();
	private int diffCount = 30;
	private Vector3 diffAvg;

	private bool inverted = false;

	private int[] tnorm;
	private int[] tinv;

	// Use this for initialization
	void Start () 
	{
		transform.position = target.transform.position + targetOffset;
		offsetRotation = Quaternion.identity;

		areas = GameObject.FindSceneObjectsOfType(typeof(Area)) as Area[];

		RenderSettings.fog = true;

		tnorm = river.GetComponent<MeshFilter> ().mesh.GetTriangles (0);
		tinv  = river.GetComponent<MeshFilter> ().mesh.GetTriangles (0);

		// Swapping the first and third index of each triangle reverses its winding, so (0,1,2)
		// becomes (2,1,0). Merging the reversed and the original triangles into submesh 0 shows
		// the river surface from above and below.
		for (int i = 0; i < tinv.Length; i += 3)
		{
			int temp = tinv[i];
			tinv[i] = tinv[i + 2];
			tinv[i + 2] = temp;
		}

		int[] tmerged = new int[tnorm.Length + tinv.Length];
		tinv.CopyTo (tmerged, 0);
		tnorm.CopyTo(tmerged, tinv.Length);

		river.GetComponent<MeshFilter> ().mesh.SetTriangles (tmerged, 0);
	}
	
	void FixedUpdate () 
	{
		// Drifter only creates Areas in its first FixedUpdate, which can come after this Start, so
		// the lookup is retried while the list is empty.
		if (areas.Length == 0)
		{
			areas = GameObject.FindSceneObjectsOfType(typeof(Area)) as Area[];
		}
		
		Vector3 diff = target.transform.position - target.positionPrev;
		
		while (diffQueue.Count < diffCount)
		{
			diffQueue.Enqueue (diff);
			diffAvg = diff;
		}
		
		Vector3 oldDiff = diffQueue.Dequeue ();
		diffQueue.Enqueue (diff);
		// Running mean of the queued displacements; the queue holds 30 entries here.
		diffAvg += (diff - oldDiff) / diffQueue.Count;
		
		Vector3 drift = diffAvg;
		drift.y = 0;
		drift.Normalize ();
		
		Quaternion driftRotation;
		// If there is no horizontal drift, identity is used, which places the offset behind the
		// target along world +Z.
		if (drift != Vector3.zero)
		{
			driftRotation = Quaternion.LookRotation(drift);
		}
		else
		{
			driftRotation = Quaternion.identity;
		}
		
		// The offset's heading turns at most 10 degrees per step.
		offsetRotation = Quaternion.RotateTowards(offsetRotation, driftRotation, offsetRotationSpeed);
		
		// The aim direction is taken from the camera's position before this step's move.
		Quaternion fauxRotation = Quaternion.LookRotation(target.transform.position - this.transform.position);
				
		
		Vector3 adjustedOffset = offsetRotation * targetOffset;
		
		// The camera moves at most 0.45 units per step.
		Vector3 updateVector = Vector3.MoveTowards(this.transform.position, target.transform.position + adjustedOffset, moveSpeed);
		
		RaycastHit raycastHit;
		
		if (this.rigidbody.SweepTest (updateVector - this.transform.position, out raycastHit, (updateVector - this.transform.position).magnitude))
		{
			Debug.DrawRay(transform.position, raycastHit.point - transform.position, Color.cyan, 5f);
			transform.position = raycastHit.point;
			
			// Squared distances are compared against 10 × 10 = 100. If the hit point is too far,
			// the camera jumps to the target and sweeps back toward the hit, landing where that
			// sweep stops.
			if ((transform.position - target.transform.position).sqrMagnitude > maxDist * maxDist)
			{
				transform.position = target.transform.position;
				this.rigidbody.SweepTest ((raycastHit.point - target.transform.position).normalized, out raycastHit);
				transform.position = raycastHit.point;
			}
		}
		else
		{
			transform.position = updateVector;
		}
		
		// Turns at most 0.05 degrees per step toward the target.
		transform.rotation = Quaternion.RotateTowards(transform.rotation, fauxRotation, rotationSpeed);
	}

	

	// Constraints
	public Vector2 Flatten ()
	{
		return new Vector2 (transform.position.x, transform.position.z);
	}
	
	private Area FindContainingArea ()
	{
		foreach (Area a in areas)
		{
			if (a.polygon.Contains (Flatten ()))
			{
				return a;
			}
		}
		return null;
	}

	private void Update ()
	{
		if (decrFog) {
			// Thins the default fog by 0.001 per second until it reaches zero.
			if (densityDefault > 0)
				densityDefault -= 0.001f * Time.deltaTime;
			RenderSettings.fogDensity = densityDefault;
		}

		Area camera_area = this.FindContainingArea ();

		// With no area under the camera, the fog keeps its current settings.
		if (camera_area == null)
		{
			return;
		}
		
		float zoffset = camera.nearClipPlane;
		float height = 2f * camera.nearClipPlane * Mathf.Tan (camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
		float width = height * camera.aspect;
		
		Vector3 botleft = transform.position + transform.rotation * new Vector3 (-width / 2f, -height / 2f, zoffset);
		Vector3 botright = transform.position + transform.rotation * new Vector3 (width / 2f, -height / 2f, zoffset);
		
		Vector3 topleft = transform.position + transform.rotation * new Vector3 (-width / 2f, height / 2f, zoffset);
		Vector3 topright = transform.position + transform.rotation * new Vector3 (width / 2f, height / 2f, zoffset);
		
		float d1, d2, d3, d4;
		//Note: booleans are hold-overs from author's old methodology
		bool b1 = camera_area.plane.Raycast(new Ray (botleft, Vector3.down), out d1);
		bool b2 = camera_area.plane.Raycast(new Ray (botright, Vector3.down), out d2);
		bool b3 = camera_area.plane.Raycast(new Ray (topleft, Vector3.down), out d3);
		bool b4 = camera_area.plane.Raycast(new Ray (topright, Vector3.down), out d4);
		
		// Positive when the camera is below the area's plane.
		float dist = -camera_area.plane.GetDistanceToPoint(transform.position);
		if (!camera_area.plane.GetSide(transform.position))
		{
			// For example, 1 unit deep gives t = 0.4 and a water fog density of 0.04.
			float t = Mathf.Min (1f,dist / transitionDistance);
			
			RenderSettings.fogColor = colorWater;
			RenderSettings.fogDensity = densityWater * t;
			
			if (!inverted)
			{
				inverted = true;
			}
		}
		else
		{
			RenderSettings.fogColor = colorDefault;
			RenderSettings.fogDensity = densityDefault;

			if (inverted)
			{
				inverted = false;
			}
		}
	}

	/// <summary>
	/// Switches on the gradual thinning of the default fog; nothing here switches it off.
	/// </summary>
	public void decreaseFog() {
		decrFog = true;
	}
}
