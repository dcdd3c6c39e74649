using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ErosionTests
{
	static erosion E { get { return Camera.main.GetComponent<erosion>(); } }

	// The "erosion" scene: the camera looks down from 30 up; the strip is x = -5..5; four spawners
	// at x = spawnX; trees (trigger boxes). With hands: sensor, "point test" joints, cursors.
	static void Scene(float spawnX, Vector3[] trees, bool hands = false)
	{
		Play.Start("erosion", () =>
		{
			GameObject cam = new GameObject("Main Camera", typeof(Camera), typeof(erosion), typeof(gui), typeof(CameraFade));
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(0, 30, 0);
			cam.transform.rotation = Quaternion.Euler(90, 0, 0);
			GameObject ground = Box("ground", new Vector3(200, 1, 200));
			ground.transform.position = new Vector3(0, -0.5f, 0);
			ground.layer = 10;
			erosion e = cam.GetComponent<erosion>();
			gui g = cam.GetComponent<gui>();
			g.background = g.foreground = g.black = new Texture2D(60, 60);
			e.jack_prefab = Host.Prefab(() => { GameObject j = Box("lj", Vector3.one); j.AddComponent<lumberjack>(); j.AddComponent<Rigidbody>(); return j; });
			e.tree_prefab = Host.Prefab(() => Tree(Vector3.zero));
			e.spawners = Enumerable.Range(0, 4).Select(i => At(new GameObject("spawner"), new Vector3(spawnX, 0.5f, i * 10 - 15))).ToList();
			e.trees = trees.Select(Tree).ToList();
			e.jacks = new List<GameObject>();
			e.lbound = At(new GameObject("lbound"), new Vector3(-5, 0, 0)).transform;
			e.rbound = At(new GameObject("rbound"), new Vector3(5, 0, 0)).transform;
			if (!hands) return;
			GameObject[] l, r;
			KinectPointController kpc = MenuScene.PointTest(true, out l, out r);
			lumberjackKinectLeft cl = Cursor<lumberjackKinectLeft>(-5);
			lumberjackKinectRight cr = Cursor<lumberjackKinectRight>(5);
			cl.arm = l; cl.kpc = kpc; cl.other = cr; cl.icon = new Texture2D(32, 32);
			cr.arm = r; cr.kpc = kpc; cr.emaster = e; cr.icon = new Texture2D(32, 32);
			e.hLeft = cl.gameObject;
			e.hRight = cr.gameObject;
		});
	}

	static GameObject At(GameObject g, Vector3 p) { g.transform.position = p; return g; }

	static GameObject Box(string name, Vector3 size)
	{
		GameObject g = new GameObject(name, typeof(Collider));
		g.GetComponent<Collider>().size = size;
		return g;
	}

	static GameObject Tree(Vector3 p)
	{
		GameObject t = At(Box("tree", new Vector3(1, 4, 1)), p);
		t.GetComponent<Collider>().center = new Vector3(0, 2, 0);
		t.GetComponent<Collider>().isTrigger = true;
		t.AddComponent<mytree>();
		return t;
	}

	static T Cursor<T>(float x) where T : Component { return At(new GameObject("cursor", typeof(MeshRenderer)), new Vector3(x, 1, 0)).AddComponent<T>(); }


	static void Near(Vector3 a, Vector3 b) { Assert.InRange(Vector3.Distance(a, b), 0, 0.5f); }

	static GameObject Jack { get { return GameObject.Find("lj(Clone)"); } }

	// Clicks (or only moves the mouse) where a world point is on the screen; runs frames.
	static void Mouse(Vector3 world, bool click, int frames = 1)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(world);
		if (click) Host.Click(s.x, Screen.height - s.y); else Host.MoveMouse(s.x, Screen.height - s.y);
		for (int i = 0; i < frames; i++) Host.Step();
	}

	// Runs until the level changes; returns what the last frame drew.
	static string[] RunToNextLevel()
	{
		for (int i = 0; i < 1000 && Application.loadedLevelName == "erosion"; i++) Host.Step();
		return Host.Drawn.Select(d => d.Text).ToArray();
	}

	[Fact]
	public void SpawnedLumberjackWalksToATreeOnItsSideAndCutsIt()
	{
		Scene(30, new[] { new Vector3(3, 0, 0), new Vector3(-3, 0, 10), new Vector3(-20, 0, 0) });
		GameObject tree = E.trees[0];
		Host.Run(4.9f);
		Assert.Null(Jack);
		Host.Run(0.2f);
		Assert.Same(tree, Jack.GetComponent<lumberjack>().target_tree);
		Assert.Equal(2, E.important_tree_count);

		for (int i = 0; i < 500 && tree != null; i++) Host.Step();
		Assert.True(tree == null && Jack == null);
		Assert.Equal(2, E.trees.Count);
		Assert.Equal(1, E.important_tree_count);
	}

	[Fact]
	public void DroppedLumberjackGoesForANearTreeAndNoneLeftLoses()
	{
		Scene(30, new[] { new Vector3(25, 0, 0), new Vector3(-3, 0, 0) });
		GameObject near = E.trees[1];
		Host.Run(5.1f);
		Mouse(Jack.transform.position, true);
		Assert.Equal(1, E.mouseStatus);

		// Carried, it keeps to the ground under the mouse.
		Mouse(new Vector3(-20, 0, 15), false, 3);
		Near(Jack.transform.position, new Vector3(-20, 0.5f, 15));
		Mouse(new Vector3(-20, 0, 15), true);
		Assert.Same(near, Jack.GetComponent<lumberjack>().target_tree);

		// The strip's only tree goes.
		Assert.Contains(RunToNextLevel(), t => t != null && t.StartsWith("You saved the river for "));
		Assert.Equal("lvl2_robin", Application.loadedLevelName);
	}

	[Fact]
	public void PlantedTreeCountsOnlyWhereItIsDroppedAndTheTenthWins()
	{
		// Spawners at x = 0 find no tree on their side, so no lumberjack walks.
		Scene(0, Enumerable.Range(-4, 9).Select(x => new Vector3(x, 0, -12)).ToArray());
		// The strip reaches under the tree button, where planted trees spawn.
		E.lbound.position = new Vector3(-100, 0, 0);
		System.Func<Vector3, GameObject> plant = at =>
		{
			Host.Run(6.1f);
			Rect button = Host.Drawn.Single(d => d.Kind == "Button").Rect;
			Host.Click(button.center.x, button.center.y);
			Host.Step();
			Mouse(at, false, 3);
			GameObject t = GameObject.FindObjectsOfType(typeof(mytree)).Cast<mytree>().Single(m => m.clicked).gameObject;
			Near(t.transform.position, new Vector3(at.x, 0, at.z));
			Assert.Equal(9, E.important_tree_count);
			Mouse(at, true);
			return t;
		};

		Assert.Contains(plant(new Vector3(8, 0, 5)), E.trees);
		Assert.Equal(9, E.important_tree_count);
		GameObject planted = plant(new Vector3(2, 0, 5));
		Assert.Equal(10, E.important_tree_count);
		Assert.Contains(planted, E.trees);
		Assert.Contains("You Win", RunToNextLevel());
		Assert.Equal("lvl2_robin", Application.loadedLevelName);
	}

	[Fact]
	public void ChooseTreeTakesATreeFoundOnItsLastTry()
	{
		Scene(30, new Vector3[0]);
		GameObject jack = At(new GameObject("lj", typeof(lumberjack)), new Vector3(-10, 0, 0));
		E.trees = Enumerable.Range(0, 100).Select(i => At(new GameObject("t"), new Vector3(i == 0 ? -8 : 8, 0, 0))).ToList();
		// A seed whose first 49 picks are on the other side and whose 50th is tree 0.
		int seed = Enumerable.Range(0, 100000).First(s =>
		{
			Random.seed = s;
			return Enumerable.Range(0, 50).All(i => (Random.Range(0, 100) == 0) == (i == 49));
		});
		Random.seed = seed;
		Assert.True(E.ChooseTree(jack));
		Assert.Same(E.trees[0], jack.GetComponent<lumberjack>().target_tree);
	}

	// The hand that puts a cursor (at start when held out) at a world point, by its multipliers.
	static Vector3 Hand(MonoBehaviour c, float side, Vector3 start, Vector3 to)
	{
		System.Func<string, float> m = f => (float)c.GetType().GetField(f, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(c);
		return Play.HeldOut(side) + new Vector3((to.x - start.x) / m("xmultiplier"), (to.z - start.z) / m("ymultiplier"), 0);
	}

	// The point at the cursors' depth under a GUI point.
	static Vector3 Gui(float x, float y) { return Camera.main.ViewportToWorldPoint(new Vector3(x / Screen.width, 1 - y / Screen.height, 29)); }

	static void Hands(Vector3 left, Vector3 right) { Play.Hands(left, right); Host.Step(); Host.Step(); }

	[Fact]
	public void HandsStartTheCursorsGrabADropAndTheLeversPlantATree()
	{
		Scene(20, new[] { new Vector3(3, 0, -12) }, true);
		Host.Step();
		System.Func<bool> asked = () => Host.Drawn.Any(d => d.Text == "Hold both hands out in front to start");
		Assert.True(asked());
		Hands(Play.HeldOut(-1), Play.HeldOut(1));
		Assert.True(E.kinect && !asked());
		MonoBehaviour cl = E.hLeft.GetComponent<lumberjackKinectLeft>(), cr = E.hRight.GetComponent<lumberjackKinectRight>();
		Vector3 l0 = cl.transform.position, r0 = cr.transform.position;

		// The right cursor over the strip; the left hand into "Get Tree", then "Accept Tree".
		Vector3 right = Hand(cr, 1, r0, new Vector3(2, 1, 5));
		Hands(Hand(cl, -1, l0, Gui(115, 65)), right);
		Rect accept = Play.Drawn("Accept Tree");
		Hands(Hand(cl, -1, l0, Gui(accept.center.x, accept.center.y)), right);
		GameObject planted = GameObject.Find("tree(Clone)");
		Near(planted.transform.position, new Vector3(2, 0, 5));

		// At 10 s a lumberjack spawns; the right cursor on it (a step ahead) picks it up.
		Host.Run(9.7f);
		Assert.Null(Jack);
		Host.Run(0.2f);
		Assert.Equal(2, E.important_tree_count);
		right = Hand(cr, 1, r0, Jack.transform.position + new Vector3(0, 0.5f, 0) + Jack.transform.forward * 0.2f);
		Hands(Hand(cl, -1, l0, Gui(500, 400)), right);
		Assert.Equal(1, E.mouseStatus);
		// Dropped more than 25 from the scene's tree, it goes for the tree planted by hand and cuts it.
		right = Hand(cr, 1, r0, new Vector3(2, 1, 15));
		Hands(Hand(cl, -1, l0, Gui(115, Screen.height - 165)), right);
		Assert.Contains(planted, E.trees);
		Hands(Hand(cl, -1, l0, Gui(115, Screen.height - 65)), right);
		Assert.Equal(0, E.mouseStatus);
		Host.Run(2f);
		Assert.True(planted == null);
		Assert.Equal(1, E.important_tree_count);
	}
}
