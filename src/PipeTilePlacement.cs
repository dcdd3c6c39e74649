using System;
using UnityEngine;

/// <summary>
/// A tile that the grid places at a fixed column X and row Y before filling the rest at random.
/// </summary>
[Serializable]
public class PipeTilePlacement {
	[SerializeField] private PipeTilePickup _Tile;
	[SerializeField] private int _X;
	[SerializeField] private int _Y;

	public PipeTilePickup Tile { get { return _Tile; } }
	public int X { get { return _X; } }
	public int Y { get { return _Y; } }
}
