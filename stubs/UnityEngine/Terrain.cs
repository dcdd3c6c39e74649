// Stand-in for Unity's Terrain, TerrainData and TreeInstance, written from the scripts' calls and
// Unity's documentation; not Unity's code. Nothing is rendered: the splat maps ([y, x, layer]),
// detail layers and tree instances are arrays that keep what is set.
using System;

namespace UnityEngine
{
	public struct TreeInstance
	{
		public Vector3 position;
		public float widthScale, heightScale;
		public int prototypeIndex;
	}

	public class TerrainData : Object
	{
		float[,,] alphamaps = new float[1, 1, 1];
		int[][,] details = new int[0][,];
		TreeInstance[] trees = new TreeInstance[0];

		public int alphamapWidth { get { return alphamaps.GetLength(1); } }
		public int alphamapHeight { get { return alphamaps.GetLength(0); } }
		public int alphamapLayers { get { return alphamaps.GetLength(2); } }
		public int detailWidth { get; private set; }
		public int detailHeight { get; private set; }

		public TreeInstance[] treeInstances
		{
			get { return (TreeInstance[])trees.Clone(); }
			set { trees = (TreeInstance[])value.Clone(); }
		}

		/// <summary>Gives the splat map its size and layer count, all weights zero (the host's set-up).</summary>
		public void SetAlphamapSize(int width, int height, int layers) { alphamaps = new float[height, width, layers]; }

		public float[,,] GetAlphamaps(int x, int y, int width, int height)
		{
			float[,,] r = new float[height, width, alphamapLayers];
			for (int j = 0; j < height; j++)
				for (int i = 0; i < width; i++)
					for (int l = 0; l < alphamapLayers; l++) r[j, i, l] = alphamaps[y + j, x + i, l];
			return r;
		}

		public void SetAlphamaps(int x, int y, float[,,] map)
		{
			for (int j = 0; j < map.GetLength(0); j++)
				for (int i = 0; i < map.GetLength(1); i++)
					for (int l = 0; l < Math.Min(alphamapLayers, map.GetLength(2)); l++) alphamaps[y + j, x + i, l] = map[j, i, l];
		}

		public void SetDetailResolution(int detailResolution, int resolutionPerPatch)
		{
			detailWidth = detailHeight = detailResolution;
			for (int l = 0; l < details.Length; l++) details[l] = new int[detailResolution, detailResolution];
		}

		int[,] Layer(int layer)
		{
			if (layer >= details.Length)
			{
				int old = details.Length;
				Array.Resize(ref details, layer + 1);
				for (int l = old; l <= layer; l++) details[l] = new int[detailHeight, detailWidth];
			}
			return details[layer];
		}

		public int[,] GetDetailLayer(int xBase, int yBase, int width, int height, int layer)
		{
			int[,] d = Layer(layer), r = new int[height, width];
			for (int j = 0; j < height; j++)
				for (int i = 0; i < width; i++) r[j, i] = d[yBase + j, xBase + i];
			return r;
		}

		public void SetDetailLayer(int xBase, int yBase, int layer, int[,] map)
		{
			int[,] d = Layer(layer);
			for (int j = 0; j < map.GetLength(0); j++)
				for (int i = 0; i < map.GetLength(1); i++) d[yBase + j, xBase + i] = map[j, i];
		}
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData;
		public void Flush() { }
	}
}
