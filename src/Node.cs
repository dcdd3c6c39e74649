/*
 * Water-edge marker points linked to their neighbours in rows. In edit mode each node snaps down
 * onto layer 11 colliders. CreateArea walks a node's row to the right, along with the row below
 * it, and builds an Area from the two rows.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class Node : MonoBehaviour
{

	void Reciprocate () {
		if (childLeft)
		{
			childLeft.parentLeft = this;
		}
		if (childRight)
		{
			childRight.parentRight = this;
		}
		if (siblingRight)
		{
			siblingRight.siblingLeft = this;
		}
	}

	public Node siblingLeft, siblingRight, parentLeft, parentRight, childLeft, childRight;

	private Area area;

	public void CreateArea () {
		
		if (childLeft)
		{
			List<Node> ins = new List<Node> ();
			List<Node> outs = new List<Node> ();
			
			Node n = this;
			ins.Add (n);
			n = n.siblingRight;
			do {
				ins.Add (n);
				n = n.siblingRight;
			} while (n && !n.siblingLeft.childRight);
			
			n = childLeft;
			outs.Add (n);
			n = n.siblingRight;
			do {
				outs.Add (n);
				n = n.siblingRight;
			} while (n && !n.siblingLeft.parentRight);
			
			// The end of the in row must connect to the end of the out row; otherwise no Area is
			// built.
			if (ins[ins.Count - 1].childRight != outs[outs.Count - 1])
			{
				Debug.Log (transform.position + ": " + ins.Count + " " + outs.Count);
				Debug.LogError ("Malformed water nodes");
				return;
			}
			
			// Reversing the ins makes the in row followed by the out row trace a single closed
			// loop for the polygon.
			ins.Reverse ();

			Area nArea = new GameObject ("Area", typeof(Area)).GetComponent<Area>();
			nArea.Initialize (ins, outs);
			
			foreach (Node z in ins)
			{
				z.area = nArea;
			}
		}


	}

	void Start ()
	{

	}

	void Update ()
	{
		if (!Application.isPlaying)
		{
			RaycastHit hit;
			// Casts down from a height of 10000 to land the node on the first surface below it.
			if (Physics.Raycast(new Vector3 (transform.position.x, 10000, transform.position.z), Vector3.down, out hit, Mathf.Infinity, 1 << 11))
			{
				transform.position = hit.point;
			}
		}
	}


}
