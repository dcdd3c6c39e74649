/*
 * A pipe between two joints that fills with water from either end, kept as fractions AFill and
 * BFill of its whole length. The A and B setters keep each joint's Connections list in step with
 * the segment. Add and AddWater turn an amount of water into a fraction by dividing by Length *
 * Width. A full pipe counts as filled entirely from A. Flat quads for the pipe and each end's
 * water are built lazily in GenerateMesh and rebuilt after the joint setters, InvalidateMesh or
 * AddWater clear them.
 */
using UnityEngine;

public class PipeSegment {
	private PipeJoint _A;
	private PipeJoint _B;
	
	private Mesh PipeMesh;
	private Mesh WaterMeshA;
	private Mesh WaterMeshB;

	// amount of fill, between 0 and 1
	private float AFill;
	/// <summary>
	/// Add and AddWater keep AFill + BFill at or below 1.
	/// </summary>
	private float BFill;

	// materials
	private static Material PipeEmptyMaterial = Resources.Load("PipeEmptyMaterial", typeof(Material)) as Material;
	/// <summary>
	/// Static, so both materials are loaded from Resources once for all segments.
	/// </summary>
	private static Material PipeWaterMaterial = Resources.Load("PipeWaterMaterial", typeof(Material)) as Material;
	
	/// <summary>
	/// Half-width factor: a joint of Size 2 gives 0.1 on each side, a quad 0.2 wide there.
	/// </summary>
	private static float SizeScale = 0.05f;

	public PipeSegment(PipeJoint a, PipeJoint b) {
		this.A = a;
		this.B = b;
	}

	public PipeJoint A {
		get { return _A; }
		// Unregisters from the old joint before registering with the new one, so reassigning
		// leaves no stale entry; the constructor registers with both ends this way.
		set {
			PipeMesh = null;

			if (_A != null) {
				_A.Connections.Remove(this);
			}

			_A = value;

			if (_A != null) {
				_A.Connections.Add(this);
			}
		}
	}

	public PipeJoint B {
		get { return _B; }
		set {
			PipeMesh = null;

			if (_B != null) {
				_B.Connections.Remove(this);
			}

			_B = value;

			if (_B != null) {
				_B.Connections.Add(this);
			}
		}
	}

	public void InvalidateMesh() {
		PipeMesh = null;
		InvalidateWaterMesh();
	}

	/// <summary>
	/// Both water meshes are cleared whatever the flags are.
	/// </summary>
	private void InvalidateWaterMesh(bool invalA = true, bool invalB = true) {
		WaterMeshA = null;
		WaterMeshB = null;
	}

	public bool Empty {
		get { return AFill == 0 && BFill == 0; }
	}

	public bool Filled {
		// After a pipe fills, AFill is 1 and BFill is 0, so this stays true.
		get { return (AFill + BFill) >= 1.0f; }
	}

	// Derived properties

	public float Length {
		get { return Vector2.Distance(A.Position, B.Position); }
	}

	public float Width {
		get { return (A.Size + B.Size) / 2.0f; }
	}

	public float Capacity {
		// Remaining volume: length 2, width 1 and AFill 0.25 give 2 * 1 * 0.75 = 1.5.
		get { return Length * Width * (1 - AFill - BFill); }
	}

	public void AddWater(float water, bool fromA) {
		// Water 0.5 in a pipe of length 2 and width 1 is a fill of 0.25.
		float realFill = (water / Length / Width);

		if (fromA) {
			InvalidateWaterMesh(true, false);

			// use percentage of A to fill
			AFill += realFill;
		} else {
			InvalidateWaterMesh(false, true);

			// use percentage of B to fill
			BFill += realFill;
		}

		// round to 0 or 1
		if (AFill + BFill >= 0.99f) {
			InvalidateWaterMesh();

			AFill = 1.0f;
			BFill = 0.0f;
		}
	}

	/**
	 * Add returns the amount of water that this pipe did not take
	 */
	public float Add(PipeJoint pj, float water) {
		if (pj != A && pj != B) {
			// Only logs; the call carries on.
			Debug.LogError("Invalid PipeJoint");
		}

		float realFill = (water / Length / Width);

		if (Filled) {
			// pipe is full
			return water;
		}

		if (AFill + BFill + realFill <= 1.0f) {
			if (pj == A) {
				// use percentage of A to fill
				AFill += realFill;
			} else if (pj == B) {
				// use percentage of B to fill
				BFill += realFill;
			}

			return 0;
		}
		
		// Example: fills summing to 0.8 plus realFill 0.4 overshoot by 0.2, so half of the water
		// (0.2 / 0.4) is returned.
		float leftover = AFill + BFill + realFill - 1.0f;
		
		// fill the pipe and return what is left over
		AFill = 1.0f;
		BFill = 0.0f;
		return water * (leftover / realFill);
	}

