/*
 * Per-cell terrain record: height, 2D position, and whether the cell was added.
 */
using System.Runtime.InteropServices;
using UnityEngine;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 4)]
[ExecuteInEditMode]
public struct TerrainCell
{
    public float heightAtCell;
    public Vector2 position;
    public bool isAdded;
}
