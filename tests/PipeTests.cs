/*
 * Builds one-row pipe boards and plays them with mouse clicks or simulated hands. The tests check
 * tile turning, water flow, overflow and the order in which boards load. Start registers three
 * scenes built by Board and loads the first. Tiles, Way and Click then read and turn the placed
 * tiles, and Join turns the middle one until source and sink line up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PipeTests
{
	// Sets serialized fields (name, value, ...) as the scene would.
	static T With<T>(T o, params object[] fv)
	{
		// Pairs are read as a field name followed by its value, so fv needs an even length.
		for (int i = 0; i < fv.Length; i += 2) Play.Set(o, (string)fv[i], fv[i + 1]);
		return o;
	}

	// A tile prefab; a tile with a middle id is a fixed source or sink.
	static PipeTilePickup Pickup(int e, int w, int mid, float flow)
	{
		// Eid and Wid give the east and west joints, and Mid with Mflow gives a middle joint and
		// its flow. A tile with a middle joint cannot be turned.
		return Host.Prefab(() => With(new GameObject("tile").AddComponent<PipeTilePickup>(),
			"Eid", e, "Wid", w, "Mid", mid, "Mflow", flow, "FixedRotation", mid != 0));
	}

	// A row of tiles: a source at 0, a sink at the end if asked, straight pipes between. The camera
	// looks down on the tile at x = 2 apothems.
	static void Board(int width, bool sink, bool sensor, bool music)
	{
		KinectPointController kpc = null;
		GameObject[] l = null, r = null;
		if (sensor)
		{
			kpc = MenuScene.PointTest(true, out l, out r);
		}
		GameObject cam = new GameObject("Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		cam.camera.orthographic = true;
		cam.camera.orthographicSize = 2;
		cam.transform.position = new Vector3(2 * PipeTile.Apothem, 10, 0);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		if (music) new GameObject("music", typeof(AudioSource)).AddComponent<PipeMusic>().Music = new AudioClip();

		PipeTilePickup blank = Pickup(0, 0, 0, 0);
		PipeTileStack stack = With(new GameObject("stack").AddComponent<PipeTileStack>(), "FixedTiles", new PipeTilePickup[0]);
		// Blank weighs 0 and the straight E-W pipe weighs 3, so every tile drawn from the stack is
		// that straight pipe.
		stack.Probabilities = new[] { With(new PipeTileProbability(), "_Tile", blank, "_Weight", 0),
			With(new PipeTileProbability(), "_Tile", Pickup(1, 1, 0, 0), "_Weight", 3) };
		// The source at x 0 joins east with flow 10, and the sink in the last column joins west
		// with flow -20.
		PipeTilePlacement[] fixedTiles = { With(new PipeTilePlacement(), "_Tile", Pickup(1, 0, 1, 10f)),
			With(new PipeTilePlacement(), "_Tile", Pickup(0, 1, 1, -20f), "_X", width - 1) };
		GameObject outline = new GameObject("outline", typeof(MeshRenderer));
		outline.transform.position = new Vector3(0, 0.1f, 0);
		// Take(1) leaves the sink out when none is asked for.
		PipeGrid grid = With(new GameObject("grid").AddComponent<PipeGrid>(), "_Width", width, "_Height", 1,
			"TilePrefab", Host.Prefab(() => With(new GameObject("slot", typeof(MeshRenderer)).AddComponent<PipeTilePlaced>(), "Materials", new[] { new Material() })),
			"TilePickupPrefab", blank, "FixedTiles", fixedTiles.Take(sink ? 2 : 1).ToArray(), "TileStack", stack, "TileOutline", outline,
			"OverflowObject", Host.Prefab(() => new GameObject("flood").AddComponent<PipeOverflow>()), "FlowDelay", 1f);
		if (!sensor) return;

		PipeKinectRight right = new GameObject("right", typeof(MeshRenderer)).AddComponent<PipeKinectRight>();
		// The right-hand cursor sits over the middle tile.
		right.transform.position = new Vector3(2 * PipeTile.Apothem, 1, 0);
		right.arm = r; right.kpc = kpc;
		PipeKinectLeft left = new GameObject("left", typeof(MeshRenderer)).AddComponent<PipeKinectLeft>();
		left.transform.position = new Vector3(-1.5f, 1, 0);
		left.arm = l; left.kpc = kpc; left.grid = grid; left.other = right;
		left.left_icon = new Texture2D(32, 32); left.right_icon = new Texture2D(32, 32);
		// The ccw target lies above the left cursor at z 1 and the cw target below it at z -1,
		// both at x -1.5.
		left.ccw = new GameObject("ccw", typeof(Collider)); left.ccw.transform.position = new Vector3(-1.5f, 0, 1);
		left.cw = new GameObject("cw", typeof(Collider)); left.cw.transform.position = new Vector3(-1.5f, 0, -1);
		right.renderer.enabled = left.renderer.enabled = false;
	}

	static void Start(int width, bool sink, bool sensor)
	{
		// Overflow is static and would carry over from an earlier test.
		PipeGrid.Overflow = null;
		Host.Reset();
		foreach (string s in new[] { "PipeScene", "PipeScene1", "PipeScene2" })
			Host.Scene(s, () => Board(width, sink, sensor, s == "PipeScene"));
		Host.Load("PipeScene");
		Host.Step();
	}

	static PipeTilePlaced[] Tiles()
	{
		// Sorting by x puts the source at index 0 and the sink at the last index.
		return Object.FindObjectsOfType(typeof(PipeTilePlaced)).Cast<PipeTilePlaced>().OrderBy(t => t.transform.position.x).ToArray();
	}

	// Which way a straight tile lies: 0 joins E-W, 1 NE-SW, 2 NW-SE.
	static int Way(PipeTilePlaced t)
	{
		// A straight tile has one segment, whose two ends are the joints it links.
		PipeJoint[] j = { t.Segments.Single().A, t.Segments.Single().B };
		// Returns -1 when the segment links none of these pairs.
		return j.Contains(t.E) && j.Contains(t.W) ? 0 : j.Contains(t.NE) && j.Contains(t.SW) ? 1 : j.Contains(t.NW) && j.Contains(t.SE) ? 2 : -1;
	}

	// Clicks the tile with a mouse button (-1: only moves the mouse there) and runs that frame.
	static void Click(PipeTilePlaced t, int button)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(t.transform.position);
		// Screen y is flipped to count from the top.
		if (button < 0) Host.MoveMouse(s.x, Screen.height - s.y); else Host.Click(s.x, Screen.height - s.y, button);
		Host.Step();
	}

	// Left clicks turn the middle pipe until it joins its neighbours.
	static void Join()
	{
		PipeTilePlaced mid = Tiles()[1];
		// Each left click takes way w to (w + 2) % 3, so 1 needs one click to reach 0 and 2 needs
		// two, going 2, 1, 0.
		for (int w = Way(mid); w != 0; w = Way(mid))
		{
			Click(mid, 0);
			Assert.Equal((w + 2) % 3, Way(mid));
		}
	}

	[Fact]
	public void MouseTurnsThePipeThatJoinsSourceToSinkAndEachWinLoadsTheNextBoard()
	{
		Start(3, true, false);
		PipeTilePlaced[] t = Tiles();
		Assert.Equal(3, t.Length);
		// The source runs from its east joint to a middle joint with flow 10, and the sink from
		// its west joint to -20.
		Assert.True(t[0].Segments.Single().A == t[0].E && t[0].Segments.Single().B.Flow == 10f);
		Assert.True(t[2].Segments.Single().A == t[2].W && t[2].Segments.Single().B.Flow == -20f);
		GameObject outline = GameObject.Find("outline");
		Click(t[1], -1);
		// Moving the mouse over a tile moves the outline onto it.
		Assert.True(outline.renderer.enabled && outline.transform.parent == t[1].transform);

		// A right click on the fixed source leaves it as it was.
		Click(t[0], 1);
		Assert.Equal(t[0].E, t[0].Segments.Single().A);
		int w = Way(t[1]);
		Click(t[1], 1);
		// A right click turns the other way, taking w to (w + 1) % 3.
		Assert.Equal((w + 1) % 3, Way(t[1]));
		Join();
		Host.Run(0.8f);
		// The water takes more than 0.8 s to cross, and the next board loads by 1.3 s.
		Assert.Equal("PipeScene", Application.loadedLevelName);
		Host.Run(0.5f);
		Assert.Equal("PipeScene1", Application.loadedLevelName);

		Host.Step();
		Join();
		Host.Run(1.3f);
		Assert.Equal("PipeScene2", Application.loadedLevelName);
		// The music from the first board is still there on the third.
		Assert.NotNull(Object.FindObjectOfType(typeof(PipeMusic)));
		Host.Step();
		Join();
		Host.Run(1.3f);
		// After the third board, 5-1 loads and the music is destroyed.
		Assert.Equal("5-1", Application.loadedLevelName);
		Assert.Null(Object.FindObjectOfType(typeof(PipeMusic)));
	}

	[Fact]
	public void WaterWithNowhereToGoOverflowsForThreeSecondsThenTheNextLevelLoads()
	{
		Start(2, false, false);
		// Without a sink, water passing the middle pipe has nowhere to go.
		Join();
		Host.Run(1.5f);
		PipeTilePlaced mid = Tiles()[1];
		Assert.NotNull(Object.FindObjectOfType(typeof(PipeOverflow)));
		// Once water is out, a click no longer turns the pipe.
		Click(mid, 0);
		Assert.Equal(0, Way(mid));
		Host.Run(2.5f);
		Assert.Equal("PipeScene", Application.loadedLevelName);
		Host.Run(0.5f);
		// An overflow skips PipeScene1 and PipeScene2 and loads 5-1 about 4 s after joining.
		Assert.Equal("5-1", Application.loadedLevelName);
		Assert.Null(Object.FindObjectOfType(typeof(PipeMusic)));
	}

	[Fact]
	public void LeftHandEnteringCwTurnsTheTileOutlinedUnderTheRightHand()
	{
		Start(3, true, true);
		PipeGrid grid = (PipeGrid)Object.FindObjectOfType(typeof(PipeGrid));
		Host.Run(1.2f);
		// Before hands are seen, the water has not started and no icon is drawn.
		Assert.False(grid.Flowing);
		Assert.DoesNotContain(Host.Drawn, d => d.Kind == "Texture");

		Vector3 hand = Play.HeldOut(-1);
		Play.Hands(hand, Play.HeldOut(1));
		Host.Run(0.04f);
		PipeKinectLeft left = (PipeKinectLeft)Object.FindObjectOfType(typeof(PipeKinectLeft));
		// Once both hands are seen, both icons are drawn and the right cursor outlines the tile
		// under it.
		Assert.Contains(Host.Drawn, d => d.Image == left.left_icon);
		Assert.Contains(Host.Drawn, d => d.Image == left.right_icon);
		PipeTilePlaced mid = Tiles()[1];
		GameObject outline = GameObject.Find("outline");
		Assert.True(outline.renderer.enabled && outline.transform.parent == mid.transform);

		// Lowering the left hand brings its cursor down the screen onto cw, and keeps it there.
		int w = Way(mid);
		// Lowers the left hand by 0.002 a frame, for at most 40 frames, until its cursor reaches z
		// -1, where cw lies.
		for (int i = 0; i < 40 && left.transform.position.z > -1; i++)
		{
			hand.y -= 0.002f;
			Play.Hands(hand, Play.HeldOut(1));
			Host.Step();
		}
		Host.Run(0.1f);
		// Reaching cw turns the outlined tile once, the same way as a right click.
		Assert.Equal((w + 1) % 3, Way(mid));
	}
}
