/*
 * Checks the river level's parts with small scenes: drifting down the node river, scoring
 * creatures, force fields, key control, getting unstuck, the fish, the camera against walls, and
 * the intro landing. Box and N make the pieces. River links four nodes into two rows and adds a
 * scorekeeper, a droplet and a following camera. Each test runs frames and reads positions, drawn
 * labels or the loaded level.
 */
using UnityEngine;
using Xunit;

// The river level (job 3): a droplet over a two-row river of nodes, chased by the main camera.
public class RiverTests
{
	/// <summary>
	/// Every piece gets a box collider of the given size, and a trigger lets things pass through
	/// it.
	/// </summary>
	static GameObject Box(string name, Vector3 at, Vector3 size, bool trigger, params System.Type[] parts)
	{
		GameObject g = new GameObject(name, parts);
		g.transform.position = at;
		Collider c = g.AddComponent<Collider>();
		c.size = size;
		c.isTrigger = trigger;
		return g;
	}

	static Node N(float x, float z)
	{
		GameObject g = new GameObject("node", typeof(Node));
		g.transform.position = new Vector3(x, 0, z);
		return g.GetComponent<Node>();
	}

	// Water at y 0 from the upstream row (z 0) to the downstream row (z 40), links set both ways
	// as the scene holds them.
	static Drifter River(Vector3 drop)
	{
		new GameObject("Scorekeeper", typeof(ScoreKeeper));
		Node a0 = N(-10, 0), a1 = N(10, 0), b0 = N(-10, 40), b1 = N(10, 40);
		// Siblings link across each row and parents and children link down the river, each pair
		// both ways.
		a0.siblingRight = a1; a1.siblingLeft = a0; b0.siblingRight = b1; b1.siblingLeft = b0;
		a0.childLeft = b0; b0.parentLeft = a0; a1.childRight = b1; b1.parentRight = a1;
		GameObject river = new GameObject("river", typeof(MeshFilter));
		river.GetComponent<MeshFilter>().mesh = new Mesh { triangles = new[] { 0, 1, 2 } };
		Drifter d = Box("droplet", drop, Vector3.one, false, typeof(Rigidbody), typeof(DropletMovement), typeof(Drifter)).GetComponent<Drifter>();
		// The camera has its own half-unit collider and a kinematic body, so walls can stop it.
		GameObject cam = Box("Main Camera", Vector3.zero, Vector3.one * 0.5f, false, typeof(Camera), typeof(FollowCamera), typeof(CameraFade), typeof(Rigidbody));
		cam.tag = "MainCamera";
		cam.rigidbody.isKinematic = true;
		cam.GetComponent<FollowCamera>().target = d;
		cam.GetComponent<FollowCamera>().river = river;
		return d;
	}

	static bool Shown(string text) { return Host.Drawn.Exists(g => g.Kind == "Label" && g.Text == text); }

	[Fact]
	public void DropletDriftsDownstreamScoresACreatureAndTheEndLoadsTheNextLevel()
	{
		Drifter d = null;
		Play.Start("level 1 terrain7", () =>
		{
			// The droplet starts 1 above the water at z 2, with the mayfly trigger at z 12 and the
			// end at z 30 ahead.
			d = River(new Vector3(0, 1, 2));
			Box("mayfly", new Vector3(0, -2, 12), new Vector3(6, 8, 2), true, typeof(fauna));
			Box("end", new Vector3(0, -2, 30), new Vector3(20, 10, 2), true, typeof(end));
		});
		Host.Run(3);
		// After 3 s the fog has taken on the camera's water colour.
		Assert.Equal(Camera.main.GetComponent<FollowCamera>().colorWater, RenderSettings.fogColor);
		Host.Run(3);
		Assert.True(d.transform.position.z > 30);
		// Passing the mayfly scored 10, shown in the score label.
		Assert.True(Shown("10"));
		// The end holds the level: it is still level 1 at 24 s with a fade drawn, and
		// erosion_intro loads by 27 s.
		Host.Run(18);
		Assert.Equal("level 1 terrain7", Application.loadedLevelName);
		Assert.Contains(Host.Drawn, g => g.Kind == "Texture");
		Host.Run(3);
		Assert.Equal("erosion_intro", Application.loadedLevelName);
	}

