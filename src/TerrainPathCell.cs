/*
 * Mirrors TerrainCell's height, position and added flag as a distinct type.
 */
using System.Runtime.InteropServices;
using UnityEngine;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 4)]
public struct TerrainPathCell
{
	public float heightAtCell;
	public Vector2 position;
	public bool isAdded;
}
