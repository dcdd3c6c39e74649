// Stand-in for Unity's rendering types (Renderer, MeshRenderer, Material, Shader, Texture,
// Texture2D, RenderTexture, MovieTexture, Mesh, MeshFilter, Graphics, RenderSettings, Resources),
// written from the scripts' calls and Unity's documentation; not Unity's code. Nothing is drawn:
// these hold what is set on them.
using System;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }

	public class Shader : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized] bool own;

		// Like Unity, the first read gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!own) { sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material(); own = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; own = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; name = "Texture2D " + width + "x" + height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }

		/// <summary>Copies the source rect of RenderTexture.active to (destX, destY) here.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture from = RenderTexture.active;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					if (destX + x < width && destY + y < height)
						SetPixel(destX + x, destY + y, from.pixels[((int)source.y + y) * from.width + (int)source.x + x]);
		}
		public void Apply(bool updateMipmaps) { }
	}

	public class RenderTexture : Texture
	{
		internal Color[] pixels;
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; pixels = new Color[width * height]; }
	}

	public class MovieTexture : Texture
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		int[] tris = new int[0];
		public int[] triangles { get { return (int[])tris.Clone(); } set { tris = (int[])value.Clone(); } }
		public int[] GetTriangles(int submesh) { return triangles; }
		public void SetTriangles(int[] triangles, int submesh) { this.triangles = triangles; }
		public void RecalculateNormals() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public static class Graphics
	{
		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { }

		/// <summary>Copies a texture into a render texture (how a host fills one).</summary>
		public static void Blit(Texture2D source, RenderTexture dest)
		{
			for (int y = 0; y < Math.Min(source.height, dest.height); y++)
				for (int x = 0; x < Math.Min(source.width, dest.width); x++)
					dest.pixels[y * dest.width + x] = source.GetPixel(x, y);
		}
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static float fogDensity;
		internal static void Reset() { fog = false; fogColor = Color.clear; fogDensity = 0; }
	}

	public static class Resources
	{
		/// <summary>No resources ship with the stand-in: null, as Unity gives for a missing one.</summary>
		public static Object Load(string path, Type systemTypeInstance) { return null; }
	}
}