	[Fact]
	public void TouchedCreatureShowsItsNameAndPointsForAboutThreeSeconds()
	{
		Play.Start("river", () =>
		{
			new GameObject("Scorekeeper", typeof(ScoreKeeper));
			Box("mayfly nymph", Vector3.zero, Vector3.one * 4, true, typeof(fauna));
			Box("droplet", Vector3.zero, Vector3.one, false, typeof(Rigidbody)).rigidbody.isKinematic = true;
		});
		Host.Run(2.9f);
		// The creature named "mayfly nymph" is labelled "mayfly +10" until about 3 s, while the
		// score label stays.
		Assert.True(Shown("mayfly +10") && Shown("10"));
		Host.Run(0.2f);
		Assert.False(Shown("mayfly +10"));
		Assert.True(Shown("10"));
	}

	[Fact]
	public void ForceFieldPushesDriftersByItsMagnitude()
	{
		Play.Start("river", () =>
		{
			ForceField f = Box("field", Vector3.zero, Vector3.one * 40, true, typeof(ForceField)).GetComponent<ForceField>();
			f.Force = new Vector3(0, 0, 5);
			f.Magnitude = 20;
			Box("droplet", Vector3.zero, Vector3.one, false, typeof(Rigidbody), typeof(Drifter));
			Box("leaf", new Vector3(3, 0, 0), Vector3.one, false, typeof(Rigidbody));
		});
		Host.Run(1);
		// The droplet nears speed 20 along z, the magnitude and not 5 × 20.
		Assert.InRange(GameObject.Find("droplet").rigidbody.velocity.z, 19f, 20f);
		// The leaf has no Drifter, so the field leaves it alone.
		Assert.Equal(0f, GameObject.Find("leaf").rigidbody.velocity.z);
	}

	[Fact]
	public void KeysPushTheDropletRelativeToTheCamera()
	{
		Rigidbody r = null;
		Play.Start("river", () =>
		{
			GameObject cam = new GameObject("Main Camera", typeof(Camera));
			cam.tag = "MainCamera";
			// Yawed 90°, the camera faces +x, so its right is -z and its left is +z.
			cam.transform.rotation = Quaternion.Euler(0, 90, 0);
			r = new GameObject("droplet", typeof(Rigidbody), typeof(DropletMovement)).rigidbody;
			r.useGravity = false;
		});
		Host.Step();
		// D pushes right (-z), LeftArrow left (+z), W up and DownArrow down, all relative to the
		// camera.
		var keys = new[] { (KeyCode.D, -Vector3.forward), (KeyCode.LeftArrow, Vector3.forward), (KeyCode.W, Vector3.up), (KeyCode.DownArrow, Vector3.down) };
		foreach ((KeyCode k, Vector3 dir) in keys)
		{
			// Each key starts from rest, so the velocity's direction comes from that key alone.
			r.velocity = Vector3.zero;
			Host.Hold(k, true);
			Host.Run(0.2f);
			Host.Hold(k, false);
			Assert.True(Vector3.Dot(r.velocity.normalized, dir) > 0.99f, k.ToString());
		}
	}

	[Fact]
	public void StuckDropletTurnsObstaclesOffForFiveSecondsOrRespawnsOffTerrain()
	{
		GameObject rock = null, log = null;
		Play.Start("river", () =>
		{
			Box("droplet", new Vector3(0, 1, 0), Vector3.one, false, typeof(Rigidbody), typeof(Drifter));
			(rock = Box("rock", Vector3.zero, Vector3.one, false)).tag = "Obstacle";
			(log = Box("log", new Vector3(9, 0, 0), Vector3.one, false)).tag = "Obstacle";
		});
		Host.Hold(KeyCode.S, true);
		Host.Run(3);
		Assert.True(rock.collider.enabled);
		Host.Hold(KeyCode.S, false);
		// Once S is released, both obstacles, near and far, are off by 5.6 s.
		Host.Run(2.6f);
		Assert.False(rock.collider.enabled || log.collider.enabled);
		// They stay off for about five seconds: still off at 10.4 s and on again by 10.7 s.
		Host.Run(4.8f);
		Assert.False(rock.collider.enabled);
		Host.Run(0.3f);
		Assert.True(rock.collider.enabled && log.collider.enabled);

		Drifter d = null;
		Play.Start("river", () =>
		{
			d = River(new Vector3(5, 3, 10));
			Box("bank", new Vector3(5, 1, 10), new Vector3(4, 2, 4), false).tag = "Terrain";
			Box("field", new Vector3(20, 1, 10), new Vector3(4, 2, 4), false).tag = "Terrain";
		});
		Host.Run(3);
		// Stuck on the bank, the droplet respawns at x 0 and z 20, midway between the nodes at x
		// ±10 and the rows at z 0 and 40.
		Assert.Equal(0f, d.transform.position.x, 2);
		Assert.Equal(20f, d.transform.position.z, 0);
		// Stuck outside every area, it goes back over the area it was last in.
		d.transform.position = new Vector3(20, 3, 10);
		Host.Run(3);
		Assert.Equal(0f, d.transform.position.x, 2);
		Assert.Equal(20f, d.transform.position.z, 0);
	}

