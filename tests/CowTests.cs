/*
 * Builds the cows scene by hand and drives it with Host frames and clicks to check the cow
 * minigame. It covers clicks that turn cows and drop dung, dung that pays for fences, fences that
 * turn cows back, river pollution that ends the round, and the spawn odds. Field lays out the
 * scene, and Cow, ClickOn and SeedFor stand in for the spawner, the mouse and the dice.
 * Random.seed is global, so each test sets it just before the frame whose rolls matter.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CowTests
{
	// The "cows" scene: a camera above the field, the ground, the river along z at x = 0, a
	// spawner at each side and five fence slots each side at x = +-15, one per lane of z.
	static void Field()
	{
		// The half-unit trigger collider is what a click on dropped dung has to hit.
		GameObject dung = Host.Prefab(() =>
		{
			GameObject p = new GameObject("poop", typeof(poopscript));
			Collider c = p.AddComponent<Collider>();
			c.isTrigger = true;
			c.size = new Vector3(0.5f, 0.5f, 0.5f);
			return p;
		});
		// Each cow holds the dung prefab, so every cow drops the same dung.
		GameObject cow = Host.Prefab(() =>
		{
			GameObject c = new GameObject("cow", typeof(cowscript), typeof(Collider), typeof(Rigidbody), typeof(MeshRenderer));
			c.GetComponent<cowscript>().poop = dung;
			return c;
		});
		GameObject cam = new GameObject("Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		// The camera looks straight down from y 50, so ClickOn can aim at cows, dung and slots by
		// their x and z.
		cam.transform.position = new Vector3(0, 50, 0);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		Box(new GameObject("ground"), new Vector3(0, -0.5f, 0), new Vector3(1000, 1, 1000));
		// The river trigger spans x -2 to 2 and z -30 to 30, so cows walking in from either side
		// reach it.
		Box(new GameObject("river", typeof(riverscript)), new Vector3(0, 0.5f, 0), new Vector3(4, 1, 60)).isTrigger = true;
		for (int side = -1; side <= 1; side += 2)
		{
			GameObject s = new GameObject("spawn", typeof(cow_spawner));
			s.tag = "spawn";
			s.transform.position = new Vector3(30 * side, 0.5f, 0);
			s.GetComponent<cow_spawner>().cow = cow;
			// Lanes -2 to 2 give slots at z -16, -8, 0, 8 and 16, and each 6-long slot leaves a
			// 2-unit gap.
			for (int lane = -2; lane <= 2; lane++)
			{
				GameObject f = new GameObject("fence", typeof(fencescript), typeof(MeshRenderer));
				Box(f, new Vector3(15 * side, 1, 8 * lane), new Vector3(1, 2, 6)).isTrigger = true;
				// Each slot gets two hidden child posts, which are shown once a fence is placed
				// there.
				for (int i = 0; i < 2; i++)
				{
					GameObject post = new GameObject("post", typeof(MeshRenderer));
					post.GetComponent<MeshRenderer>().enabled = false;
					post.transform.parent = f.transform;
				}
			}
		}
	}

	/// <summary>
	/// Positions the object and gives it a box collider of the given size, returned so the caller
	/// can make it a trigger.
	/// </summary>
	static Collider Box(GameObject g, Vector3 at, Vector3 size)
	{
		g.transform.position = at;
		Collider c = g.AddComponent<Collider>();
		c.size = size;
		return c;
	}

	static riverscript River { get { return GameObject.Find("river").GetComponent<riverscript>(); } }
	static GameObject[] Slots { get { return Object.FindObjectsOfType(typeof(fencescript)).Select(f => ((fencescript)f).gameObject).ToArray(); } }
	static int Dung { get { return Object.FindObjectsOfType(typeof(poopscript)).Length; } }

	static GameObject Cow(float x, float z)
	{
		// Takes the prefab from the first spawner so a cow can be put at an exact spot without a
		// spawn roll.
		GameObject prefab = GameObject.FindGameObjectsWithTag("spawn")[0].GetComponent<cow_spawner>().cow;
		return (GameObject)Object.Instantiate(prefab, new Vector3(x, 0.5f, z), Quaternion.identity);
	}

	// A click on what the camera sees at this point, and that frame.
	static void ClickOn(Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		// WorldToScreenPoint counts y up from the bottom, so y is flipped to count from the top.
		Host.Click(p.x, Screen.height - p.y);
		Host.Step();
	}

	// A seed whose first rolls of Random.Range(0, 100) are these.
	static int SeedFor(params int[] rolls)
	{
		// Tries seeds 0, 1, 2 and so on, and returns the first whose rolls start with the given
		// ones. The check uses up those rolls, so callers must set Random.seed to the result
		// again.
		for (int s = 0; ; s++)
		{
			Random.seed = s;
			if (rolls.All(r => Random.Range(0, 100) == r)) return s;
		}
	}

	[Fact]
	public void DungPaysForAFenceThatTurnsTheNextCow()
	{
		Play.Start("cows", Field);
		GameObject first = Cow(-25, 8);
		Host.Step();
		// A roll of 0 is under 65, so clicking the first cow drops dung.
		Random.seed = SeedFor(0);
		ClickOn(first.transform.position);
		Host.Run(1);
		GameObject dung = ((poopscript)Object.FindObjectOfType(typeof(poopscript))).gameObject;
		ClickOn(dung.transform.position);
		// One dung picked up is worth 100, which is the price of one fence.
		Assert.Equal(100, River.money);
		Play.Click("Buy Fence");
		Host.Step();
		Assert.Equal(0, River.money);
		// While a fence waits to be placed, every slot is shown as a choice.
		Assert.All(Slots, s => Assert.True(s.GetComponent<MeshRenderer>().enabled));

		GameObject slot = Slots.Single(s => s.transform.position == new Vector3(-15, 1, 8));
		ClickOn(slot.transform.position + Vector3.up);
		Host.Step();
		Assert.Equal(1, River.fences);
		Assert.All(Slots, s => Assert.False(s.GetComponent<MeshRenderer>().enabled));
		// GetComponentsInChildren lists the slot's own renderer first, so Skip(1) leaves the two
		// posts.
		Assert.All(slot.GetComponentsInChildren<MeshRenderer>().Skip(1), m => Assert.True(m.enabled)); // its posts

		GameObject next = Cow(-20, 8);
		// The new cow starts at -20 in the same lane as the fence at -15, so after 8 s it must be
		// back below -20.
		Host.Run(8);
		Assert.True(next.transform.position.x < -20, "the cow walked on at " + next.transform.position);
	}

	[Fact]
	public void ThreeCowsAtTheRiverEndTheRoundWith45()
	{
		Play.Start("cows", Field);
		// Cows at x -4, 6 and -10 reach the river edge at x ±2 one after another, and each adds 10
		// pollution.
		Cow(-4, -16);
		GameObject right = Cow(6, 16);
		Cow(-10, 8);
		Host.Run(0.8f);
		Assert.Equal(10, River.pollution);
		Host.Run(0.6f);
		Assert.Equal(20, River.pollution);
		// Turned back from the river, the cow that came from the right faces yaw 0 and walks off.
		Assert.Equal(0, right.transform.rotation.eulerAngles.y);
		float x = right.transform.position.x;
		Host.Step();
		Assert.True(right.transform.position.x > x);
		Assert.DoesNotContain(Host.Drawn, d => d.Text != null && d.Text.StartsWith("You let"));

		// By 2.7 s the third cow is in, so 3 × 10 = 30 pollutants.
		Host.Run(1.3f);
		Assert.Contains(Host.Drawn, d => d.Text == "You let your river get polluted with 30 pollutants!");
		// The message holds the scene about 3 s: it is still cows at 5.4 s and 4-5 by 5.7 s.
		Host.Run(2.7f);
		Assert.Equal("cows", Application.loadedLevelName);
		Host.Run(0.3f);
		Assert.Equal("4-5", Application.loadedLevelName);
		Assert.Single(Host.Log, l => l == "Game Over");
	}

	[Fact]
	public void SpawnChanceIsThreePercentRisingAPointAMinute()
	{
		// Frames of 0.5 s: the spawners roll every third frame (1.5 s), left spawner first.
		Play.Start("cows", Field);
		// The left spawner rolls 2, under the chance of 3, and spawns; the right rolls 3, which is
		// not under 3, and does not.
		Random.seed = SeedFor(2, 3);
		Host.Run(1.5f, 0.5f);
		Host.Step(0.5f);
		cowscript cow = (cowscript)Object.FindObjectsOfType(typeof(cowscript)).Single();
		// The left cow has already walked 1.5 in from its spawner at -30.
		Assert.Equal(-28.5f, cow.transform.position.x, 3);

		int threes = SeedFor(3, 3);
		// Frames 5 to 122 run up to 61 s. Reseeding each frame makes every roll a 3, which spawns
		// nothing while the chance is 3.
		for (int frame = 5; frame <= 122; frame++)
		{
			Random.seed = threes;
			Host.Step(0.5f);
		}
		Assert.Single(Object.FindObjectsOfType(typeof(cowscript)));
		Random.seed = threes;
		// Frame 123 ends at 61.5 s, past a minute, so the chance is 4. Both rolls of 3 now spawn,
		// and the count goes from 1 to 3.
		Host.Step(0.5f);
		Assert.Equal(3, Object.FindObjectsOfType(typeof(cowscript)).Length);
	}

	[Fact]
	public void AClickTurnsACowOnceAndDropsDungOnRollsUnder65()
	{
		Play.Start("cows", Field);
		GameObject a = Cow(-25, -8), b = Cow(-25, 16);
		Host.Step();
		// 64 is the highest roll that still drops dung, and the dung appears in the click's own
		// frame.
		Random.seed = SeedFor(64);
		ClickOn(a.transform.position);
		Assert.Equal(1, Dung);
		Host.Run(1);
		float x = a.transform.position.x;
		Assert.True(x < -25);

		// A second click on a turned cow drops nothing even on a roll of 0, and the cow keeps
		// going the same way.
		Random.seed = SeedFor(0);
		ClickOn(a.transform.position);
		Host.Run(1);
		Assert.Equal(1, Dung);
		Assert.True(a.transform.position.x < x);

		// 65 is the lowest roll that drops nothing, but the click still turns b.
		Random.seed = SeedFor(65);
		x = b.transform.position.x;
		ClickOn(b.transform.position);
		Host.Run(1);
		Assert.Equal(1, Dung);
		Assert.True(b.transform.position.x < x);
	}

	[Fact]
	public void TenPlacedFencesStopTheSpawnersAndEndTheRound()
	{
		Play.Start("cows", Field);
		River.money = 1000;
		Host.Step();
		// At 100 each, 1000 buys ten fences; the eleventh click finds 0 money.
		for (int i = 0; i < 11; i++) Play.Click("Buy Fence");
		Assert.Equal(10, River.fences_to_be_placed);
		Assert.Equal(0, River.money);

		GameObject[] slots = Slots;
		ClickOn(slots[0].transform.position + Vector3.up);
		// Clicking a slot that already holds a fence places nothing more.
		ClickOn(slots[0].transform.position + Vector3.up);
		Assert.Equal(9, River.fences_to_be_placed);
		foreach (GameObject s in slots.Skip(1)) ClickOn(s.transform.position + Vector3.up);
		Assert.Equal(10, River.fences);
		Host.Step();
		// With all ten slots filled, both spawners stop and the round ends with 0 pollutants.
		Assert.All(GameObject.FindGameObjectsWithTag("spawn"), s => Assert.True(s.GetComponent<cow_spawner>().stop));
		Assert.Contains(Host.Drawn, d => d.Text == "You let your river get polluted with 0 pollutants!");
		Host.Run(3.1f);
		Assert.Equal("4-5", Application.loadedLevelName);
		Assert.Single(Host.Log, l => l == "Game Over");
	}
}