	private void GenerateMesh() {
		if (PipeMesh == null) {
			// Generate boundaries
			Vector3 a = new Vector3(A.Position.x, 0.05f, A.Position.y);
			Vector3 b = new Vector3(B.Position.x, 0.05f, B.Position.y);
			
			Vector3 n = a - b;
			// n rotated 90 degrees in the xz-plane and normalised gives the width direction for
			// the quad corners.
			Vector3 n90 = new Vector3(n.z, n.y, -n.x).normalized;
			
			Vector3 c = a + A.Size * SizeScale * n90;
			Vector3 d = a - A.Size * SizeScale * n90;
			Vector3 e = b + B.Size * SizeScale * n90;
			Vector3 f = b - B.Size * SizeScale * n90;
			
			PipeMesh = new Mesh();
			PipeMesh.vertices = new Vector3[] { c, d, e, f };
			PipeMesh.uv = new Vector2[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 0), new Vector2(1, 1) };
			// Two triangles over corners c, d, e, f cover the quad; the index order sets which
			// side faces up.
			PipeMesh.triangles = new int[] { 2, 1, 0, 2, 3, 1 };
			PipeMesh.RecalculateNormals();
		}

		if (WaterMeshA == null) {
			// Generate boundaries
			Vector3 a = new Vector3(A.Position.x, 0.06f, A.Position.y);
			// The water ends AFill of the way from A to B: at 0.5 it reaches the midpoint, and at
			// 0 both ends coincide and the quad has no area.
			Vector3 b = a + new Vector3((B.Position.x - A.Position.x) * AFill, 0.0f, (B.Position.y - A.Position.y) * AFill);

			Vector3 n = a - b;
			Vector3 n90 = new Vector3(n.z, n.y, -n.x).normalized;
			
			Vector3 c = a + A.Size * SizeScale * n90;
			Vector3 d = a - A.Size * SizeScale * n90;
			// Width is interpolated between the two joint sizes: A.Size 1, B.Size 2 and AFill 0.5
			// give 1.5.
			Vector3 e = b + ((B.Size - A.Size) * AFill + A.Size) * SizeScale * n90;
			Vector3 f = b - ((B.Size - A.Size) * AFill + A.Size) * SizeScale * n90;
			
			WaterMeshA = new Mesh();
			WaterMeshA.vertices = new Vector3[] { c, d, e, f };
			WaterMeshA.uv = new Vector2[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 0), new Vector2(1, 1) };
			WaterMeshA.triangles = new int[] { 2, 1, 0, 2, 3, 1 };
			WaterMeshA.RecalculateNormals();
		}

		if (WaterMeshB == null) {
			// Generate boundaries
			Vector3 a = new Vector3(B.Position.x, 0.06f, B.Position.y);
			// Mirrors the A-side water, growing from B toward A by BFill.
			Vector3 b = a + new Vector3((A.Position.x - B.Position.x) * BFill, 0.0f, (A.Position.y - B.Position.y) * BFill);

			Vector3 n = a - b;
			Vector3 n90 = new Vector3(n.z, n.y, -n.x).normalized;
			
			Vector3 c = a + B.Size * SizeScale * n90;
			Vector3 d = a - B.Size * SizeScale * n90;
			Vector3 e = b + ((A.Size - B.Size) * BFill + B.Size) * SizeScale * n90;
			Vector3 f = b - ((A.Size - B.Size) * BFill + B.Size) * SizeScale * n90;
			
			WaterMeshB = new Mesh();
			WaterMeshB.vertices = new Vector3[] { c, d, e, f };
			WaterMeshB.uv = new Vector2[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 0), new Vector2(1, 1) };
			WaterMeshB.triangles = new int[] { 2, 1, 0, 2, 3, 1 };
			WaterMeshB.RecalculateNormals();
		}
	}

	/// <summary>
	/// Places the meshes with the given transform's position and rotation, but not its scale.
	/// </summary>
	public void Draw(Transform trans) {
		GenerateMesh();

		Graphics.DrawMesh(PipeMesh, trans.position, trans.rotation, PipeEmptyMaterial, 0);
		Graphics.DrawMesh(WaterMeshA, trans.position, trans.rotation, PipeWaterMaterial, 0);
		Graphics.DrawMesh(WaterMeshB, trans.position, trans.rotation, PipeWaterMaterial, 0);
	}

	/// <summary>
	/// Draws at the world origin without rotation.
	/// </summary>
	public void Draw() {
		GenerateMesh();

		Graphics.DrawMesh(PipeMesh, Vector3.zero, Quaternion.identity, PipeEmptyMaterial, 0);
		Graphics.DrawMesh(WaterMeshA, Vector3.zero, Quaternion.identity, PipeWaterMaterial, 0);
		Graphics.DrawMesh(WaterMeshB, Vector3.zero, Quaternion.identity, PipeWaterMaterial, 0);
	}
}
