/*
 * A hexagonal tile with six edge joints that carry pipe segments. PipeTilePickup puts joints on
 * the edge midpoints and builds segments from serialized per-edge ids: edges sharing an id become
 * one pipe, optionally through a middle joint with flow. Rotating turns the tile 60 degrees and
 * cycles the joint references, so each side property names the joint now on that side.
 * PipeTilePickup draws its segments relative to its transform, while PipeTilePlaced draws them at
 * the world origin and picks a random material.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PipeTile : MonoBehaviour {
	/* Shape of this tile */
	public static readonly int Sides = 6;
	public static readonly float CircumRadius = 0.5f;

	public static float Apothem {
		// Centre-to-edge-midpoint distance: 0.5 * cos(30 degrees), about 0.433.
		get { return CircumRadius * Mathf.Cos(Mathf.PI / Sides); }
	}

	/* Joints connections for this tile */
	public bool FixedRotation;
	
	private PipeJoint _E;
	private PipeJoint _NE;
	private PipeJoint _NW;
	private PipeJoint _W;
	private PipeJoint _SW;
	private PipeJoint _SE;

	/* Segments that belong to this tile */
	public List<PipeSegment> Segments = new List<PipeSegment>();

	public PipeJoint E {
		get { return _E; }
		set { _E = value; }
	}

	public PipeJoint NE {
		get { return _NE; }
		set { _NE = value; }
	}
	
	public PipeJoint NW {
		get { return _NW; }
		set { _NW = value; }
	}

	public PipeJoint W {
		get { return _W; }
		set { _W = value; }
	}

	public PipeJoint SW {
		get { return _SW; }
		set { _SW = value; }
	}

	public PipeJoint SE {
		get { return _SE; }
		set { _SE = value; }
	}
}

public class PipeTilePickup : PipeTile {
	[SerializeField] private int Eid;
	[SerializeField] private int NEid;
	[SerializeField] private int NWid;
	[SerializeField] private int Wid;
	[SerializeField] private int SWid;
	[SerializeField] private int SEid;
	
	/// <summary>
	/// An edge id equal to Mid routes that group through a centre joint whose flow is Mflow.
	/// </summary>
	[SerializeField] private int Mid;
	[SerializeField] private float Mflow;

	void Awake() {
		// Calculate the initial X,Y position of joints
		float x = 0.0f;
		float y = 0.0f;
		
		E = PipeJoint.Create(new Vector2(x + Apothem, y), true);
		// 0.375 equals Apothem * sin(60 degrees), so every joint sits Apothem from the centre on
		// an edge midpoint; north is negative y.
		NE = PipeJoint.Create(new Vector2(x + Apothem/2, y - CircumRadius*.75f), true);
		NW = PipeJoint.Create(new Vector2(x - Apothem/2, y - CircumRadius*.75f), true);
		W = PipeJoint.Create(new Vector2(x - Apothem, y), true);
		SW = PipeJoint.Create(new Vector2(x - Apothem/2, y + CircumRadius*.75f), true);
		SE = PipeJoint.Create(new Vector2(x + Apothem/2, y + CircumRadius*.75f), true);

		// Must come after the joints exist, because MakeSegments reads them.
		Generate();
	}

	public void RotateRandom() {
		// The int Range excludes the maximum, giving 0 to 5 turns.
		int turns = UnityEngine.Random.Range(0, Sides);
		for (int i = 0; i < turns; i++) {
			RotateRight();
		}
	}

	public void RotateLeft() {
		if (FixedRotation) {
			return;
		}

		transform.Rotate(new Vector3(0.0f, -60.0f, 0.0f));

		// Each side takes the joint from the next side counterclockwise; the joints keep their
		// positions and turn with the transform.
		PipeJoint tmp = E;
		E = NE;
		NE = NW;
		NW = W;
		W = SW;
		SW = SE;
		SE = tmp;
	}
	
	public void RotateRight() {
		if (FixedRotation) {
			return;
		}

		transform.Rotate(new Vector3(0.0f, 60.0f, 0.0f));

		PipeJoint tmp = E;
		E = SE;
		SE = SW;
		SW = W;
		W = NW;
		NW = NE;
		NE = tmp;
	}

	/// <summary>
	/// CreateEdge zeroes an id after building it, so each group is built once and a later call adds
	/// nothing.
	/// </summary>
	public void Generate() {
		CreateEdge(Eid);
		CreateEdge(NEid);
		CreateEdge(NWid);
		CreateEdge(Wid);
		CreateEdge(SWid);
		CreateEdge(SEid);
	}
	
	private void CreateEdge(int id) {
		// An id of 0 marks an edge with no pipe.
		if (id == 0) {
			return;
		}

		MakeSegments(id);

		ClearID(id);
	}
	
	private void ClearID(int id) {
		if (Eid == id) Eid = 0;
		if (NEid == id) NEid = 0;
		if (NWid == id) NWid = 0;
		if (Wid == id) Wid = 0;
		if (SWid == id) SWid = 0;
		if (SEid == id) SEid = 0;
	}
	
