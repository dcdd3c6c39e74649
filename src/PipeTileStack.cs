/*
 * Fills a stack of pickup tiles at start: copies of the fixed tiles, then weighted random tiles up
 * to StartTiles, each randomly rotated, followed by a shuffle. Each tile is placed at this
 * object's position plus TileSpacing times its list index. The top of the stack is the end of the
 * list, and Peek and Pop read there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PipeTileProbability {
	[SerializeField] private PipeTilePickup _Tile;
	[SerializeField] private int _Weight;

	public PipeTilePickup Tile { get { return _Tile; } }
	public int Weight { get { return _Weight; } }
}

public class PipeTileStack : MonoBehaviour {
	[SerializeField] public PipeTileProbability[] Probabilities;
	[SerializeField] private PipeTilePickup[] FixedTiles;
	
	[SerializeField] private Vector3 TileSpacing = new Vector3(-0.05f, 0.1f, -.2f);
	[SerializeField] private int StartTiles = 25;

	/**
	 * Top of the stack is stored at the end of the list
	 */
	private LinkedList<PipeTilePickup> TileStack = new LinkedList<PipeTilePickup>();

	void Start() {
		// Start off with some fixed tiles
		foreach (PipeTilePickup tile in FixedTiles) {
			var instance = Instantiate(tile.gameObject) as GameObject;

			PipeTilePickup tilePickup = instance.GetComponent<PipeTilePickup>();
			tilePickup.RotateRandom();
			Push(tilePickup);
		}
		
		// Evenly distribute random tiles
		for (int i = FixedTiles.Length; i < StartTiles; i++) {
			PipeTilePickup tile = RandomTile();
			tile.RotateRandom();
			Push(tile);
		}
		
		Shuffle();
	}
	
	private PipeTilePickup RandomTile() {
		int totalProb = 0;
		
		foreach (PipeTileProbability tp in Probabilities) {
			totalProb += tp.Weight;
		}
		
		// Weighted pick: with weights 3 and 1, rand 0 to 2 selects the first entry and rand 3
		// selects the second.
		int rand = UnityEngine.Random.Range(0, totalProb);
		
		foreach (PipeTileProbability tp in Probabilities) {
			rand -= tp.Weight;

			if (rand < 0) {
				var instance = Instantiate(tp.Tile.gameObject) as GameObject;
				return instance.GetComponent<PipeTilePickup>();
			}
		}

		// Reached when the weights sum to zero or less.
		Debug.LogError("Invalid state");
		return null;
	}
	
    /**
     * Linear time shuffle that will move elements to the front or back of the TileStack
     */
	public void Shuffle() {
		// Only node values are swapped, with the current first or last, so the loop walks every
		// node while the list structure stays the same.
		for (LinkedListNode<PipeTilePickup> i = TileStack.First; i != null; i = i.Next) {
			PipeTilePickup tmpTile = i.Value;
			
			if (UnityEngine.Random.Range(0, 2) == 1) {
				// go to the front
				i.Value = TileStack.Last.Value;
				TileStack.Last.Value = tmpTile;
			} else {
				// go to the end
				i.Value = TileStack.First.Value;
				TileStack.First.Value = tmpTile;
			}
		}
		
		// Values moved between nodes, so every tile is placed again at its new index.
		RepositionAll();
    }
	
	private void RepositionAll() {
		int i = 0;
		foreach (PipeTilePickup p in TileStack) {
			p.transform.position = transform.position + (TileSpacing * i++);
		}
	}
	
	public bool Empty {
		get { return TileStack.Count == 0; }
	}
	
	public PipeTilePickup Peek() {
		// Both Peek and Pop need a non-empty stack, because Last is null on an empty list.
		return TileStack.Last.Value;
	}

	public PipeTilePickup Pop() {
		PipeTilePickup p = TileStack.Last.Value;
		TileStack.RemoveLast();

		// Remaining tiles keep their positions.
		return p;
	}

	public void Push(PipeTilePickup p) {
		// The current count is the index the new tile will take, so it sits just above the
		// previous top.
		p.transform.position = transform.position + (TileSpacing * TileStack.Count);
		TileStack.AddLast(p);
	}
	
	void Update() {
	}
}
