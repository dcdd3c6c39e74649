/*
 * Builds and runs a hexagonal board of pipe tiles. Start lays out Width by Height cells whose odd
 * rows shift right, gives each cell one joint per edge (adjacent cells share the joint on their
 * common edge), then Fill puts a pickup tile into every cell. Insert and Remove move a tile's
 * segments, child meshes and fixed-rotation flag between a pickup object and a cell, rebinding
 * segment endpoints to the cell's joints or back. Update and the Kinect methods map a pointer to a
 * cell with PositionToX and PositionToY, highlight it, and turn its tile by removing and
 * reinserting it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PipeGrid : MonoBehaviour
{
    [SerializeField]
    private PipeOverflow OverflowObject;
    [SerializeField]
    private int _Width, _Height;
    [SerializeField]
    private PipeTilePlaced TilePrefab;
    [SerializeField]
    private PipeTilePickup TilePickupPrefab;
    [SerializeField]
    private PipeTilePlacement[] FixedTiles;
    [SerializeField]
    private PipeTileProbability[] Probabilities;
    [SerializeField]
    private PipeTileStack TileStack;
    [SerializeField]
    private GameObject TileOutline;
    [SerializeField]
    private float FlowDelay = 10.0f;

    /// <summary>
    /// Time.time captured in Start; Flowing measures the delay from this moment.
    /// </summary>
    private float LevelStartTime;
    /// <summary>
    /// Indexed [column i, row j]; the cell objects live as long as the grid, and only their
    /// contents change through Insert and Remove.
    /// </summary>
    private PipeTilePlaced[,] Tiles;

    /// <summary>
    /// Read by every PipeJoint when it spills water; only a grid whose Start runs while this is
    /// still null assigns it.
    /// </summary>
    public static PipeOverflow Overflow = null;

    public int Width { get { return _Width; } }
    public int Height { get { return _Height; } }

    public bool Flowing
    {
        // With FlowDelay 10 and a level started at time 2, this turns true at time 12 and stays
        // true.
        get
        {
            return Time.time - LevelStartTime >= FlowDelay;
        }
    }

    /// <summary>
    /// Odd rows sit one apothem further right than even rows, so neighbour offsets depend only on
    /// row parity; i is not used.
    /// </summary>
    protected bool Offset(int i, int j)
    {
        return (j % 2) == 1;
    }

    /// <summary>
    /// Out-of-range indices, including the -1 that PositionToX and PositionToY return, give null
    /// instead of throwing, so every caller treats null as "no cell".
    /// </summary>
    protected PipeTilePlaced At(int i, int j)
    {
        try
        {
            return Tiles[i, j];
        }

        catch (System.IndexOutOfRangeException)
        {
            return null;
        }
    }

    protected PipeTilePlaced Eof(int i, int j)
    {
        return At(i + 1, j);
    }

    /// <summary>
    /// Diagonal neighbours lie in rows j-1 and j+1. Because odd rows are shifted right, an odd row
    /// reaches columns i and i+1 and an even row reaches i-1 and i. For example, NE of (2,3) is
    /// (3,2), while NE of (2,4) is (2,3).
    /// </summary>
    protected PipeTilePlaced NEof(int i, int j)
    {
        if (Offset(i, j))
        {
            return At(i + 1, j - 1);
        }

        else
        {
            return At(i, j - 1);
        }
    }

    protected PipeTilePlaced NWof(int i, int j)
    {
        if (Offset(i, j))
        {
            return At(i, j - 1);
        }

        else
        {
            return At(i - 1, j - 1);
        }
    }

    protected PipeTilePlaced Wof(int i, int j)
    {
        return At(i - 1, j);
    }

    protected PipeTilePlaced SWof(int i, int j)
    {
        if (Offset(i, j))
        {
            return At(i, j + 1);
        }

        else
        {
            return At(i - 1, j + 1);
        }
    }

    protected PipeTilePlaced SEof(int i, int j)
    {
        if (Offset(i, j))
        {
            return At(i + 1, j + 1);
        }

        else
        {
            return At(i, j + 1);
        }
    }

    /// <summary>
    /// Weighted pick. With weights 1 and 3, total is 4 and rand falls in 0..3. A rand of 0 goes to
    /// -1 on the first entry and picks it; a rand of 2 goes to 1, then to -2, and picks the second.
    /// So the first entry is chosen with odds 1 in 4.
    /// </summary>
    private PipeTilePickup RandomTile()
    {
        int total = 0;
        foreach (PipeTileProbability probability in Probabilities)
        {
            total += probability.Weight;
        }

        int rand = Random.Range(0, total);
        foreach (PipeTileProbability probability in Probabilities)
        {
            rand -= probability.Weight;
            if (rand < 0)
            {
                // Returns a new instance of the chosen prefab, not the prefab itself.
                return (Instantiate(probability.Tile.gameObject) as GameObject).GetComponent<PipeTilePickup>();
            }
        }

        // Reached only if no entry drives rand below zero, as with an empty Probabilities array.
        Debug.LogError("Invalid state");
        return null;
    }

    private void Fill()
    {
        // Fixed tiles go in first so the loop below sees their cells as Filled and skips them.
        foreach (PipeTilePlacement t in FixedTiles)
        {
            PipeTilePickup p = (Instantiate(t.Tile.gameObject) as GameObject).GetComponent<PipeTilePickup>();
            p.RotateRandom();
            Insert(p, t.X, t.Y);
        }
        
        for (int i = 0; i < this.Width; i++)
        {
            for (int j = 0; j < this.Height; j++)
            {
                // Indices here are always in range, so At never returns null.
                if (!At(i, j).Filled)
                {
                    PipeTilePickup p = RandomTile();
                    p.RotateRandom();
                    Insert(p, i, j);
                }
            }
        }
    }

	// Use this for initialization
	void Start ()
    {
        // The first grid that starts supplies the shared overflow prefab.
        if (PipeGrid.Overflow == null)
        {
            PipeGrid.Overflow = OverflowObject;
        }

        // "point test" is looked up twice; the delay doubles only when the object exists and its
        // controller is not disconnected.
        if(GameObject.Find("point test"))
        {
            if(!GameObject.Find("point test").GetComponent<KinectPointController>().Kinect_Disconnected)
            {
                FlowDelay = FlowDelay * 2;
            }
        }

        LevelStartTime = Time.time;
        Tiles = new PipeTilePlaced[Width,Height];

        //instantiate tiles and connectors
        for (int j = 0; j < Tiles.GetLength(1); j++)
        {
            // Rows form the outer loop and columns ascend inside it. So when cell (i,j) is built,
            // its W neighbour and both northern neighbours already exist, and their joints can be
            // shared.
            for (int i = 0; i < Tiles.GetLength(0); i++)
            {
                // Centre is x = (2i + odd) * Apothem and z = 1.5 * CircumRadius * j. For example,
                // cell (1,1) sits at x = 3 Apothem and z = 1.5 CircumRadius from the grid origin.
                PipeTilePlaced tile = Instantiate(TilePrefab, 
                                transform.position + new Vector3((i * 2 + ((((j % 2) == 1) ? 1 : 0))) * PipeTile.Apothem, 
                                                                  0, 
                                                                  (3.0f / 2.0f) * PipeTile.CircumRadius * j),
                                Quaternion.identity) as PipeTilePlaced;

                Tiles[i, j] = tile;

                // y holds the world z coordinate, since joints work in the xz plane.
                float x = tile.transform.position.x, y = tile.transform.position.z;

                // E, SW and SE are always created here. The east and southern neighbours are built
                // later and reuse these through their W, NE and NW branches.
                tile.E = PipeJoint.Create(new Vector2(x + PipeTile.Apothem, y));

                // Reusing the neighbour's SW joint means both cells hold the same joint object,
                // which lets water pass between them. Cells on the top row or at a row end get a
                // joint of their own.
                if(NEof(i, j) != null)
                {
                    tile.NE = NEof(i, j).SW;
                }
                else
                {
                    // Offsets of half an apothem and three quarters of the circumradius put the
                    // joint at the middle of the edge for a regular hexagon. North is toward
                    // smaller z.
                    tile.NE = PipeJoint.Create(new Vector2(x + PipeTile.Apothem / 2, y - (PipeTile.CircumRadius * (3.0f / 4.0f))));
                }

                if (NWof(i, j) != null)
                {
                    tile.NW = NWof(i, j).SE;
                }
                else
                {
                    tile.NW = PipeJoint.Create(new Vector2(x - PipeTile.Apothem / 2, y - (PipeTile.CircumRadius * (3.0f / 4.0f))));
                }

                if (Wof(i, j) != null)
                {
                    tile.W = Wof(i, j).E;
                }
                else
                {
                    tile.W = PipeJoint.Create(new Vector2(x - PipeTile.Apothem, y));
                }

                tile.SW = PipeJoint.Create(new Vector2(x - PipeTile.Apothem / 2, y + (PipeTile.CircumRadius * (3.0f / 4.0f))));
                tile.SE = PipeJoint.Create(new Vector2(x + PipeTile.Apothem / 2, y + (PipeTile.CircumRadius * (3.0f / 4.0f))));
            }
        }

        // The serialized Probabilities are replaced by the tile stack's list before Fill uses
        // them.
        Probabilities = TileStack.Probabilities;
        Fill();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The mouse ray's origin is projected onto the xz plane, which is the plane PositionToX
        // and PositionToY expect.
        Vector3 v = Camera.main.ScreenPointToRay(Input.mousePosition).origin;
        Vector2 vec = new Vector2(v.x, v.z);
        int i = PositionToX(vec), j = PositionToY(vec);
        
        // The outline is moved only when the mouse moves, so clicks alone leave it where it is.
        if(Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
        {
            if (At(i, j) != null && At(i, j).Filled)
            {
                // Reuses the outline's current world height as its local height under the new
                // parent cell.
                float f = TileOutline.transform.position.y;
                TileOutline.renderer.enabled = true;

                TileOutline.transform.parent = At(i, j).transform;
                TileOutline.transform.localPosition = new Vector3(0, f, 0);
            }

            else
            {
                TileOutline.renderer.enabled = false;
            }
        }

        // An off-grid pointer gives -1 indices, which At turns into null, so the rotate methods
        // simply return.
        if(Input.GetMouseButtonDown(0))
        {
            RotateInPlaceLeft(i, j);
        }

        if(Input.GetMouseButtonDown(1))
        {
            RotateInPlaceRight(i, j);
        }
	}

    /// <summary>
    /// Treats v as xz coordinates in which cell (0,0) is centred at the origin. After a shift of
    /// (Apothem, CircumRadius), the plane is cut into bands 1.5 CircumRadius tall. The upper part
    /// of a band (c above 0.5 CircumRadius) lies inside a single row. The lower part is the zigzag
    /// where two rows meet, and a slope test against the hexagon edge settles which cell owns the
    /// point.
    /// </summary>
    public int PositionToX(Vector2 v)
    {
        v = new Vector2(v.x + PipeTile.Apothem, v.y + PipeTile.CircumRadius);
        // Rejects points outside the rectangle that encloses every cell, before any division is
        // done.
        if (v.x < 0 || v.y < 0 || 
            v.x >= (2 * Width + 1) * PipeTile.Apothem || 
            v.y > ((3.0f / 2.0f) * Height + 0.5f) * PipeTile.CircumRadius)
        {
            return -1;
        }

        else
        {
            int i;
            // b and c are the point's offsets within its apothem-wide column and its band. m1 and
            // m2 are slopes measured from the column's left and right sides, and m0 is the slope
            // of a slanted hexagon edge.
            float b = v.x % PipeTile.Apothem;
            float c = v.y % ((3.0f / 2.0f) * PipeTile.CircumRadius);
            float m1 = c / b;
            float m2 = c / (PipeTile.Apothem - b);
            float m0 = ((PipeTile.CircumRadius / 2) / PipeTile.Apothem);

            // Example with Apothem and CircumRadius both 1: the raw point (1, 1.5), which is cell
            // (0,1)'s centre, shifts to (2, 2.5). Then c = 1 > 0.5 and the band is 1, which is
            // odd, so i = floor((2-1)/2) = 0.
            if (v.y % ((3.0f / 2.0f) * PipeTile.CircumRadius) > (0.5f * PipeTile.CircumRadius))
            {
                if (Mathf.FloorToInt(v.y / ((3.0f / 2.0f) * PipeTile.CircumRadius)) % 2 == 1)
                {
                    i = Mathf.FloorToInt((v.x - PipeTile.Apothem) / (PipeTile.Apothem * 2));
                }

                else
                {
                    i = Mathf.FloorToInt(v.x / (PipeTile.Apothem * 2));
                }
            }

            else if (Mathf.FloorToInt(v.y / ((3.0f / 2.0f) * PipeTile.CircumRadius)) % 2 == 1)
            {
                // Zigzag zone under an odd band. Odd columns fall wholly in one cell. In even
                // columns, a point at or above the edge slope belongs to the odd row's cell on the
                // left. For example, shifted (0.5, 1.6) gives m1 = 0.2 < 0.5, so i = 0.
                if (Mathf.FloorToInt(v.x / PipeTile.Apothem) % 2 == 1)
                {
                    i = Mathf.FloorToInt(v.x / PipeTile.Apothem) / 2;
                }

                else
                {
                    i = Mathf.FloorToInt(v.x / PipeTile.Apothem) / 2;
                    if (m1 >= m0)
                    {
                        i--;
                    }
                }
            }

            else
            {
                // Zigzag zone under an even band, mirrored: the slope test uses the distance from
                // the column's right side.
                if (Mathf.FloorToInt(v.x / PipeTile.Apothem) % 2 == 1)
                {
                    i = Mathf.FloorToInt(v.x / PipeTile.Apothem) / 2;
                }

                else
                {
                    i = Mathf.FloorToInt(v.x / PipeTile.Apothem) / 2;
                    if (m2 < m0)
                    {
                        i--;
                    }
                }
            }

            // Column results outside 0..Width-1, such as the -1 produced at a shifted row's left
            // end, are reported as off-grid.
            if (i < 0 || i >= Width)
            {
                return -1;
            }

            return i;
        }
    }

    /// <summary>
    /// Uses the same bands and slopes as PositionToX. In the zigzag zone, it moves the point up one
    /// row when the point lies above the hexagon edge.
    /// </summary>
    public int PositionToY(Vector2 v)
    {
        v = new Vector2(v.x + PipeTile.Apothem, v.y + PipeTile.CircumRadius);
        if (v.x < 0 || v.y < 0 || 
            v.x >= (2 * Width + 1) * PipeTile.Apothem || 
            v.y > ((3.0f / 2.0f) * Height + 0.5f) * PipeTile.CircumRadius)
        {
            return -1;
        }

        else
        {
            int j;
            float b = v.x % PipeTile.Apothem;
            float c = v.y % ((3.0f / 2.0f) * PipeTile.CircumRadius);
            float m1 = c / b;
            float m2 = c / (PipeTile.Apothem - b);
            float m0 = ((PipeTile.CircumRadius / 2) / PipeTile.Apothem);

            if (v.y % ((3.0f / 2.0f) * PipeTile.CircumRadius) > (0.5f * PipeTile.CircumRadius))
            {
                // Inside a band's upper part, the row is simply the band index; for example,
                // shifted (2, 2.5) gives j = 1.
                j = Mathf.FloorToInt(v.y / ((3.0f / 2.0f) * PipeTile.CircumRadius));
            }

            else if (Mathf.FloorToInt(v.y / ((3.0f / 2.0f) * PipeTile.CircumRadius)) % 2 == 1)
            {
                if (Mathf.FloorToInt(v.x / PipeTile.Apothem) % 2 == 1)
                {
                    j = Mathf.FloorToInt(v.y / ((3.0f / 2.0f) * PipeTile.CircumRadius));
                    if (m2 < m0)
                    {
                        j--;
                    }
                }

                else
                {
                    j = Mathf.FloorToInt(v.y / ((3.0f / 2.0f) * PipeTile.CircumRadius));
                    // Example with both sizes 1: shifted (0.5, 1.6) is in band 1 and column 0,
                    // with m1 = 0.2 < 0.5, so j drops to 0. The point lies under cell (0,0)'s
                    // lower edge, which is at 1.75 there.
                    if (m1 < m0)
                    {
                        j--;
                    }
                }
            }

            else
            {
                if (Mathf.FloorToInt(v.x / PipeTile.Apothem) % 2 == 1)
                {
                    j = Mathf.FloorToInt(v.y / ((3.0f / 2.0f) * PipeTile.CircumRadius));
                    if (m1 < m0)
                    {
                        j--;
                    }
                }

                else
                {
                    j = Mathf.FloorToInt(v.y / ((3.0f / 2.0f) * PipeTile.CircumRadius));
                    if (m2 < m0)
                    {
                        j--;
                    }
                }
            }

            // Band indices past the last row, possible because the bound check allows up to half a
            // circumradius beyond it, become -1.
            if (j < 0 || j >= Height)
            {
                return -1;
            }

            return j;
        }
    }

    /// <summary>
    /// Moves a pickup's contents into cell (i,j) and destroys the pickup. It returns false without
    /// touching the pickup when the cell is off-grid or already filled.
    /// </summary>
    public bool Insert(PipeTilePickup tile, int i, int j)
    {
        PipeTilePlaced p = At(i, j);
        if (p == null)
        {
            return false;
        }

        if (p.Filled)
        {
            return false;
        }

        // The fixed flag travels with the tile so RotateInPlace can refuse to turn it.
        p.FixedRotation = tile.FixedRotation;

        foreach (PipeSegment n in tile.Segments)
        {
            // Endpoints on the pickup's edge joints are rebound to the cell's joints of the same
            // direction, which links them with neighbouring cells. Endpoints matching none of the
            // six and not Local are left unchanged.
            if (n.A == tile.E)
            {
                n.A = p.E;
            }
            
            else if (n.A == tile.NE)
            {
                n.A = p.NE;
            }
            
            else if (n.A == tile.NW)
            {
                n.A = p.NW;
            }
            
            else if (n.A == tile.W)
            {
                n.A = p.W;
            }
            
            else if (n.A == tile.SW)
            {
                n.A = p.SW;
            }
            
            else if (n.A == tile.SE)
            {
                n.A = p.SE;
            }

            else if (n.A.Local)
            {
                // Local interior points are turned into world xz. The cell is rotated by the
                // pickup's yaw only for the transform and then rotated back, so the cell itself
                // keeps its orientation.
                p.transform.Rotate(new Vector3(0, tile.transform.rotation.eulerAngles.y, 0));
                n.A.Position = new Vector2(p.transform.TransformPoint(new Vector3(n.A.Position.x, 0, n.A.Position.y)).x,
                                           p.transform.TransformPoint(new Vector3(n.A.Position.x, 0, n.A.Position.y)).z);
                p.transform.Rotate(new Vector3(0, -tile.transform.rotation.eulerAngles.y, 0));

                // Marked non-local so a later Remove knows to convert the point back.
                n.A.Local = false;
            }

            if (n.B == tile.E)
            {
                n.B = p.E;
            }
            
            else if (n.B == tile.NE)
            {
                n.B = p.NE;
            }
            
            else if (n.B == tile.NW)
            {
                n.B = p.NW;
            }
            
            else if (n.B == tile.W)
            {
                n.B = p.W;
            }
            
            else if (n.B == tile.SW)
            {
                n.B = p.SW;
            }
            
            else if (n.B == tile.SE)
            {
                n.B = p.SE;
            }

            else if (n.B.Local)
            {
                p.transform.Rotate(new Vector3(0, tile.transform.rotation.eulerAngles.y, 0));
                n.B.Position = new Vector2(p.transform.TransformPoint(new Vector3(n.B.Position.x, 0, n.B.Position.y)).x,
                                           p.transform.TransformPoint(new Vector3(n.B.Position.x, 0, n.B.Position.y)).z);
                p.transform.Rotate(new Vector3(0, -tile.transform.rotation.eulerAngles.y, 0));

                n.B.Local = false;
            }

            // Endpoints may have moved, so the segment's mesh is marked for rebuilding.
            n.InvalidateMesh();
        }

        //pass all child objects in the tile, currently the mesh
        while (tile.transform.childCount > 0)
        {
            // Local pose is saved before reparenting, because assigning parent keeps the world
            // pose. Restoring it makes the mesh take the same offset under the cell.
            Transform t = tile.transform.GetChild(0);

            Vector3 position = t.localPosition;
            Quaternion rotation = t.localRotation;
            Vector3 scale = t.localScale;

            t.parent = p.transform;
            t.localPosition = position;
            t.localRotation = rotation;
            t.localScale = scale;
        }

        // The cell takes over the segment list itself; the pickup is destroyed right after.
        p.Segments = tile.Segments;
        p.Filled = true;
        Destroy(tile.gameObject);
        return true;
    }

    /// <summary>
    /// Reverse of Insert. It returns null when the cell is off-grid or empty. Otherwise it builds a
    /// new pickup from TilePickupPrefab and hands over the cell's segments and meshes.
    /// </summary>
    public PipeTilePickup Remove(int i, int j)
    {
        PipeTilePlaced p = At(i, j);
        if (p == null)
        {
            return null;
        }

        if (!p.Filled)
        {
            return null;
        }

        // The fresh pickup supplies its own six edge joints for the endpoints to be rebound to.
        PipeTilePickup tile = (Instantiate(TilePickupPrefab.gameObject) as GameObject).GetComponent<PipeTilePickup>();
        tile.FixedRotation = p.FixedRotation;

        foreach (PipeSegment n in p.Segments)
        {
            if (n.A == p.E)
            {
                n.A = tile.E;
            }

            else if (n.A == p.NE)
            {
                n.A = tile.NE;
            }

            else if (n.A == p.NW)
            {
                n.A = tile.NW;
            }

            else if (n.A == p.W)
            {
                n.A = tile.W;
            }

            else if (n.A == p.SW)
            {
                n.A = tile.SW;
            }

            else if (n.A == p.SE)
            {
                n.A = tile.SE;
            }

            else if (!n.A.Local)
            {
                // World-space interior points go back into the cell's local space, and Local is
                // set so Insert will transform them again.
                n.A.Position = new Vector2(p.transform.InverseTransformPoint(new Vector3(n.A.Position.x, 0, n.A.Position.y)).x,
                                           p.transform.InverseTransformPoint(new Vector3(n.A.Position.x, 0, n.A.Position.y)).z);
                n.A.Local = true;
            }

            if (n.B == p.E)
            {
                n.B = tile.E;
            }

            else if (n.B == p.NE)
            {
                n.B = tile.NE;
            }

            else if (n.B == p.NW)
            {
                n.B = tile.NW;
            }

            else if (n.B == p.W)
            {
                n.B = tile.W;
            }

            else if (n.B == p.SW)
            {
                n.B = tile.SW;
            }

            else if (n.B == p.SE)
            {
                n.B = tile.SE;
            }

            else if (!n.B.Local)
            {
                n.B.Position = new Vector2(p.transform.InverseTransformPoint(new Vector3(n.B.Position.x, 0, n.B.Position.y)).x,
                                           p.transform.InverseTransformPoint(new Vector3(n.B.Position.x, 0, n.B.Position.y)).z);
                n.B.Local = true;
            }

            n.InvalidateMesh();
        }

        tile.Segments = p.Segments;
        // The cell gets a new empty list so it no longer shares the one now owned by the pickup.
        p.Segments = new List<PipeSegment>();

        //pass all child objects in the tile, currently the mesh
        while (p.transform.childCount > 0)
        {
            Transform t = p.transform.GetChild(0);

            Vector3 position = t.localPosition;
            Quaternion rotation = t.localRotation;
            Vector3 scale = t.localScale;

            t.parent = tile.transform;
            t.localPosition = position;
            t.localRotation = rotation;
            t.localScale = scale;
        }

        // The cell stays in the grid empty and can accept a new Insert.
        p.Filled = false;
        return tile;
    }

    /// <summary>
    /// Turns a tile by taking it out and putting it back. It does nothing for off-grid, empty or
    /// fixed cells. The tile is rotated only if every segment is Empty; otherwise it goes back
    /// unturned.
    /// </summary>
    public void RotateInPlaceRight(int i, int j)
    {
        if(At(i,j) == null || !At(i, j).Filled || At(i, j).FixedRotation)
        {
            return;
        }

        PipeTilePickup p = Remove(i, j);
        bool connections = true;
        foreach(PipeSegment s in p.Segments)
        {
            if(!s.Empty)
            {
                connections = false;
                break;
            }
        }

        if(connections)
        {
            p.RotateRight();
        }

        // Reinsertion always happens, so the cell ends up filled again whether or not the rotation
        // took place.
        Insert(p, i, j);
    }

    /// <summary>
    /// Same as RotateInPlaceRight, but it calls RotateLeft.
    /// </summary>
    public void RotateInPlaceLeft(int i, int j)
    {
        if (At(i, j) == null || !At(i, j).Filled || At(i, j).FixedRotation)
        {
            return;
        }

        PipeTilePickup p = Remove(i, j);
        bool connections = true;
        foreach (PipeSegment s in p.Segments)
        {
            if (!s.Empty)
            {
                connections = false;
                break;
            }
        }

        if (connections)
        {
            p.RotateLeft();
        }

        Insert(p, i, j);
    }

    /// <summary>
    /// Same highlighting as in Update, driven by a screen position supplied by the caller instead
    /// of the mouse.
    /// </summary>
    public void KinectSetHighlight(Vector2 kinectPosition)
    {
        Vector3 v = Camera.main.ScreenPointToRay(kinectPosition).origin;
        Vector2 vec = new Vector2(v.x, v.z);
        int i = PositionToX(vec), j = PositionToY(vec);
        if (At(i, j) != null && At(i, j).Filled)
        {
            float f = TileOutline.transform.position.y;
            TileOutline.renderer.enabled = true;

            TileOutline.transform.parent = At(i, j).transform;
            TileOutline.transform.localPosition = new Vector3(0, f, 0);
        }

        else
        {
            TileOutline.renderer.enabled = false;
        }
    }

    public void KinectRotateClockwise(Vector2 kinectPosition)
    {
        // Unlike KinectSetHighlight, the position goes to PositionToX and PositionToY directly,
        // with no camera ray.
        int i = PositionToX(kinectPosition);
        int j = PositionToY(kinectPosition);

        RotateInPlaceRight(i, j);
    }

    public void KinectRotateCounterclockwise(Vector2 kinectPosition)
    {
        int i = PositionToX(kinectPosition);
        int j = PositionToY(kinectPosition);

        RotateInPlaceLeft(i, j);
    }

    /// <summary>
    /// Chooses mouse or Kinect instructions with the same "point test" check that Start uses.
    /// </summary>
    void OnGUI()
    {

        string labelDisplayMessageWater = "Connect the water supply (+) to the city. Make sure to also connect a drain (-) to protect against flooding.\n";

        if (!GameObject.Find("point test") || GameObject.Find("point test").GetComponent<KinectPointController>().Kinect_Disconnected)
        {
            labelDisplayMessageWater += "Left click on a hexagon to rotate it counter clockwise. Right click on a tile to rotate clockwise.\n";
        }

        else
        {
            labelDisplayMessageWater += "Drag the buttons on the left of the screen to rotate the hexagon under your right hand.\n";
        }

        labelDisplayMessageWater += "Water will flood if it has nowhere to flow.\n";

        // Places a 256 by 256 label 64 pixels in from the right edge and 128 pixels down from the
        // top.
        GUI.Label(new Rect(Screen.width - 64 - 256, 128, 256, 256), labelDisplayMessageWater);
    }
}
