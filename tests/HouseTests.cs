using System.Linq;
using UnityEngine;
using Xunit;

public class HouseTests
{
	static readonly string[] Features = { "windows", "driveway", "tree", "energy", "car", "frontyard", "plants" };

	// The "house_builder" scene: the camera, house_builder with two pictures, descriptions and
	// (inactive) objects for each feature and a GUISkin; with hands also the Kinect prefab, the
	// "point test" (scale 1: these hands reach toward -z) and the two cursors on its arms.
	static void Build(bool hands)
	{
		GameObject cam = new GameObject("Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		house_builder hb = new GameObject("house_builder", typeof(house_builder)).GetComponent<house_builder>();
		hb.fontstyle = new GUISkin();
		hb.mask = new Texture2D(350, 350);
		foreach (string f in Features)
		{
			GameObject a = new GameObject(f + " A"), b = new GameObject(f + " B");
			a.SetActive(false);
			b.SetActive(false);
			Play.Set(hb, f, new[] { new Texture2D(350, 350), new Texture2D(350, 350) });
			Play.Set(hb, f + "_desc", new[] { f + " A", f + " B" });
			Play.Set(hb, f + "_objs", new[] { a, b });
		}
		if (!hands) return;
		GameObject[] l, r;
		MenuScene.PointTest(true, out l, out r);
		house_kinect left = Cursor("left hand", l, cam, hb, -1);
		house_kinect right = Cursor("right hand", r, cam, hb, 1);
		left.other = right.gameObject;
		right.other = left.gameObject;
		hb.hk = left;
	}

	static house_kinect Cursor(string name, GameObject[] arm, GameObject cam, house_builder hb, float x)
	{
		house_kinect k = new GameObject(name, typeof(house_kinect)).GetComponent<house_kinect>();
		k.transform.position = new Vector3(x, 0, 0);
		k.arm = arm;
		k.hand = arm[2];
		k.cam = cam;
		k.hb = hb;
		k.hand_icon = new Texture2D(64, 64);
		return k;
	}

	static house_builder Builder() { return (house_builder)Object.FindObjectOfType(typeof(house_builder)); }

	// A feature's pair (pictures "" or objects "_objs"): [0] is A, [1] is B.
	static T[] Pair<T>(house_builder hb, int round, string kind) { return (T[])typeof(house_builder).GetField(Features[round] + kind).GetValue(hb); }

	static Rect Picture(Texture2D pic) { return Host.Drawn.Single(d => d.Kind == "Button" && d.Image == pic).Rect; }

	static void Click(Rect r)
	{
		Host.Click(r.center.x, r.center.y);
		Host.Step();
		Host.Step();
	}

	[Fact]
	public void SevenGoodPicturesScoreAHundredAndLoadTheNextLevel()
	{
		Play.Start("house_builder", () => Build(false));
		Host.Step();
		house_builder hb = Builder();
		for (int i = 0; i < 7; i++)
		{
			Assert.Equal(2, Host.Drawn.Count(d => d.Kind == "Button"));
			Click(Picture(Pair<Texture2D>(hb, i, "")[0]));
			Assert.True(Pair<GameObject>(hb, i, "_objs")[0].activeInHierarchy);
		}
		Assert.Contains(Host.Drawn, d => d.Text == "Your score is 100/100!");
		Host.Run(0.2f);
		Assert.Equal("level3-5", Application.loadedLevelName);
	}

	[Fact]
	public void ThePoorPictureShowsItsObjectAndAddsNothing()
	{
		Play.Start("house_builder", () => Build(false));
		Host.Step();
		house_builder hb = Builder();
		Click(Picture(Pair<Texture2D>(hb, 0, "")[1]));
		GameObject[] objs = Pair<GameObject>(hb, 0, "_objs");
		Assert.True(objs[1].activeInHierarchy);
		Assert.False(objs[0].activeInHierarchy);
		Assert.Equal(0, hb.score);
		Assert.Contains(Host.Drawn, d => d.Image == Pair<Texture2D>(hb, 1, "")[0]);
	}

	[Fact]
	public void HandRestingOverAPicturePicksIt()
	{
		Play.Start("house_builder", () => Build(true));
		house_builder hb = Builder();
		Vector3 down = new Vector3(0, -0.6f, 0);
		Play.Hands(Play.Shoulder(-1) + down, Play.Shoulder(1) + down);
		Host.Run(0.1f);
		Assert.Contains(Host.Drawn, d => d.Text == "Hold both hands out in front to start");
		Play.Hands(Play.HeldOut(-1), Play.HeldOut(1));
		Host.Run(0.1f);
		Assert.DoesNotContain(Host.Drawn, d => d.Text == "Hold both hands out in front to start");

		// The left hand reaches left and its icon follows it onto the left picture.
		Play.Hands(Play.HeldOut(-1) + new Vector3(-0.2f, 0, 0), Play.HeldOut(1));
		Host.Run(1f);
		GuiItem left = Host.Drawn.Single(d => d.Kind == "Button" && d.Rect.x == 50);
		Assert.True(left.Rect.Contains(Host.Drawn.Single(d => d.Image == hb.hk.hand_icon).Rect.center));
		// A third of the 3 s gone: the mask has grown a third of the picture up from its bottom.
		Rect mask = Host.Drawn.Single(d => d.Image == hb.mask).Rect;
		Assert.InRange(mask.height, 105, 130);
		Assert.Equal(left.Rect.yMax, mask.yMax, 1);

		GameObject picked = Pair<GameObject>(hb, 0, "_objs")[left.Image == Pair<Texture2D>(hb, 0, "")[0] ? 0 : 1];
		Host.Run(1.9f);
		Assert.False(picked.activeInHierarchy);
		Host.Run(0.2f);
		Assert.True(picked.activeInHierarchy);
	}
}
