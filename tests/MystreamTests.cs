/*
 * Fills in the mystream form by GUI clicks and builds the mystream scene with three terrains, one
 * per channel curve. Each terrain has twelve inactive template terrains and eight optional
 * objects. The tests check that the answers in mystream_settings choose which curve is shown and
 * which templates are copied into it. They also check which objects are switched on or off. Land
 * gives every terrain its own mark, so a copied splat map, detail layer or tree list can be traced
 * to its source.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 13: the mystream form, the stream that it builds, and the stream's end.</summary>
public class MystreamTests
{
	/// <summary>
	/// Indexed by mystream_settings.curvature, as Curved storing 2 and OnlyShown(2) confirm.
	/// </summary>
	static readonly string[] Curves = { "straight", "someCurvy", "curvy" };
	/// <summary>
	/// Field names on mystream_terrainSpecific; the asserts show substrate choosing from the first
	/// four, canopy from the tree ones and vegetation from the last four.
	/// </summary>
	static readonly string[] Templates = { "mud", "rocky", "sandy", "mix", "tree25", "tree50", "tree75", "tree100", "noveg", "grass", "semidiverse", "diverse" };
	static readonly string[] Shown = { "group1benthics", "group2benthics", "group3benthics", "dangerousTrash", "lotsOfTrash", "someTrash", "turbs", "moreTurbs" };
	/// <summary>
	/// Each curve's terrainSpecific is kept so the asserts can reach its templates.
	/// </summary>
	readonly mystream_terrainSpecific[] spec = new mystream_terrainSpecific[3];
	GameObject cam;
	/// <summary>
	/// The eight objects start in these states; a test sets them opposite to its expectation so
	/// each one must be switched.
	/// </summary>
	bool[] before = new bool[8];

	// The answers are statics that outlive a test.
	public MystreamTests() { Answer(0, 0, 0, 0, 0, 0, 0, 0); }

	/// <summary>
	/// Writes all eight statics at once, so each test starts from the answers it names.
	/// </summary>
	static void Answer(int curve, int water, int turbidity, int canopy, int veg, int substrate, int trash, int inverts)
	{
		mystream_settings.curvature = curve; mystream_settings.waterLevel = water;
		mystream_settings.turbidityLevel = turbidity; mystream_settings.canopyCover = canopy;
		mystream_settings.ripVeg = veg; mystream_settings.substrateSize = substrate;
		mystream_settings.trashLevel = trash; mystream_settings.macroinverts = inverts;
	}

	static void Form() { new GameObject("form", typeof(mystream_form)).GetComponent<mystream_form>().bold = new GUIStyle("bold"); }

	// A terrain whose splat map, detail layers 0 to 5 and trees carry its mark.
	static Terrain Land(string name, int mark)
	{
		Terrain t = new GameObject(name, typeof(Terrain)).GetComponent<Terrain>();
		TerrainData d = t.terrainData = new TerrainData();
		d.SetAlphamapSize(2, 2, 2);
		d.SetDetailResolution(2, 8);
		float[,,] a = new float[2, 2, 2];
		// Only cell [1,0] of layer 1 carries the mark, so whole alphamaps tell terrains apart.
		a[1, 0, 1] = mark;
		d.SetAlphamaps(0, 0, a);
		// Each layer j holds the mark at [0,0] and [1,1] and j at [0,1], so both the source and
		// the layer can be read back.
		for (int j = 0; j < 6; j++) d.SetDetailLayer(0, 0, j, new int[,] { { mark, j }, { 0, mark } });
		d.treeInstances = new[] { new TreeInstance { prototypeIndex = mark } };
		return t;
	}

	void Stream()
	{
		// The droplet falls under its Rigidbody toward the end trigger set at y -5.
		GameObject drop = new GameObject("droplet", typeof(Drifter), typeof(Rigidbody), typeof(Collider));
		drop.collider.size = Vector3.one * 0.2f;
		cam = new GameObject("Main Camera", typeof(Camera), typeof(Rigidbody), typeof(FollowCamera), typeof(CameraFade), typeof(mystream));
		cam.tag = "MainCamera";
		cam.rigidbody.isKinematic = true;
		cam.GetComponent<FollowCamera>().target = drop.GetComponent<Drifter>();
		mystream m = cam.GetComponent<mystream>();
		for (int c = 0; c < 3; c++)
		{
			// Base marks are 0, 100 and 200, and template marks 100·c + 1 + k run 1–12, 101–112
			// and 201–212, so all 39 terrains differ.
			Terrain land = Land("t_" + Curves[c], 100 * c);
			mystream_terrainSpecific s = spec[c] = land.gameObject.AddComponent<mystream_terrainSpecific>();
			s.river = new GameObject("r_" + Curves[c], typeof(MeshFilter));
			s.river.GetComponent<MeshFilter>().mesh = new Mesh { triangles = new[] { 0, 1, 2 } };
			// Play.Set fills mystream's fields named by prefix and curve.
			Play.Set(m, "t_" + Curves[c], land.gameObject);
			Play.Set(m, "r_" + Curves[c], s.river);
			Play.Set(m, "ng_" + Curves[c], new GameObject("ng_" + Curves[c]));
			for (int k = 0; k < 12; k++)
			{
				Terrain t = Land(Templates[k], 100 * c + 1 + k);
				t.gameObject.SetActive(false);
				Play.Set(s, Templates[k], t);
			}
			for (int i = 0; i < 8; i++)
			{
				GameObject g = new GameObject(Shown[i]);
				g.SetActive(before[i]);
				Play.Set(s, Shown[i], g);
			}
		}
		GameObject end = new GameObject("end", typeof(end_mystream), typeof(Collider));
		end.collider.isTrigger = true;
		end.transform.position = new Vector3(0, -5, 0);
	}

	// Scrolls the form down until the control lies on the screen, then clicks it.
	static void Pick(string text)
	{
		// Scrolls by 50, for at most 100 frames, while the control's bottom edge lies below the
		// screen.
		for (int i = 0; i < 100 && Play.Drawn(text).yMax > Screen.height; i++) { Host.Scroll(50); Host.Step(); }
		Play.Click(text);
	}

	static void OnlyShown(int curve)
	{
		for (int c = 0; c < 3; c++)
			foreach (string p in new[] { "t_", "r_", "ng_" }) Assert.Equal(c == curve, GameObject.Find(p + Curves[c]) != null);
	}

	static int[,] Detail(Terrain t, int layer) { return t.terrainData.GetDetailLayer(0, 0, 2, 2, layer); }

	[Fact]
	public void SubmittingCurvedHighBedrockBuildsThatStream()
	{
		Play.Start("mystream_form", Form);
		Host.Scene("mystream", Stream);
		Host.Step();
		foreach (string q in new[] { "Channel Condition:", "Water Level:", "Turbidity:", "Canopy Cover:", "Quality of Riparian Vegetation:", "Substrate Size:", "Trash Level - Aesthetic:", "Macroinvertebrates:" })
			Assert.Contains(Host.Drawn, d => d.Text == q);
		// The eight questions show 29 toggles in all.
		Assert.Equal(29, Host.Drawn.Count(d => d.Kind == "Toggle" || d.Kind == "Toggle (on)"));
		Pick("Curved");
		Pick("High");
		Pick("A high percentage of bedrock and embedded boulders");
		// Drawn holds the last frame's GUI, so Last reads the toggle's current state.
		Assert.Equal("Toggle (on)", Host.Drawn.Last(d => d.Text == "Curved").Kind);
		Pick("Submit");
		Assert.Equal("mystream", Application.loadedLevelName);
		// Curved stores 2, High stores 2, and the bedrock answer stores 1 as the substrate size.
		Assert.Equal(new[] { 2, 2, 1 }, new[] { mystream_settings.curvature, mystream_settings.waterLevel, mystream_settings.substrateSize });
		Host.Step();
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));
		OnlyShown(2);
		// Water level 2 puts the river at y -6, while level 0 in a later test gives -10.
		Assert.Equal(-6f, spec[2].river.transform.position.y);
		Assert.Equal(spec[2].rocky.terrainData.GetAlphamaps(0, 0, 2, 2), spec[2].GetComponent<Terrain>().terrainData.GetAlphamaps(0, 0, 2, 2));
	}

	[Fact]
	public void ReturnToMenuKeepsNoAnswer()
	{
		Play.Start("mystream_form", Form);
		Host.Step();
		Play.Click("Curved");
		Pick("Return to Menu");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(0, mystream_settings.curvature);
	}

	[Fact]
	public void TheAnswersPickTheTemplatesAndObjects()
	{
		// Straight curve, water 0, turbidity 1, canopy 3, vegetation 2, substrate 3, trash 0,
		// macroinvertebrates 1.
		Answer(0, 0, 1, 3, 2, 3, 0, 1);
		bool[] shown = { false, false, true, true, true, false, true, false };
		before = shown.Select(b => !b).ToArray();
		Play.Start("mystream", Stream);
		Host.Step();
		OnlyShown(0);
		mystream_terrainSpecific s = spec[0];
		Terrain land = s.GetComponent<Terrain>();
		Assert.Equal(s.river, cam.GetComponent<FollowCamera>().river);
		Assert.Equal(-10f, s.river.transform.position.y);
		// Substrate 3 chooses mix, canopy 3 chooses tree100, and vegetation 2 chooses semidiverse.
		Assert.Equal(s.mix.terrainData.GetAlphamaps(0, 0, 2, 2), land.terrainData.GetAlphamaps(0, 0, 2, 2));
		Assert.Equal(s.tree100.terrainData.treeInstances, land.terrainData.treeInstances);
		for (int j = 0; j < 5; j++) Assert.Equal(Detail(s.semidiverse, j), Detail(land, j));
		// Layer 5 at [0,0] stays 0, while semidiverse holds its mark 11 there, so that layer is
		// not copied.
		Assert.Equal(0, Detail(land, 5)[0, 0]);
		// Reads each object through its field name and expects the opposite of how it started.
		Assert.Equal(shown, Shown.Select(o => ((GameObject)typeof(mystream_terrainSpecific).GetField(o).GetValue(s)).activeInHierarchy));
	}

	[Fact]
	public void TheDropletAtTheEndStopsTheCameraFadesAndLoadsMenu()
	{
		Play.Start("mystream", Stream);
		FollowCamera f = cam.GetComponent<FollowCamera>();
		float t = 0, stopped = -1;
		// Counts each frame as 0.02 s and stops at a level change or at 30 s.
		for (; Application.loadedLevelName == "mystream" && t < 30; t += 0.02f)
		{
			Host.Step();
			if (t < 0.5f) Assert.Equal(0.45f, f.moveSpeed);
			if (stopped < 0 && f.moveSpeed < 0) stopped = t;
		}
		Assert.Equal("Menu", Application.loadedLevelName);
		// The droplet reaches the end between 15 and 17 s, which turns moveSpeed negative, and the
		// menu loads about 5 s later.
		Assert.InRange(stopped, 15f, 17f);
		Assert.InRange(t - stopped, 4.9f, 5.1f);
		Assert.Contains(Host.Drawn, d => d.Kind == "Texture" && d.Rect.width == Screen.width);
	}
}
