/*
 * On Start, copies t1's whole alphamap onto t2's terrain data, starting at the origin.
 */
using UnityEngine;

public class terrainchanger : MonoBehaviour {
	public Terrain t1;
	public Terrain t2;
	void Start () {
		t2.terrainData.SetAlphamaps(0, 0, t1.terrainData.GetAlphamaps(0, 0, t1.terrainData.alphamapWidth, t1.terrainData.alphamapHeight));
	}
	void Update () {
	
	}
}