	[Fact]
	public void FishSwimsOffAndStartsAgainFromWhereItBegan()
	{
		GameObject fish = null;
		Play.Start("river", () => (fish = new GameObject("fish", typeof(fishyfishfishyeah))).transform.position = new Vector3(1, 2, 3));
		// Over 101 frames of 1 s the fish goes from z 3 to -1007, moving 10 a second along -z.
		Host.Run(101, 1);
		Assert.Equal(-1007f, fish.transform.position.z, 1);
		Host.Step(1);
		// The next frame puts it back at its start, and the one after that moves it 10 again, to
		// -7.
		Assert.Equal(new Vector3(1, 2, 3), fish.transform.position);
		Host.Step(1);
		Assert.Equal(-7f, fish.transform.position.z, 1);
	}

	[Fact]
	public void CameraStopsAtAWallAndJumpsToTheDropletsSideWhenLeftTooFar()
	{
		Drifter d = null;
		Play.Start("river", () =>
		{
			d = River(new Vector3(0, 5, 2));
			d.rigidbody.isKinematic = true;
			Box("wall", new Vector3(0, 5, 10), new Vector3(20, 20, 1), false);
		});
		Host.Step();
		d.transform.position = new Vector3(0, 5, 15);
		Host.Run(1);
		// The wall spans z 9.5 to 10.5, so the camera's half-unit box stops with its centre at 9.5
		// - 0.25 = 9.25.
		Assert.Equal(9.25f, Camera.main.transform.position.z, 2);
		d.transform.position = new Vector3(0, 5, 25);
		Host.Step();
		// With the droplet at z 25, the camera jumps to 10.5 + 0.25 = 10.75, on the droplet's side
		// of the wall.
		Assert.Equal(10.75f, Camera.main.transform.position.z, 2);
	}

	[Fact]
	public void IntroLandingHandsOverAndTheRestarterLoadsDemoScene()
	{
		GameObject player = null, cam = null;
		Play.Start("river", () =>
		{
			(player = Box("droplet", new Vector3(20, 2, 0), Vector3.one, false, typeof(Rigidbody))).SetActive(false);
			(cam = new GameObject("cam")).SetActive(false);
			new GameObject("clouds").tag = "DeleteOnTouchdown";
			// The intro body falls onto the ground trigger, and touchdown hands control to player
			// and cam.
			introcamera ic = Box("intro", new Vector3(0, 1.2f, 0), Vector3.one, false, typeof(Rigidbody), typeof(introcamera)).GetComponent<introcamera>();
			ic.player = player; ic.cam = cam; ic.aclip = new AudioClip();
			Box("ground", Vector3.zero, new Vector3(10, 1, 10), true);
			Box("restart", new Vector3(20, 0, 0), Vector3.one, false, typeof(Restarter));
		});
		Host.Run(0.4f);
		// Touchdown has activated the droplet and camera and removed the clouds and the intro
		// itself.
		Assert.True(player.active && cam.active);
		Assert.Null(GameObject.Find("clouds") ?? GameObject.Find("intro"));
		Host.Run(0.6f);
		// The droplet then falls onto the restarter below it, which loads DemoScene within the
		// second.
		Assert.Equal("DemoScene", Application.loadedLevelName);
	}
}