	private void MakeSegments(int id) {
		List<PipeJoint> pjs = new List<PipeJoint>();
		
		// Joints are gathered in E, NE, NW, W, SW, SE order, and the shape tests below depend on
		// that.
		if (Eid == id) pjs.Add(E);
		if (NEid == id) pjs.Add(NE);
		if (NWid == id) pjs.Add(NW);
		if (Wid == id) pjs.Add(W);
		if (SWid == id) pjs.Add(SW);
		if (SEid == id) pjs.Add(SE);

		PipeJoint M = null;

		if (Mid == id) {
			// a middle-piece

			M = PipeJoint.Create(Vector2.zero, true);
			M.Flow = Mflow;

			// A middle joint with positive flow is drawn twice as wide.
			if (M.Flow > 0) {
				M.Size = 2.0f;
			}
		}

		if (pjs.Count == 0) {
			return;
		} else if (pjs.Count == 1) {
			PipeJoint D;

			if (Mid == id) {
				D = M;
			} else {
				// A dead end stops halfway to the centre: E at (0.433, 0) gets a stub to (0.2165,
				// 0).
				D = PipeJoint.Create((Vector2.zero + pjs[0].Position)/2.0f, true);
			}
			
			PipeSegment seg = new PipeSegment(pjs[0], D);
			Segments.Add(seg);
		} else if (pjs.Count == 2) {
			// Opposite edges make a straight pipe.
			if ((Eid == id && Wid == id) ||
				(NEid == id && SWid == id) ||
				(NWid == id && SEid == id)) {
				// a straight piece
				if (Mid == id) {
					PipeSegment seg = new PipeSegment(pjs[0], M);
					PipeSegment seg2 = new PipeSegment(pjs[1], M);
					
					Segments.Add(seg);
					Segments.Add(seg2);
				} else {
					PipeSegment seg = new PipeSegment(pjs[0], pjs[1]);
					Segments.Add(seg);
				}
			} else if ((Eid == id && NEid == id) ||
			    (NEid == id && NWid == id) ||
			    (NWid == id && Wid == id) ||
			    (Wid == id && SWid == id) ||
			    (SWid == id && SEid == id) ||
			    (SEid == id && Eid == id)) {
				// a corner piece
				PipeJoint D;

				if (Mid == id) {
					D = M;
				} else {
					// A corner bends through the centroid of the centre and the two edge joints.
					D = PipeJoint.Create((Vector2.zero + pjs[0].Position + pjs[1].Position)/3.0f, true);
				}
				
				PipeSegment seg = new PipeSegment(pjs[0], D);
				PipeSegment seg2 = new PipeSegment(pjs[1], D);
				
				Segments.Add(seg);
				Segments.Add(seg2);
			} else {
				if (Mid == id) {
					PipeSegment mseg = new PipeSegment(pjs[0], M);
					PipeSegment mseg2 = new PipeSegment(pjs[1], M);
					
					Segments.Add(mseg);
					Segments.Add(mseg2);
					return;
				}
				
				// crosses with a twist
				PipeJoint D = PipeJoint.Create((Vector2.zero * 2 + pjs[0].Position * 2 + pjs[1].Position)/5.0f, true);
				PipeJoint E = PipeJoint.Create((Vector2.zero * 2 + pjs[0].Position + pjs[1].Position * 2)/5.0f, true);
				
				PipeSegment seg = new PipeSegment(pjs[0], D);
				PipeSegment seg2 = new PipeSegment(pjs[1], E);
				PipeSegment seg3 = new PipeSegment(D, E);
				
				Segments.Add(seg);
				Segments.Add(seg2);
				Segments.Add(seg3);
			}
		} else if (pjs.Count == 3) {
			// Only the two sets of alternating edges form a three-way junction.
			if ((Eid == id && NWid == id && SWid == id) ||
			    (Wid == id && SEid == id && NEid == id)) {
				PipeJoint D;
				
				if (Mid == id) {
					D = M;
				} else {
					D = PipeJoint.Create(Vector2.zero, true);
				}
				
				PipeSegment seg = new PipeSegment(pjs[0], D);
				PipeSegment seg2 = new PipeSegment(pjs[1], D);
				PipeSegment seg3 = new PipeSegment(pjs[2], D);
				
				Segments.Add(seg);
				Segments.Add(seg2);
				Segments.Add(seg3);
			} else {
				// other triple split pieces are not supported
				throw new NotImplementedException();
			}
		} else {
			// quad split pieces are not supported
			throw new NotImplementedException();
		}
	}

	void Update() {
		foreach (PipeSegment seg in Segments) {
			// Segments are drawn every frame with this tile's transform, so rotating the tile
			// turns them.
			seg.Draw(transform);
		}
	}
}

public class PipeTilePlaced : PipeTile {
	public bool Filled = false;
	[SerializeField] private Material[] Materials;

	void Start() {
		// The int Range excludes the maximum, so any index into Materials is valid.
		renderer.material = Materials[UnityEngine.Random.Range(0, Materials.Length)];
	}

	void Update() {
		foreach (PipeSegment seg in Segments) {
			seg.Draw();
		}
	}
}
