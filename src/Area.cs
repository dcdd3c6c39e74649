/*
 * Models one stretch of water as the region between an upstream row of nodes (ins) and a
 * downstream row (outs). From those node positions it derives a centroid, a surface plane and an
 * XZ outline polygon. Each is computed on first read and then cached, so Initialize must run
 * before any of them is read, and later node movement is not picked up. GetCurrent and
 * GetFlowScale are recomputed on every call and give the current's direction and strength.
 */
using UnityEngine;
using System.Collections.Generic;

public class Area : MonoBehaviour 
{
	private Vector3 _center;
	private bool _has_center;
	private Plane _plane;
	private bool _has_plane;
	private Polygon _polygon;
	private List<Node> ins = new List<Node> ();
	private List<Node> outs = new List<Node> ();

	public Vector3 center
	{
		get
		{
			if (!_has_center)
			{
				Vector3 c = Vector3.zero;
				foreach (Node n in ins)
				{
					c += n.transform.position;
				}

				foreach (Node n in outs)
				{
					c += n.transform.position;
				}

				// Centroid of every node, ins and outs together. With no nodes at all, this
				// divides by zero.
				_center = c/(ins.Count + outs.Count);

				_has_center = true;
			}

			return _center;
		}
	}

	public Plane plane
	{
		get
		{
			if (!_has_plane)
			{
				_plane = GenerateBestFitPlane();
				_has_plane = true;
			}

			return _plane;
		}
	}

	public Polygon polygon
	{
		get
		{
			if (_polygon == null)
			{
				_polygon = GenerateFlattenedPolygon();
			}

			return _polygon;
		}
	}

	private Polygon GenerateFlattenedPolygon ()
	{
		// Vertices are projected onto XZ, with the ins first and then the outs. Node.CreateArea
		// reverses the ins, so this order walks the boundary as a single loop.
		Vector2[] vertices = new Vector2[ins.Count + outs.Count];

		int i = 0;
		foreach (Node n in ins)
		{
			vertices[i++] = new Vector2(n.transform.position.x, n.transform.position.z);
		}
		foreach (Node n in outs)
		{
			vertices[i++] = new Vector2(n.transform.position.x, n.transform.position.z);
		}

		return new Polygon (vertices);
	}

	private Plane GenerateBestFitPlane ()
	{
		Matrix4x4 h = new Matrix4x4 ();
		
		Vector3 s = Vector3.zero;
		foreach (Node n in ins)
		{
			s += n.transform.position;
		}
		foreach (Node n in outs)
		{
			s += n.transform.position;
		}
		
		h [0, 0] = s.x * s.x;
		h [0, 1] = s.x * s.y;
		h [0, 2] = s.x;

		h [1, 0] = s.x * s.y;
		h [1, 1] = s.y * s.y;
		h [1, 2] = s.y;

		h [2, 0] = s.x;
		h [2, 1] = s.y;
		
		h [2, 2] = ins.Count + outs.Count;
		
		h[0, 3] = 0f;
		h[1, 3] = 0f;
		h[2, 3] = 0f;
		
		h[3, 0] = 0f;
		h[3, 1] = 0f;
		h[3, 2] = 0f;
		h[3, 3] = 1f;
		
		Matrix4x4 i = h.inverse;
		Vector4 p = new Vector4 (s.x * s.z, s.y * s.z, s.z, 1f);
		
		Vector4 v = i * p;
		
		float x, z;
		x = 0f;
		z = 0f;
		Vector3 p1 = new Vector3 (x, z, x * v[0] + z * v[1] + v[2]);
		x = 1f;
		z = 0f;
		Vector3 p2 = new Vector3 (x, z, x * v[0] + z * v[1] + v[2]);
		x = 0f;
		z = 1f;
		Vector3 p3 = new Vector3 (x, z, x * v[0] + z * v[1] + v[2]);

		Plane result = new Plane(p1, p2, p3);
		// The returned plane passes through the first two in nodes and the first out node, so it
		// needs at least two ins and one out.
		result = new Plane (ins [0].transform.position, ins [1].transform.position, outs [0].transform.position);
		
		// Swapping two of the points reverses the winding and flips the normal, so the returned
		// normal never points downward. Callers treat GetSide false as underwater.
		if (result.normal.y < 0f)
		{
			result = new Plane (p1, p3, p2);
			result = new Plane (ins [0].transform.position, outs [0].transform.position, ins [1].transform.position);
		}
		
		return result;
	}

	// Use this for initialization
	public void Initialize (List<Node> ins, List<Node> outs) 
	{
		this.ins = ins;
		this.outs = outs;
	}
	
	public Vector2 GetCurrent (Vector2 pos)
	{
		// ci and co are separate centroids for the in row and the out row.
		Vector3 ci = Vector3.zero, co = Vector3.zero;
		
		foreach (Node n in ins)
		{
			ci += n.transform.position;
		}
		foreach (Node n in outs)
		{
			co += n.transform.position;
		}
		
		ci /= ins.Count;
		co /= outs.Count;
		
		// Gives the horizontal direction from the in centroid to the out centroid. For example, ci
		// (0,0,0) and co (0,0,10) give (0,1).
		return new Vector2(co.x - ci.x, co.z - ci.z).normalized;
	}
	
	/// <summary>
	/// Ratio of the in-row length to the out-row length, clamped to 0.6..3, so narrower outflow
	/// speeds the current. With one out node the out-row length is 0 and the ratio becomes
	/// infinite, then clamps to 3.
	/// </summary>
	public float GetFlowScale ()
	{
		// Each row length is the sum of distances between consecutive nodes in list order. For
		// example, ins at x 0, 2 and 4 give 4, and outs at 0 and 1 give 1, so the ratio of 4
		// clamps to 3.
		float inLength = 0f, outLength = 0f;
		
		Vector3? prev = null;
		
		foreach (Node n in ins)
		{
			if (prev != null)
			{
				inLength += Vector3.Distance (n.transform.position, (Vector3)prev);
			}
			prev = n.transform.position;
		}
		
		prev = null;
		
		foreach (Node n in outs)
		{
			if (prev != null)
			{
				outLength += Vector3.Distance (n.transform.position, (Vector3)prev);
			}
			prev = n.transform.position;
		}
		
		return Mathf.Clamp (inLength / outLength, 0.6f, 3f);
	}
	
	void Start () 
	{
		// Hides the generated Area components from the editor's hierarchy and inspector.
		this.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector;
	}
	
	void Update () 
	{
		
	}
}
