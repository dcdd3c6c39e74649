/*
 * Rewrites a terrain's splat map so every cell with any weight on layer 1 loses its layers 1 and 2
 * and takes cell [0,0]'s layer 0 weight.
 */
using UnityEngine;

public class TerrainTextureChanger : MonoBehaviour {
	
	public static void RemoveMud(TerrainData terrainData) {
		float[,,] splats = terrainData.GetAlphamaps(0,0,terrainData.alphamapWidth,terrainData.alphamapHeight);
		float cornerWeight = splats[0,0,0];
		for(int i = 0; i < terrainData.alphamapWidth; i++) {
			for(int j = 0; j < terrainData.alphamapHeight; j++) {
				if (splats[i,j,1] > 0) {
					splats[i,j,2] = 0;
					splats[i,j,1] = 0;
					splats[i,j,0] = cornerWeight;
				}
			}
		}
		terrainData.SetAlphamaps(0,0,splats);
	}
}
