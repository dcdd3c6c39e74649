/*
 * Models a point where pipe segments meet and pushes water through them. A joint with nonzero Flow
 * stays active. Once the grid reports Flowing, each non-local joint with nonzero Flow walks every
 * frame through filled segments to find unfilled ones, subtracts what reachable sinks drain, and
 * splits its output among those outlets. It spawns the shared overflow object when water has
 * nowhere to go, and advances the level when sinks absorb all of it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PipeJoint : MonoBehaviour
{
    /// <summary>
    /// Flow is the rate per second: positive values feed water, negative values drain it.
    /// </summary>
    private float _Flow, _Size = 1.0f;
    /// <summary>
    /// True while Position is in tile-local coordinates instead of world xz.
    /// </summary>
    public bool Local;
    /// <summary>
    /// Segments ending at this joint; DoFlow follows these to reach neighbouring joints.
    /// </summary>
    public List<PipeSegment> Connections = new List<PipeSegment>();
    private bool Overflowing, Winning;
    /// <summary>
    /// Set for every joint created as non-local. DoFlow treats such a joint with fewer than two
    /// connections as an open end.
    /// </summary>
    public bool TileConnector;

    /// <summary>
    /// Creates a hidden GameObject carrying the component. Flow is set to 0, which also deactivates
    /// the object until someone assigns a nonzero Flow.
    /// </summary>
    public static PipeJoint Create(Vector2 position, bool local = false)
    {
        GameObject g = new GameObject("PipeJoint", new System.Type[] { typeof(PipeJoint) });
        g.hideFlags = HideFlags.HideInHierarchy;
        g.GetComponent<PipeJoint>().Initialize(position, local);
        g.GetComponent<PipeJoint>().Flow = 0f;
        if (!local)
        {
            g.GetComponent<PipeJoint>().TileConnector = true;
        }
        return g.GetComponent<PipeJoint>();
    }

    private void Initialize(Vector2 position, bool local = false)
    {
        this.Position = position;
        this.Local = local;
    }

    public Vector2 Position { get; set; }

    public float Size
    {
        get
        {
            return _Size;
        }

        set
        {
            _Size = value;
        }
    }

    void Update()
    {
        // The grid is looked up every frame; Local joints never push water.
        if (!Local && ((PipeGrid)FindObjectOfType(typeof(PipeGrid))).Flowing)
        {
            DoFlow(Time.deltaTime);
        }
    }

    /// <summary>
    /// Each pass hands out water evenly to the outlets, capped by the smallest outlet Capacity. For
    /// example, with remaining 3 and outlets of capacity 5 and 1, each gets 1 and 1 is left for the
    /// next pass.
    /// </summary>
    private void DoFlow(float delta)
    {
        // Shared across passes so each sink drains only once per frame.
        HashSet<PipeJoint> countedSinks = new HashSet<PipeJoint>();

        // A draining joint gets a negative amount, so the loop below never runs for it.
        float remaining = delta * Flow;
        bool firstPass = true;

        while (remaining > 0.0001f)
        {
            List<KeyValuePair<PipeSegment, PipeJoint>> additions = new List<KeyValuePair<PipeSegment, PipeJoint>>();
            HashSet<PipeSegment> visited = new HashSet<PipeSegment>();
            Dictionary<PipeSegment, PipeJoint> outlets = new Dictionary<PipeSegment, PipeJoint>();

            foreach (var seg in Connections)
            {
                additions.Add(new KeyValuePair<PipeSegment, PipeJoint>(seg, this));
            }

            while (additions.Count > 0)
            {
                var v = additions[additions.Count - 1];
                additions.RemoveAt(additions.Count - 1);

                visited.Add(v.Key);

                // A segment may be pushed twice before it is marked visited, so an existing outlet
                // entry is overwritten instead of being added again.
                if (!v.Key.Filled)
                {
                    if (outlets.ContainsKey(v.Key))
                    {
                        outlets[v.Key] = v.Value;
                    }

                    else
                    {
                        outlets.Add(v.Key, v.Value);
                    }
                }

                else
                {
                    // Water crosses a filled segment to its far end, and the search continues from
                    // that joint.
                    PipeJoint otherJoint = (v.Value == v.Key.B) ? v.Key.A : v.Key.B;

                    if (otherJoint.Flow < 0 && !countedSinks.Contains(otherJoint))
                    {
                        // Clamping to exactly 0 lets the win check below use plain equality.
                        remaining = Mathf.Max(0, remaining + otherJoint.Flow * delta);
                        countedSinks.Add(otherJoint);
                    }

                    foreach (var seg in otherJoint.Connections)
                    {
                        if (seg == v.Key)
                        {
                            continue;
                        }

                        if (!visited.Contains(seg))
                        {
                            additions.Add(new KeyValuePair<PipeSegment, PipeJoint>(seg, otherJoint));
                        }
                    }
                }
            }

            // Reachable sinks absorbed the whole output before any water went into unfilled pipe.
            if (firstPass && remaining == 0)
            {
                StartWin();
            }

            // Water is left but no unfilled segment is reachable, so it spills at this joint.
            if (outlets.Count == 0 && remaining > 0.0001f)
            {
                Vector3 pos = new Vector3(Position.x, 1, Position.y);
                StartOverflow(pos);
                break;
            }

            float per = remaining / outlets.Count;

            foreach (var output in outlets)
            {
                per = Mathf.Min(per, output.Key.Capacity);
            }

            foreach (var output in outlets)
            {
                output.Key.AddWater(per, output.Value == output.Key.A);

                if (output.Key.Filled)
                {
                    PipeJoint overflow = (output.Value == output.Key.A) ? output.Key.B : output.Key.A;
                    // A full segment whose far end is an edge joint with no onward connection
                    // spills there.
                    if (overflow.TileConnector && overflow.Connections.Count < 2)
                    {
                        Vector3 pos = new Vector3(overflow.Position.x, 1, overflow.Position.y);
                        StartOverflow(pos);
                    }
                }
            }

            remaining -= per * outlets.Count;

            firstPass = false;
        }
    }

    public float Flow
    {
        get
        {
            return _Flow;
        }

        set
        {
            _Flow = value;
            // Deactivating the object stops Unity from calling Update, so joints with zero Flow do
            // no work.
            this.gameObject.active = (_Flow != 0);
        }
    }

    private void StartOverflow(Vector3 position)
    {
        // At most one overflow per joint, however many frames spill.
        if(!Overflowing)
        {
            Instantiate(PipeGrid.Overflow, position, Quaternion.identity);
            Overflowing = true;
        }
    }

    private void StartWin()
    {
        // Runs once per joint. It moves through the first three scenes in order and otherwise
        // defers to LevelLoader for the next scene.
        if(!Winning)
        {
            Debug.Log("Winner!");
            if (Application.loadedLevelName == "PipeScene2" || Application.loadedLevelName == "PipeScene2web")
            {
                ((PipeMusic)FindObjectOfType(typeof(PipeMusic))).Stop();
                Destroy(((PipeMusic)FindObjectOfType(typeof(PipeMusic))).gameObject);
            }
            Winning = true;
            if (Application.loadedLevelName == "PipeScene" || Application.loadedLevelName == "PipeSceneweb")
            {
                Application.LoadLevel("PipeScene1");
            }
            else if (Application.loadedLevelName == "PipeScene1" || Application.loadedLevelName == "PipeScene1web")
            {
                Application.LoadLevel("PipeScene2");
            }
            else
            {
                LevelLoader.LevelLoadNext("PipeScene");
            }
        }
    }
}
